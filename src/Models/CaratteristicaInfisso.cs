/*
 * Lookup table of Caratteristica strings, one per auto-numbered row, which OpzioniPageModel lists
 * in ArchivioListPageModel.
 */
using SQLite;
using System;

namespace RenteTix.Models
{
    [Table("CaratteristicaInfisso")]
    public class CaratteristicaInfisso
    {
        [PrimaryKey, AutoIncrement]
        public Int32? Id { get; set; }
        public string Caratteristica { get; set; }
    }
}
