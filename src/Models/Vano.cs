/*
 * SQLite row for a Vano within a Zona, with SuperficieUtile and AltezzaMedia as text; its Solaio
 * and Parete lists are unmapped, and Descrizione is NotNull.
 */
using SQLite;
using System.Collections.Generic;

namespace RenteTix.Models
{
    [Table("Vano")]
    public class Vano
    {
        [PrimaryKey, AutoIncrement]
        public int? Id { get; set; }
        public int? PraticaId { get; set; }
        public int? ZonaId { get; set; }

        [MaxLength(250), NotNull]
        public string Descrizione { get; set; }
        public string SuperficieUtile { get; set; }
        public string AltezzaMedia { get; set; }
        [Ignore]
        public List<Solaio> SolaioList { get; set; }
        [Ignore]
        public List<Parete> PareteList { get; set; }
    }
}
