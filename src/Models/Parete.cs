/*
 * SQLite row for a Parete of a Vano, carrying sizes, orientation, obstruction and overhang
 * measures as strings, plus an optional boundary link. ConfinanteTipo selects which table
 * ConfineZonaId refers to: "Z" for Zona, "ZC" for ZonaConfinante. DescrizioneComplessa turns this
 * into a display label by blocking on Repository lookups, and ElementoList is not a column.
 */
using SQLite;
using System.Collections.Generic;
using RenteTix.Models;
using FreshMvvm;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace RenteTix.Models
{
    [Table("Parete")]
    public class Parete
    {
        [PrimaryKey, AutoIncrement]
        public int? Id { get; set; }
        public int? PraticaId { get; set; }
        public int? ZonaId { get; set; }
        public int? VanoId { get; set; }

        [MaxLength(250), NotNull]
        public string Descrizione { get; set; } = "Parete";
        public string Lunghezza { get; set; }
        public string Altezza { get; set; }
        public int Spessore { get; set; }
        public string Orientamento { get; set; }
        public string Colore { get; set; }
        public string Note { get; set; }
        public bool Confinante { get; set; }
        public string ConfinanteTipo { get; set; }
        public int ConfineZonaId { get; set; }

        public string OstruzioneProfondita { get; set; }
        public string OstruzioneDistanza { get; set; }
        public string AggettiHProfondita { get; set; }
        public string AggettiHDistanza { get; set; }
        public string AggettiVProfondita { get; set; }
        public string AggettiVDistanza { get; set; }


        /// <summary>
        /// Computed label kept out of both the table and JSON; Repository is resolved from the
        /// FreshMvvm container on every read, so it must be registered before anything reads this.
        /// </summary>
        [Ignore, JsonIgnore]
        public string DescrizioneComplessa
        {

            get
            {
                var repo = FreshIOC.Container.Resolve<Repository>();

                // With no boundary type the plain label is returned, e.g. Descrizione "Parete",
                // Orientamento "N", 500 by 270 gives "Parete N (500x270)".
                if (ConfinanteTipo == null || ConfinanteTipo.Equals(""))
                    return Descrizione + " " + Orientamento + " (" + Lunghezza + "x" + Altezza + ")";

                // Codes are compared case-sensitively; any code other than "Z" or "ZC" falls
                // through to the plain label.
                if (ConfinanteTipo.Equals("Z"))
                {
                    // Waits for the lookup; a missing zone falls back to the plain label,
                    // otherwise the result is e.g. "Parete N (500x270) confinante con Cucina".
                    Task<Zona> ts = repo.GetZona(ConfineZonaId);
                    ts.Wait();
                    if (ts.Result != null)
                        return Descrizione + " " + Orientamento + " (" + Lunghezza + "x" + Altezza + ") confinante con " + ts.Result.Descrizione;
                }
                else if (ConfinanteTipo.Equals("ZC"))
                {
                    Task<ZonaConfinante> ts = repo.GetZonaConfinante(ConfineZonaId);
                    ts.Wait();
                    if (ts.Result != null)
                        return Descrizione + " " + Orientamento + " (" + Lunghezza + "x" + Altezza + ") confinante con " + ts.Result.Descrizione;
                }
                return Descrizione + " " + Orientamento + " (" + Lunghezza + "x" + Altezza + ")";
            }
            // Assignments are discarded; the value always comes from the getter.
            set { }
        }
        /// <summary>
        /// Held in memory only, not mapped to a column.
        /// </summary>
        [Ignore]
        public List<Elemento> ElementoList { get; set; }
    }
}
