/*
 * SQLite-mapped row holding one zone's thermal-capacity choices as free text, linked to its parent
 * records only through the nullable PraticaId and ZonaId.
 */
using SQLite;

namespace RenteTix.Models
{
    [Table("CapacitaTermica")]
    public class CapacitaTermica
    {
        [PrimaryKey, AutoIncrement]
        public int? Id { get; set; }
        public int? PraticaId { get; set; }
        public int? ZonaId { get; set; }

        public string TipologiaParetiEsterne { get; set; }
        public string PosizionamentoIsolamento { get; set; }
        public string MaterialeIntonaciParetiEsterne { get; set; }
        public string MaterialePavimenti { get; set; }
    }
}
