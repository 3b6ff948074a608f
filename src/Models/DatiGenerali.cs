/*
 * SQLite row of general data for one Pratica, joined by PraticaId; counts such as Nunita and
 * Npiani are stored as strings, and the three flags default to false.
 */
using SQLite;

namespace RenteTix.Models
{
    [Table("DatiGenerali")]
    public class DatiGenerali
    {
        [PrimaryKey, AutoIncrement]
        public int? Id { get; set; }
        public int? PraticaId { get; set; }
        public string Comune { get; set; }
        public string Ubicazione { get; set; }
        public string Nunita { get; set; }
        public string Npiani { get; set; }
        public bool CentroStorico { get; set; }
        public bool FacciateVento { get; set; }
        public bool ResidenzialeMonofamiliare { get; set; }
        public string PermeabilitaVento { get; set; }
    }
}
