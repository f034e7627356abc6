/*
 * Two menu actions on the sales orders list: one fetches orders from e-shops and one updates order
 * statuses. Each action loads the external systems for the session. With none it returns null,
 * with one it selects that system and runs at once, and with several it shows them for selection
 * and runs on accept. Both paths end in OrdersAction, which works through the selected systems.
 * For status updates it also writes a count per shop to a log.
 */
using Soneta.Business;
using Soneta.Tools;
using Soneta.Types;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;

namespace tellatro.e_Sklepy.Workers
{
    public class OrderRequestWorker : ContextBase
    {
        /// <summary>
        /// Set by each action entry and read by OrdersAction when it gets no argument, so the
        /// accept handler works on the list the user edited in the dialog.
        /// </summary>
        private ExternalSystems _externalSystems;
        private Log _log;
        /// <summary>
        /// Chooses which operation OrdersAction performs.
        /// </summary>
        public enum Orders { Update, Receive }

        public OrderRequestWorker(Context context) : base(context)
        {
        }

        public static bool IsVisible(Context context)
        {
            // Shown only on the sales orders list, not on a page of a single order nor where there
            // is no folder path.
            return context.Get(out UILocation location) && location.FolderNormalizedPath != null && location.FolderNormalizedPath.StartsWith("Handel/Sprzedaz/ZamowieniaOdOdbiorcow") && string.IsNullOrWhiteSpace(location.PageXmlName);
        }

        public static bool IsVisibleReceiveOrders(Context context)
        {
            return VisibilityHelper.IsLicence(context.Session) && IsVisible(context);
        }

        public static bool IsVisibleUpdateOrders(Context context)
        {
            return VisibilityHelper.IsLicence(context.Session) && IsVisible(context);
        }

        /// <summary>
        /// A non-null argument replaces the stored systems; with null, the list stored by the last
        /// action entry is used.
        /// </summary>
        public object OrdersAction(Orders action, ExternalSystems externalSystems = null)
        {
            if (externalSystems != null)
                _externalSystems = externalSystems;

            List<SystemZewn> selectedSystemZewn = _externalSystems.SystemZewns.Where(s => s.IsSelected).ToList();

            // Keyed by system symbol; Dictionary.Add throws ArgumentException if two selected
            // systems share a symbol.
            Dictionary<string, int> updated = new Dictionary<string, int>();
            selectedSystemZewn.ForEach(systemZewn =>
            {
                if (action == Orders.Receive)
                {
                    Trace.Write(CoreTools.Translate("Pobieranie zamówień..."), "Progress");
                    Thread.Sleep(50);
                    systemZewn.ReceiveOrders();
                }
                else
                {
                    Trace.Write(CoreTools.Translate("Aktualizacja statusu zamówień..."), "Progress");
                    Thread.Sleep(50);
                    // Keeps the count each system returns for the log; the receive path counts
                    // nothing.
                    updated.Add(systemZewn.System.Symbol, systemZewn.UpdateOrders());
                }
            });

            // Only the update path writes a log, two lines per system. For example, "SHOP1: " and
            // then the formatted message with 3 for a count of 3.
            if (action == Orders.Update)
            {
                _log = new Log("telverio-eSklep", true);
                foreach (string key in updated.Keys)
                {
                    _log.WriteLine(key + ": ");
                    _log.WriteLine(CoreTools.TranslateFormat("Zaktualizowano {0} zamówień.", updated[key]));
                }
            }

            return null;
        }

        [Action("e-Sklep/Pobierz zamówienia",
            Target = ActionTarget.Object,
            Mode = ActionMode.Progress | ActionMode.SingleSession,
            Priority = 15)]
        public object ReceiveOrders(Session session)
        {
            VisibilityHelper.CheckLicence(session);
            _externalSystems = new ExternalSystems(session);

            switch (_externalSystems.SystemZewns.Count)
            {
                case 0:
                    return null;
                case 1:
                    // Setting IsSelected is what lets OrdersAction's filter include the only
                    // system.
                    _externalSystems.SystemZewns.First().IsSelected = true;
                    // The lambda only makes the call pick the private overload; that overload
                    // ignores its argument.
                    return ReceiveOrders(() => null);
            }

            return new QueryContextInformation(_externalSystems)
            {
                AcceptHandler = () => ReceiveOrders((Func<object>)null)
            };
        }

        [Action("e-Sklep/Aktualizuj zamówienia",
            Target = ActionTarget.Object,
            Mode = ActionMode.SingleSession,
            Priority = 16)]
        public object UpdateOrders(Session session)
        {
            VisibilityHelper.CheckLicence(session);

            _externalSystems = new ExternalSystems(session);
            switch (_externalSystems.SystemZewns.Count)
            {
                case 0:
                    return null;
                case 1:
                    _externalSystems.SystemZewns.First().IsSelected = true;
                    // Same single-system shortcut as receiving; the private overload runs the
                    // update path on the stored list.
                    return UpdateOrders(() => null);
            }

            return new QueryContextInformation(_externalSystems)
            {
                AcceptHandler = () => UpdateOrders((Func<object>)null)
            };
        }

        /// <summary>
        /// Ignores its argument and runs the receive path on the stored systems.
        /// </summary>
        private object ReceiveOrders(Func<object> result)
        {
            return OrdersAction(Orders.Receive, null);
        }

        private object UpdateOrders(Func<object> result)
        {
            return OrdersAction(Orders.Update, null);
        }
    }
}
