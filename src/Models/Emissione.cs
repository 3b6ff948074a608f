/*
 * SQLite row of one zone's heat-emission settings, tied to its Pratica and Zona by nullable ids;
 * Zona carries it in an unmapped property.
 */
using SQLite;

namespace RenteTix.Models
{
    [Table("Emissione")]
    public class Emissione
    {
        [PrimaryKey, AutoIncrement]
        public int? Id { get; set; }
        public int? PraticaId { get; set; }
        public int? ZonaId { get; set; }

        public string TerminaleErogazione { get; set; }
        public string FattoreCorrettivo { get; set; }
        public string AltezzaLocali { get; set; }
        public bool AusiliariFunzionamentoContinuo { get; set; }
    }
}
