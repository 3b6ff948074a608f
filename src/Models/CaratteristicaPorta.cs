/*
 * Lookup table of Caratteristica strings, one per auto-numbered row, which OpzioniPageModel lists
 * in ArchivioListPageModel.
 */
using SQLite;
using System;

namespace RenteTix.Models
{
    [Table("CaratteristicaPorta")]
    public class CaratteristicaPorta
    {
        [PrimaryKey, AutoIncrement]
        public Int32? Id { get; set; }
        public string Caratteristica { get; set; }
    }
}
