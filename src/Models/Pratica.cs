/*
 * Root record: only Id and the required Name are columns; general data, zone and bordering-zone
 * lists are unmapped properties.
 */
using System.Collections.Generic;
using System;
using SQLite;

namespace RenteTix.Models
{
    [Table("Pratica")]
    public class Pratica
    {
        [PrimaryKey, AutoIncrement]
        public Int32? Id { get; set; }

        [MaxLength(250), NotNull]
        public string Name { get; set; }

        /// <summary>
        /// Fails for a null, empty or whitespace-only Name.
        /// </summary>
        public bool IsValid()
        {
            return !string.IsNullOrWhiteSpace(Name);
        }

        [Ignore]
        public DatiGenerali datiGenerali { get; set; }

        [Ignore]
        public List<Zona> ZonaList { get; set; }
        [Ignore]
        public List<ZonaConfinante> ZonaConfinanteList { get; set; }

    }
}
