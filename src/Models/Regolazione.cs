/*
 * SQLite row of one zone's regulation system and product type, linked by nullable PraticaId and
 * ZonaId; Zona holds it unmapped.
 */
using SQLite;

namespace RenteTix.Models
{
    [Table("Regolazione")]
    public class Regolazione
    {
        [PrimaryKey, AutoIncrement]
        public int? Id { get; set; }
        public int? PraticaId { get; set; }
        public int? ZonaId { get; set; }

        public string Sistema { get; set; }
        public string TipologiaProdotto { get; set; }
    }
}
