/*
 * SQLite row for a Solaio of a Vano, with the same boundary and obstruction/overhang fields as
 * Parete but an Area and an integer Inclinazione in place of length and height. Unlike Parete,
 * Descrizione has no default, so it must be set before insert because of its NotNull constraint;
 * Spessore and Inclinazione default to 0.
 */
using SQLite;

namespace RenteTix.Models
{
    [Table("Solaio")]
    public class Solaio
    {
        [PrimaryKey, AutoIncrement]
        public int? Id { get; set; }
        public int? PraticaId { get; set; }
        public int? ZonaId { get; set; }
        public int? VanoId { get; set; }

        [MaxLength(250), NotNull]
        public string Descrizione { get; set; }
        public string Area { get; set; }
        public string Tipologia { get; set; }
        public int Spessore { get; set; }
        public int Inclinazione { get; set; }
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

    }
}
