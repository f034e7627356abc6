// Stand-in for part 002's intermediate SQL Server database (LINQ to SQL, which cannot run here),
// over PostgreSQL: the same three tables and columns (schema.sql beside this file), reached
// through IDataContext, the seam that IntermediateDatabaseImporter.Import takes.
using System;
using System.Collections.Generic;
using System.Linq;
using Npgsql;
using NpgsqlTypes;

namespace Tellatro.ImportyKsiegowe.IntermediateDatabase
{
    /// <summary>
    /// Reads waiting rows with the filter of DataLinqDataContext and writes back the rows changed
    /// since they were read, one UPDATE each, on SubmitChanges.
    /// </summary>
    public class PostgresDataContext : IDataContext
    {
        private static readonly string[] DataColumns =
        {
            "PckgID", "TargetIdent", "InType", "InId", "IdOut", "Type", "State",
            "DataFormat", "Data", "RespondData", "TimeIn", "TimeOut", "Info", "Note",
        };

        private readonly NpgsqlConnection _connection;
        // Identity map as in LINQ to SQL: a row read twice is the same object.
        private readonly Dictionary<int, PostgresTellatroData> _tracked = new Dictionary<int, PostgresTellatroData>();

        public PostgresDataContext(string connectionString)
        {
            _connection = new NpgsqlConnection(connectionString);
            // The connection is opened here and held open until Dispose; a LINQ to SQL DataContext
            // made from a connection string opens its connection only when a query or
            // SubmitChanges runs, so here a bad connection string fails at construction rather
            // than at the first read.
            _connection.Open();
        }

        public IEnumerable<ISonetaTellatroData> GetDataToImport(string targetIdent)
        {
            // Read fully before returning: the importer submits changes while it enumerates.
            var rows = new List<ISonetaTellatroData>();
            using (var command = new NpgsqlCommand(
                "SELECT ID, " + string.Join(", ", DataColumns) + " FROM SonetaTellatroData" +
                " WHERE State = 1 AND (TargetIdent = @t OR ((TargetIdent IS NULL OR TargetIdent = '') AND @t = ''))" +
                " ORDER BY ID", _connection))
            {
                command.Parameters.Add(new NpgsqlParameter("t", NpgsqlDbType.Text) { Value = (object)targetIdent ?? DBNull.Value });
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var id = reader.GetInt32(0);
                        PostgresTellatroData row;
                        if (!_tracked.TryGetValue(id, out row))
                        {
                            var values = new object[DataColumns.Length];
                            for (var i = 0; i < values.Length; i++)
                                values[i] = reader.IsDBNull(i + 1) ? null : reader.GetValue(i + 1);
                            _tracked[id] = row = new PostgresTellatroData(id, values);
                        }
                        rows.Add(row);
                    }
                }
            }
            return rows;
        }

        public void SubmitChanges()
        {
            // Each changed row is written by its own command, with no transaction around them, so
            // a failing UPDATE leaves the rows before it written and accepted; LINQ to SQL's
            // SubmitChanges runs all its changes in one transaction and rolls them back when one
            // fails.
            foreach (var row in _tracked.Values.Where(r => r.IsChanged))
            {
                // All fourteen data columns are set, changed or not, with only the ID in the WHERE
                // clause, whereas LINQ to SQL's UPDATE sets only the members that changed.
                using (var command = new NpgsqlCommand(
                    "UPDATE SonetaTellatroData SET " + string.Join(", ", DataColumns.Select((c, i) => c + " = @p" + i)) +
                    " WHERE ID = @id", _connection))
                {
                    for (var i = 0; i < DataColumns.Length; i++)
                        command.Parameters.AddWithValue("p" + i, row.Values[i] ?? DBNull.Value);
                    command.Parameters.AddWithValue("id", row.ID);
                    command.ExecuteNonQuery();
                }
                row.AcceptChanges();
            }
        }

        public IEnumerable<ISonetaTellatroAttachment> GetAttachments(ISonetaTellatroData data)
        {
            if (data == null)
                throw new ArgumentNullException("data");

            var attachments = new List<ISonetaTellatroAttachment>();
            using (var command = new NpgsqlCommand(
                "SELECT DataID, Attachment, Name, AttName, IsCompressed, AttID FROM SonetaTellatroAttachments WHERE DataID = @id",
                _connection))
            {
                command.Parameters.AddWithValue("id", data.ID);
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        attachments.Add(new PostgresTellatroAttachment
                        {
                            DataID = reader.GetInt32(0),
                            Attachment = reader.IsDBNull(1) ? null : (byte[])reader.GetValue(1),
                            Name = reader.IsDBNull(2) ? null : reader.GetString(2),
                            AttName = reader.IsDBNull(3) ? null : reader.GetString(3),
                            IsCompressed = reader.GetInt32(4),
                            AttID = reader.GetInt32(5),
                        });
                    }
                }
            }
            return attachments;
        }

        public void Dispose()
        {
            _connection.Dispose();
        }
    }

    /// <summary>
    /// A SonetaTellatroData row; values are kept in DataColumns order, with the values as read, so
    /// that SubmitChanges can tell whether the row changed.
    /// </summary>
    public class PostgresTellatroData : ISonetaTellatroData
    {
        internal readonly object[] Values;
        private object[] _original;

        internal PostgresTellatroData(int id, object[] values)
        {
            ID = id;
            Values = values;
            _original = (object[])values.Clone();
        }

        internal bool IsChanged
        {
            get { return !Values.SequenceEqual(_original); }
        }

        internal void AcceptChanges()
        {
            _original = (object[])Values.Clone();
        }

        public int ID { get; set; }
        public int? PckgID { get { return (int?)Values[0]; } set { Values[0] = value; } }
        public string TargetIdent { get { return (string)Values[1]; } set { Values[1] = value; } }
        public int? InType { get { return (int?)Values[2]; } set { Values[2] = value; } }
        public int? InId { get { return (int?)Values[3]; } set { Values[3] = value; } }
        public int? IdOut { get { return (int?)Values[4]; } set { Values[4] = value; } }
        public int? Type { get { return (int?)Values[5]; } set { Values[5] = value; } }
        public int? State { get { return (int?)Values[6]; } set { Values[6] = value; } }
        public string DataFormat { get { return (string)Values[7]; } set { Values[7] = value; } }
        public string Data { get { return (string)Values[8]; } set { Values[8] = value; } }
        public string RespondData { get { return (string)Values[9]; } set { Values[9] = value; } }
        public DateTime? TimeIn { get { return (DateTime?)Values[10]; } set { Values[10] = value; } }
        public DateTime? TimeOut { get { return (DateTime?)Values[11]; } set { Values[11] = value; } }
        public string Info { get { return (string)Values[12]; } set { Values[12] = value; } }
        public string Note { get { return (string)Values[13]; } set { Values[13] = value; } }
    }

    /// <summary>
    /// A SonetaTellatroAttachments row; read-only to the context, as the table has no key.
    /// </summary>
    public class PostgresTellatroAttachment : ISonetaTellatroAttachment
    {
        public int DataID { get; set; }
        public byte[] Attachment { get; set; }
        public string Name { get; set; }
        public string AttName { get; set; }
        public int IsCompressed { get; set; }
        public int AttID { get; set; }
    }
}
