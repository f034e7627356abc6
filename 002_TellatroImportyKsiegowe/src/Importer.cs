/*
 * Runs an import as three passes in one ImportContext: import every item, accept the imported
 * items that are Acceptable, then predecree the accepted ones, and finally commit the database
 * transaction. Each pass goes through Process, which isolates failures and saves at the end. Later
 * passes see only the items that earlier passes placed in the result: BusinessContext adds
 * imported items once their rows are saved, and Accept adds accepted ones. The constructor checks
 * the add-in licence before any import can start.
 */
using Tellatro.ImportyKsiegowe.ImportItems;
using Soneta.Business;
using Soneta.Business.Licence;
using Soneta.Core;
using Soneta.Ksiega;
using Soneta.Tools;
using Soneta.Types;
using System;
using System.Collections.Generic;
using System.Linq;
using Tellatro.ImportyKsiegowe.TellatroTxt;
using Tellatro.ImportyKsiegowe.Interfaces;
using Tellatro.ImportyKsiegowe.Tools;

namespace Tellatro.ImportyKsiegowe
{
    public sealed class Importer
    {
        private const string AccountErrorMessage = "Błąd predekretacji";

        public ImportParams Params { get; private set; }

        public Importer(ImportParams @params)
        {
            Params = @params;
            Params.Login.CheckAddinLicence("Soneta", "TellatroTXT.IO", Date.Empty, false);
        }

        public IImportResult Import(IImportReader reader)
        {
            return Import(reader.ReadAll());
        }

        public IImportResult Import(IEnumerable<ImportItem> items)
        {
            if (items == null)
                throw new ArgumentNullException("items");

            IImportResult result;

            using (var context = new ImportContext(this))
            {
                Import(context, items);
                Accept(context);
                Account(context);
                context.Commit();
                result = context.Result;
            }
            return result;
        }

        /// <summary>
        /// ForceSave items start groups. After an exception, or after a ForceSave item whose row
        /// ends up Detached, the remaining items are skipped until the next ForceSave item.
        /// Example: for A(ForceSave), B, C(ForceSave), if B throws, Logout drops the unsaved
        /// changes of A and B, and C clears the flag and is processed. Exceptions are recorded, not
        /// rethrown, and the final Save keeps the last group.
        /// </summary>
        private static void Process(ImportContext context, IEnumerable<ImportItem> items, Action<ImportContext, ImportItem> action)
        {
            bool rollbacked = false;

            foreach (var item in items)
            {
                try
                {
                    if (item.ForceSave)
                    {
                        rollbacked = false;
                    }

                    if (rollbacked)
                    {
                        continue;
                    }

                    action(context, item);

                    if (item.ForceSave && item.RowState == RowState.Detached)
                    {
                        rollbacked = true;
                    }
                }
                catch (Exception exception)
                {
                    rollbacked = true;
                    ImportContext.ManageException(context, exception, item);
                    context.Logout();
                }
            }

            context.Save();
        }

        private static void Import(ImportContext context, IEnumerable<ImportItem> items)
        {
            Process(context, items, Import);
        }

        /// <summary>
        /// Saving before a ForceSave item commits the earlier group, so a later rollback cannot
        /// undo it. The note and attachments are applied only when Import returns a GuidedRow, and
        /// a blank note is ignored.
        /// </summary>
        private static void Import(ImportContext context, ImportItem item)
        {
            if (item.ForceSave)
            {
                context.Save(item);
            }

            var row = (item.Import(context) as GuidedRow);
            if (row == null)
            {
                return;
            }

            if (!CoreTools.IsNullOrWhiteSpace(item.Note))
            {
                row.Note = item.Note.Trim();
            }

            AttachmentsTool.Add(row, item);
        }

        /// <summary>
        /// Only items in ImportedItems take part, which means items whose proxies were initialized
        /// after a successful save.
        /// </summary>
        private static void Accept(ImportContext context)
        {
            Process(context, context.Result.ImportedItems.Where(item => item.Acceptable), Accept);
        }

        private static void Account(ImportContext context)
        {
            Process(context, context.Result.AcceptedItems, Account);
        }

        /// <summary>
        /// GetRow throws if the proxy still holds an unsaved row. A document rejected by
        /// CheckAccept is skipped without error, and the numbers are read before the change so that
        /// any wrapped error can name the document.
        /// </summary>
        private static void Accept(ImportContext context, ImportItem item)
        {
            var ewid = item.Proxy.GetRow<DokEwidencji>(context);
            if (!context.Settings.CheckAccept(ewid))
                return;

            string numer = ewid.Numer.NumerPelny;
            string numerDokumentu = ewid.NumerDokumentu;
            try
            {
                ewid.Stan = StanEwidencji.Zaakceptowany;
                context.Save(item);
                context.Result.AddAcceptedItem(item);
            }
            catch (Exception e)
            {
                throw new Exception(String.Format("Błąd zatwierdzania {0}({1}): {2}", numer, numerDokumentu, e.Message), e);
            }
        }

        private static void Account(ImportContext context, ImportItem item)
        {
            var ewid = item.Proxy.GetRow<DokEwidencji>(context);
            if (!context.Settings.CheckAccount(ewid))
                return;

            var preContext = context.BusinessContext.GetContext();
            if (preContext == null)
            {
                throw new Exception("Brak kontekstu do predekretacji");
            }

            // When the context has no accounting period, the one returned by GetPrev on the period
            // index is set both through Set and through the type indexer.
            if (!preContext.Contains(typeof(OkresObrachunkowy)))
            {
                var lastOkres = preContext.Session.Get<KsiegaModule>().OkresyObrach.WgOkresu.GetPrev();
                preContext.Set(lastOkres);
                preContext[typeof(OkresObrachunkowy)] = lastOkres;
            }

            try
            {
                // A report error or any dekret that is not OK makes ok false, and each problem is
                // logged. If all is well, Save keeps the result; otherwise Logout drops this
                // document's predecree.
                var predekretacja = new ManagerKsiegowan(preContext) { Ewidencja = ewid };
                var report = predekretacja.Predekretuj();
                var errors = report.Errors;
                bool ok = errors.Count == 0;

                foreach (Exception error in errors)
                {
                    ImportContext.WriteLog(GetAccoutErrorMessage(error.Message, ewid));
                }

                report.Dekrety.Cast<DekretBase>()
                    .Where(d => !d.OK)
                    .ToList()
                    .ForEach(dekret => {
                        ok = false;
                        ImportContext.WriteLog(GetAccoutErrorMessage(dekret.OpisBledu, ewid, dekret));
                    });

                if (ok)
                {
                    context.Save();
                }
                else
                {
                    context.Logout();
                }
            }
            catch (Exception e)
            {
                throw new Exception(GetAccoutErrorMessage(e.Message, ewid), e);
            }
        }

        /// <summary>
        /// Example: document FZ/7 with document number A-12 and dekret PK/3 gives "Błąd
        /// predekretacji FZ/7(A-12,PK/3): message"; without a dekret, the ",PK/3" part is absent.
        /// </summary>
        private static string GetAccoutErrorMessage(string errorMessage, DokEwidencji ewidencja,
            DekretBase dekret = null)
        {
            return string.Format("{0} {1}({2}{3}): {4}",
                AccountErrorMessage, ewidencja.Numer.NumerPelny, ewidencja.NumerDokumentu,
                dekret != null ? ("," + dekret.Numer.NumerPelny) : "", errorMessage);
        }
    }
}
