/*
 * SQLite row for an Elemento belonging to a Parete, keyed to its Pratica, Zona, Vano and Parete by
 * nullable ids, with sizes kept as text except the integer Spessore.
 */
using SQLite;
using System;

namespace RenteTix.Models
{
    [Table("Elemento")]
    public class Elemento
    {
        [PrimaryKey, AutoIncrement]
        public Int32? Id { get; set; }
        public Int32? PraticaId { get; set; }
        public Int32? ZonaId { get; set; }
        public Int32? VanoId { get; set; }
        public Int32? PareteId { get; set; }

        [MaxLength(250), NotNull]
        public string Descrizione { get; set; }
        public string Tipologia { get; set; }
        public string Lunghezza { get; set; }
        public string Altezza { get; set; }
        public int Spessore { get; set; }
        public string Note { get; set; }

        /// <summary>
        /// Computed label, not a column: Descrizione "Finestra", Lunghezza "120" and Altezza "140"
        /// give "Finestra (120x140)"; a null size concatenates as empty, giving "Finestra (x140)".
        /// </summary>
        [Ignore]
        public string DescrizioneComplessa
        {
            get { return Descrizione + " (" + Lunghezza + "x" + Altezza + ")"; }
        }
    }
}
