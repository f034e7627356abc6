/*
 * Tests run the import from an intermediate PostgreSQL database, found through INTERMEDIATE_DB or
 * a local default connection string. The Sql helper writes rows into SonetaTellatroData and
 * SonetaTellatroAttachments and reads State and RespondData back. Each instance uses a random
 * ident, so rows left in the database by other runs are not picked up. The ERP side reuses an
 * ImportyKsiegoweTests instance for its login, session, settings and Faktury data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Npgsql;
using Soneta.Business.Db;
using Soneta.Core;
using Soneta.CRM;
using Tellatro.ImportyKsiegowe;
using Tellatro.ImportyKsiegowe.IntermediateDatabase;
using Tellatro.ImportyKsiegowe.Tools;
using Xunit;

namespace tellatro.Tests
{
    /// <summary>The import from the intermediate database, over the PostgreSQL stand-in that .ci/run starts.</summary>
    public class IntermediateDatabaseTests
    {
        private static readonly string ConnectionString = Environment.GetEnvironmentVariable("INTERMEDIATE_DB")
            ?? "Host=127.0.0.1;Port=5432;Username=postgres;Password=postgres;Database=intermediate";

        private readonly ImportyKsiegoweTests erp = new ImportyKsiegoweTests();
        /// <summary>
        /// A 24-character slice of a new Guid in N format (32 hex digits, no dashes) makes the
        /// ident unique to this instance.
        /// </summary>
        private readonly string ident = Guid.NewGuid().ToString("N").Substring(0, 24);

        /// <summary>
        /// Opens a new connection for each call and returns ExecuteScalar's result: the first
        /// column of the first row, or null when there are no rows.
        /// </summary>
        private static object Sql(string sql, params (string Name, object Value)[] values)
        {
            using (var connection = new NpgsqlConnection(ConnectionString))
            {
                connection.Open();
                using (var command = new NpgsqlCommand(sql, connection))
                {
                    // Null values become DBNull.Value, so an absent Note is stored as SQL NULL.
                    foreach (var value in values) command.Parameters.AddWithValue(value.Name, value.Value ?? DBNull.Value);
                    return command.ExecuteScalar();
                }
            }
        }

        /// <summary>
        /// Adds a Type 3 row with the given ident, state, format and data. The server sets TimeIn,
        /// and the new ID comes back through RETURNING and is cast to int.
        /// </summary>
        private static int Insert(string ident, int state, string format, string data, string note = null) =>
            (int)Sql("INSERT INTO SonetaTellatroData (TargetIdent, Type, State, DataFormat, Data, Note, TimeIn) VALUES (@i, 3, @s, @f, @d, @n, now()) RETURNING ID",
                ("i", ident), ("s", state), ("f", format), ("d", data), ("n", note));

        /// <summary>
        /// Uses two separate queries. A missing row gives a null State, and a NULL RespondData
        /// reads as DBNull.Value, which the as cast turns into null.
        /// </summary>
        private static (int? State, string RespondData) Read(int id)
        {
            var state = Sql("SELECT State FROM SonetaTellatroData WHERE ID = @id", ("id", id));
            return ((int?)state, Sql("SELECT RespondData FROM SonetaTellatroData WHERE ID = @id", ("id", id)) as string);
        }

        [Fact]
        public void Import_MarksEveryWaitingRowOfTheIdentAndLeavesTheOthers()
        {
            // The importer takes its ident from IdentyfikatorBazyŹródłowej in the ExportOptima
            // settings, so it is pointed at this test's ident.
            CoreModule.GetInstance(erp.login.ConfigSession).Config.EwidencjaDokumentów.ExportOptima.IdentyfikatorBazyŹródłowej = ident;
            // Four rows: waiting (state 1, format in upper case), otherFormat (state 1, xml),
            // imported (state 2), and otherIdent (state 1 under a different ident).
            int waiting = Insert(ident, 1, "SONETA.enovatxt", ImportyKsiegoweTests.Faktury);
            int otherFormat = Insert(ident, 1, "xml", "<x/>");
            int imported = Insert(ident, 2, "soneta.enovatxt", ImportyKsiegoweTests.Faktury);
            int otherIdent = Insert(ident + "X", 1, "soneta.enovatxt", ImportyKsiegoweTests.Faktury);

            IList<Tellatro.ImportyKsiegowe.Interfaces.IImportResult> results;
            using (var context = new PostgresDataContext(ConnectionString))
                results = new IntermediateDatabaseImporter(new ImportParams(erp.login, erp.session.GetEmptyContext(), erp.settings)).Import(context);

            // The import returns no results, yet both state-1 rows of the ident, whatever their
            // format, end in state 3 with the licence error as RespondData. The state-2 row and
            // the other ident's row keep their state and have no RespondData.
            Assert.Empty(results);
            foreach (var id in new[] { waiting, otherFormat })
            {
                var row = Read(id);
                Assert.Equal(3, row.State);
                // RespondData holds the error line followed by Environment.NewLine.
                Assert.Equal("Błąd: Brak licencji na dodatek 'TellatroTXT.IO' (Soneta)." + Environment.NewLine, row.RespondData);
            }
            Assert.Equal((2, (string)null), Read(imported));
            Assert.Equal((1, (string)null), Read(otherIdent));
        }

        [Fact]
        public void Reader_GivesTheRowsItemsWithItsNoteAndAttachmentsAndTheImportCreatesTheRows()
        {
            // One waiting row with a note, plus two attachments: one stored as plain bytes with
            // IsCompressed 0, and one passed through AttachmentsTool.Compress with IsCompressed 1.
            int id = Insert(ident, 1, "soneta.enovatxt", ImportyKsiegoweTests.Faktury, "Z bazy pośredniej");
            Sql("INSERT INTO SonetaTellatroAttachments (DataID, Attachment, Name, AttName, IsCompressed, AttID) VALUES (@d, @a, 'x', 'jawny.txt', 0, 1)",
                ("d", id), ("a", Encoding.UTF8.GetBytes("jawny")));
            Sql("INSERT INTO SonetaTellatroAttachments (DataID, Attachment, Name, AttName, IsCompressed, AttID) VALUES (@d, @a, 'y', 'spakowany.txt', 1, 2)",
                ("d", id), ("a", AttachmentsTool.Compress(Encoding.UTF8.GetBytes("spakowany"))));

            using (var context = new PostgresDataContext(ConnectionString))
            {
                // GetDataToImport takes the ident directly here, and Single requires exactly this
                // test's one waiting row.
                var data = context.GetDataToImport(ident).Single();
                // The reader, built from the row and its attachments, is handed straight to
                // erp.Importer().
                var result = erp.Importer().Import(new IntermediateDatabaseReader(data, context.GetAttachments(data)));
                Assert.True(result.IsCommited);
            }

            // After the commit, the single Kontrahent carries the row's note and both attachments
            // with their names and decompressed content. Document FV/1/2024 gets two attachments
            // as well.
            var kontrahent = erp.session.Tables["Kontrahenci"].OfType<Kontrahent>().Single();
            Assert.Equal("Z bazy pośredniej", kontrahent.Note);
            var attachments = erp.session.Tables["Attachments"].OfType<Attachment>().ToList();
            Assert.Equal(new[] { ("jawny.txt", "jawny"), ("spakowany.txt", "spakowany") },
                attachments.Where(a => a.Parent == kontrahent).Select(a => (a.Name, Encoding.UTF8.GetString(a.Data))));
            Assert.Equal(2, attachments.Count(a => a.Parent is DokEwidencji d && d.NumerDokumentu == "FV/1/2024"));
        }
    }
}
