/*
 * Refers to a row by table name and ID so that it stays valid across session changes. A row with a
 * positive ID is stored as its ID at once. A new row is held until Initialize runs after its
 * session has been saved; Initialize then copies the assigned ID and drops the reference. GetRow
 * refuses to work while the row is still held and looks the ID up by table name in the given
 * session.
 */
using System;
using Soneta.Business;

namespace Tellatro.ImportyKsiegowe {
    public sealed class RowProxy {
        private readonly string _tableName;
        private Row _row;

        public RowProxy(Row row) {
            _tableName = row.Table.TableName;
            if (row.ID > 0) {
                Id = row.ID;
            } else {
                _row = row;
            }
        }

        public string TableName { get { return _tableName; } }
        public int Id { get; private set; }

        public T GetRow<T>(ISessionable sessionable) where T : Row {
            return (T)GetRow(sessionable);
        }

        public Row GetRow(ISessionable sessionable) {
            if (sessionable == null) {
                throw new ArgumentNullException("sessionable");
            }

            if (_row != null) {
                throw new Exception(String.Format("Operacja na niezainicjowanym obiekcie proxy: {0}", _row));
            }

            return sessionable.Session.Tables[_tableName, true][Id];
        }

        /// <summary>
        /// True when the proxy is already ID-based, or when the held row is live and its session
        /// has been saved.
        /// </summary>
        internal bool IsSaved() {
            return _row == null || _row.IsLive && _row.Session.IsSaved;
        }

        /// <summary>
        /// This throws if the held row's session is unsaved. BusinessContext only calls it for
        /// proxies that IsSaved has passed.
        /// </summary>
        internal void Initialize(ImportContext context) {
            if (_row == null) {
                return;
            }

            if (!_row.Session.IsSaved) {
                throw new Exception(String.Format("Operacja na niezapisanym wierszu: {0}", _row));
            }

            Id = _row.ID;
            _row = null;
        }
    }
}
