/*
 * SQLite row for a zone of a Pratica, storing its classification and which services it has; the
 * per-zone settings rows and its Vano list hang off it as unmapped properties.
 */
using System.Collections.Generic;
using SQLite;
using FreshMvvm;

namespace RenteTix.Models
{
    [Table("Zona")]
    public class Zona
    {
        [PrimaryKey, AutoIncrement]
        public int? Id { get; set; }
        public int? PraticaId { get; set; }

        [MaxLength(250), NotNull]
        public string Descrizione { get; set; }
        /// <summary>
        /// New zones start with this classification and with Riscaldamento true, while ACS and
        /// Raffrescamento start false.
        /// </summary>
        public string Classificazione { get; set; } = "E1 (1)";
        public bool Riscaldamento { get; set; } = true;
        public bool ACS { get; set; }
        public bool Raffrescamento { get; set; }

        [Ignore]
        public CapacitaTermica CapacitaTermica { get; set; }
        [Ignore]
        public Emissione Emissione { get; set; }
        [Ignore]
        public Regolazione Regolazione { get; set; }
        [Ignore]
        public Ventilazione Ventilazione { get; set; }
        [Ignore]
        public List<Vano> VanoList { get; set; }

        /// <summary>
        /// Mirrors the NotNull column but also rejects empty and whitespace-only Descrizione.
        /// </summary>
        public bool IsValid()
        {
            return !string.IsNullOrWhiteSpace(Descrizione);
        }
    }
}
