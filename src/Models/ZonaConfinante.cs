/*
 * SQLite row for a bordering zone of a Pratica that a Parete references with ConfinanteTipo "ZC";
 * its Descrizione appears in the Parete label.
 */
using System;
using SQLite;

namespace RenteTix.Models
{
    [Table("ZonaConfinante")]
    public class ZonaConfinante
    {
        [PrimaryKey, AutoIncrement]
        public Int32? Id { get; set; }
        public Int32? PraticaId { get; set; }

        [MaxLength(250), NotNull]
        public string Descrizione { get; set; }
        public bool NonClimatizzata { get; set; }
        public string Tipologia { get; set; }

        /// <summary>
        /// Rejects a null, empty or whitespace-only Descrizione.
        /// </summary>
        public bool IsValid()
        {
            return !string.IsNullOrWhiteSpace(Descrizione);
        }
    }
}
