/*
 * Two menu actions on the products list: one sends products and one sends stock levels to e-shops.
 * Each entry point loads the external systems for the session. With none it returns null, with one
 * it selects that system and runs straight away, and otherwise it shows a selection dialog whose
 * accept handler runs the same work. The work overloads call the chosen operation on each selected
 * system, in turn, and keep one ResultCounter per system symbol. They log each counter: the
 * completed count, the error count when it is above zero, and each collected message.
 */
using Soneta.Business;
using Soneta.Core;
using Soneta.Tools;
using Soneta.Types;
using System;
using System.Collections.Generic;
using System.Linq;

namespace tellatro.e_Sklepy.Workers
{
    public class ProductRequestWorker : ContextBase
    {
        /// <summary>
        /// Filled by the entry points and read by the work overloads when they get no argument,
        /// which links the dialog's selection to the accept handler.
        /// </summary>
        private ExternalSystems _externalSystems;
        private Log _log;

        public ProductRequestWorker(Context context) : base(context)
        {
        }

        public static bool IsVisibleSendProducts(Context context)
        {
            return VisibilityHelper.IsLicence(context.Session) && VisibilityHelper.IsVisibleOnProductsList(context);
        }

        public static bool IsVisibleSendStockStatus(Context context)
        {
            return VisibilityHelper.IsLicence(context.Session) && VisibilityHelper.IsVisibleOnProductsList(context);
        }

        [Action("e-Sklep/Wyślij towary",
            Target = ActionTarget.Object,
            Mode = ActionMode.Progress | ActionMode.SingleSession,
            Priority = 21)]
        public object SendProducts(Session session)
        {
            VisibilityHelper.CheckLicence(session);

            _externalSystems = new ExternalSystems(session);
            switch (_externalSystems.SystemZewns.Count)
            {
                case 0:
                    return null;
                case 1:
                    _externalSystems.SystemZewns.First().IsSelected = true;
                    // The parameterless call falls back to the list just stored in
                    // _externalSystems.
                    return SendProducts();
            }

            return new QueryContextInformation(_externalSystems)
            {
                AcceptHandler = () => SendProducts()
            };
        }

        /// <summary>
        /// Both the direct path and the dialog's accept handler end here; a non-null argument
        /// replaces the stored list.
        /// </summary>
        public object SendProducts(ExternalSystems externalSystems = null)
        {
            if (externalSystems != null)
                _externalSystems = externalSystems;

            List<SystemZewn> selectedSystemZewn = _externalSystems.SystemZewns.Where(s => s.IsSelected).ToList();

            // Keyed by system symbol, so Add throws ArgumentException if two selected systems
            // share one.
            Dictionary<string, ResultCounter> updated = new Dictionary<string, ResultCounter>();
            // Systems run one after another. An exception from any of them stops the loop before
            // the log is written.
            selectedSystemZewn.ForEach(systemZewn => updated.Add(systemZewn.System.Symbol, systemZewn.SendProducts()));

            _log = new Log("telverio-eSklep", true);
            foreach (string key in updated.Keys)
            {
                ResultCounter result = updated[key];

                _log.WriteLine(key + ": ");

                // Completed is written every time, even when it is 0; errors only when Interrupted
                // is positive. For example, Completed 5 with Interrupted 0 gives only the
                // "Zaktualizowano 5 towarów." line.
                _log.WriteLine(Soneta.Tools.CoreTools.TranslateFormat("Zaktualizowano {0} towarów.", result.Completed));

                if (result.Interrupted > 0)
                    _log.WriteLine(Soneta.Tools.CoreTools.TranslateFormat("Błędy {0}.", result.Interrupted));

                // Appends each message the counter collected for this system.
                foreach (string log in result.Logs)
                    _log.WriteLine(log);
            }

            return null;
        }

        [Action("e-Sklep/Wyślij stan magazynu",
            Target = ActionTarget.Object,
            Mode = ActionMode.Progress | ActionMode.SingleSession,
            Priority = 22)]
        public object SendStockStatus(Session session)
        {
            VisibilityHelper.CheckLicence(session);

            _externalSystems = new ExternalSystems(session);
            switch (_externalSystems.SystemZewns.Count)
            {
                case 0:
                    return null;
                case 1:
                    _externalSystems.SystemZewns.First().IsSelected = true;
                    return SendStockStatus();
            }

            return new QueryContextInformation(_externalSystems)
            {
                AcceptHandler = () => SendStockStatus()
            };
        }

        /// <summary>
        /// Mirrors SendProducts but calls SendStockStatus on each selected system; a non-null
        /// argument replaces the stored list.
        /// </summary>
        public object SendStockStatus(ExternalSystems externalSystems = null)
        {
            if (externalSystems != null)
                _externalSystems = externalSystems;

            List<SystemZewn> selectedSystemZewn = _externalSystems.SystemZewns.Where(s => s.IsSelected).ToList();

            Dictionary<string, ResultCounter> updated = new Dictionary<string, ResultCounter>();
            // Dictionary.Add throws ArgumentException on a repeated symbol, and an exception from
            // any system skips the log below.
            selectedSystemZewn.ForEach(systemZewn => updated.Add(systemZewn.System.Symbol, systemZewn.SendStockStatus()));

            _log = new Log("telverio-eSklep", true);
            foreach (var key in updated.Keys)
            {
                var result = updated[key];

                _log.WriteLine(key + ": ");

                // Completed is written every time; the error line follows only when Interrupted is
                // above zero.
                _log.WriteLine(Soneta.Tools.CoreTools.TranslateFormat("Zaktualizowano stan magazynowy {0} towarów.", result.Completed));

                if (result.Interrupted > 0)
                    _log.WriteLine(Soneta.Tools.CoreTools.TranslateFormat("Błędy {0}.", result.Interrupted));

                foreach (var log in result.Logs)
                    _log.WriteLine(log);
            }

            return null;
        }
    }
}
