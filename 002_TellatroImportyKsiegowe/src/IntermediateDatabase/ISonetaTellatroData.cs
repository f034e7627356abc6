/*
 * Describes one intermediate-database row: its payload and format, its routing target, its
 * processing state and its import outcome.
 */
using System;

namespace Tellatro.ImportyKsiegowe.IntermediateDatabase
{
    public interface ISonetaTellatroData
    {
        int ID { get; set; }

        int? PckgID { get; set; }

        string TargetIdent { get; set; }

        int? InType { get; set; }

        int? InId { get; set; }

        int? IdOut { get; set; }

        /// <summary>
        /// The importer maps 1 to 5 onto import item types; any other value makes it fail.
        /// </summary>
        int? Type { get; set; }

        /// <summary>
        /// Holds a SonetaTellatroDataState value as an int.
        /// </summary>
        int? State { get; set; }

        string DataFormat { get; set; }

        string Data { get; set; }

        string RespondData { get; set; }

        DateTime? TimeIn { get; set; }

        DateTime? TimeOut { get; set; }

        string Info { get; set; }

        string Note { get; set; }
    }
}
