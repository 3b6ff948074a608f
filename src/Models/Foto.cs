/*
 * SQLite row storing a Media string with a Tipologia label and a non-nullable TipologiaId that
 * defaults to 0.
 */
using SQLite;
using System;

namespace RenteTix.Models
{
    [Table("Foto")]
    public class Foto
    {
        [PrimaryKey, AutoIncrement]
        public Int32? Id { get; set; }
        public string Tipologia { get; set; }

        public Int32 TipologiaId { get; set; }
        public string Media { get; set; }
    }
}
