/*
 * Owns the transactions of one import run. A database-level transaction is opened from the login's
 * database for the whole run, and session transactions are opened on top of it, one after another.
 * Save commits a touched session transaction, then opens a fresh session and refreshes
 * BusinessContext so that held rows are rebound. Commit finalizes the database transaction at the
 * end, unless errors were recorded and the settings forbid committing with errors. Exceptions go
 * through ManageException into Result and a static log shared by every context.
 */
using System;
using System.Linq;
using Tellatro.ImportyKsiegowe.ImportItems;
using Tellatro.ImportyKsiegowe.ImportSettings;
using Soneta.Business;
using Soneta.Business.App;

namespace Tellatro.ImportyKsiegowe {
    public sealed class ImportContext : IDisposable, ISessionable {
        /// <summary>
        /// Static, so all contexts and WriteLog callers such as DirectoryImporter write to the same
        /// log.
        /// </summary>
        private static readonly Log Log = new Log("Import księgowy", true);

        public Importer Importer { get; private set; }
        public Settings Settings { get { return Importer.Params.Settings; } }
        public Login Login { get { return Session == null ? null : Session.Session.Login; } }
        public ISessionable Session { get { return Transaction == null ? null : Transaction.Session; } }
        Session ISessionable.Session { get { return Session.Session; } }

        internal ImportResult Result { get; private set; }
        internal BusinessContext BusinessContext { get; private set; }
        private IDatabaseTransaction DatabaseTransaction { get; set; }
        private ITransaction Transaction { get; set; }

        internal ImportContext(Importer importer) {
            if (importer == null) {
                throw new ArgumentNullException("importer");
            }

            Importer = importer;
            Result = new ImportResult();

            // This transaction spans every session save, and only Commit finalizes it.
            DatabaseTransaction = Importer.Params.Login.Database.Logout();
            Logout();

            // This is created last because its constructor reads configuration through this
            // context as ISessionable, which needs the transaction that Logout has just opened.
            BusinessContext = new BusinessContext(this);
        }

        /// <summary>
        /// An untouched transaction is kept and only the rows are refreshed. A touched one is
        /// committed and saved; a failure is recorded against item and not rethrown. Either way the
        /// finally block replaces the session and refreshes BusinessContext.
        /// </summary>
        public void Save(ImportItem item = null) {
            if (!Transaction.IsTouched) {
                BusinessContext.Refresh();
                return;
            }

            try {
                SaveTransaction();
            } catch (Exception exception) {
                ManageException(this, exception, item);
            } finally {
                DisposeTransaction();
                Logout();
                BusinessContext.Refresh();
            }
        }

        /// <summary>
        /// Example: with one recorded exception and CommitImportIfErrors false, this returns early,
        /// IsCommited stays false and ImportMessage reports an error.
        /// </summary>
        public void Commit() {
            if (Result.Exceptions.Any() && !Settings.CommitImportIfErrors) {
                return;
            }

            DatabaseTransaction.Commit();
            Result.IsCommited = true;
        }

        public void Dispose() {
            DisposeTransaction();
            if (DatabaseTransaction == null) {
                return;
            }

            DatabaseTransaction.Dispose();
            DatabaseTransaction = null;
        }

        /// <summary>
        /// When the item has ReaderInfo, its Info is logged, indented, below the message.
        /// </summary>
        public static void ManageException(ImportContext context, Exception exception, ImportItem item) {
            context.Result.AddException(exception);

            Log.WriteLine(exception.Message);
            if (item == null || item.ReaderInfo == null) {
                return;
            }

            Log.WriteLine("    {0}", item.ReaderInfo.Info);
        }

        public static void WriteLog(string msg, params object[] msgParams) {
            Log.WriteLine(msg, msgParams);
        }

        /// <summary>
        /// The transaction is committed and disposed before the session is saved and disposed.
        /// </summary>
        private void SaveTransaction() {
            Session session = Transaction.Session;
            Transaction.Commit();
            Transaction.Dispose();
            session.Save();
            session.Dispose();
        }

        /// <summary>
        /// RefreshID runs after the transaction is disposed but before its session is; Transaction
        /// is then nulled, so a repeated call does nothing.
        /// </summary>
        private void DisposeTransaction() {
            if (Transaction == null) {
                return;
            }

            Session session = Transaction.Session;
            Transaction.Dispose();
            BusinessContext.RefreshID();
            if (session != null) {
                session.Dispose();
            }

            Transaction = null;
        }

        /// <summary>
        /// Throws away the current transaction with its unsaved changes and opens a new one on a
        /// fresh session; Process and Account use this to drop changes after a failure.
        /// </summary>
        internal void Logout() {
            DisposeTransaction();
            Transaction = Importer.Params.Login.CreateSession()
                .Logout(true);
        }
    }
}
