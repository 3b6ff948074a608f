/*
 * SQLite row holding one zone's ventilation Tipologia text, linked by nullable PraticaId and
 * ZonaId.
 */
using System;
using SQLite;

namespace RenteTix.Models
{
    [Table("Ventilazione")]
    public class Ventilazione
    {
        [PrimaryKey, AutoIncrement]
        public Int32? Id { get; set; }
        public Int32? PraticaId { get; set; }
        public Int32? ZonaId { get; set; }

        public string Tipologia { get; set; }
    }
}
