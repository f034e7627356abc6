/*
 * Links a local payment method (SposobZaplaty) to a payment method code in the external shop.
 * Connect checks the licence and returns a query asking for ConnectPayments parameters. When those
 * are answered, ConnectPaymentMethod writes the chosen code into ElementZewn of the shop element
 * that matches the payment method, inside a committed transaction.
 */
using Soneta.Business;
using Soneta.Core;
using Soneta.Core.Enums;
using Soneta.Kasa;
using Soneta.Tools;
using Soneta.Types;
using System;
using System.Linq;

namespace tellatro.e_Sklepy.Workers
{
    public class ConnectPaymentMethodWorker : ContextBase
    {
        public ConnectPaymentMethodWorker(Context context) : base(context) { }

        [Action("Powiąż...",
            Target = ActionTarget.Menu,
            Mode = ActionMode.SingleSession,
            Priority = 2)]
        public object Connect(Session session)
        {
            VisibilityHelper.CheckLicence(session);
            return Soneta.Business.QueryContextInformation.Create<ConnectPayments>(x => ConnectPaymentMethod());
        }
        private object ConnectPaymentMethod()
        {
            Context.Get(out ConnectPayments parameters);
            Context.Get(out SystemZewnESklep eSklep);

            ElemSysZewn element;
            using (var t = Context.Session.Logout(true))
            {
                
                // First throws when the shop has no element for this payment method.
                // IsEnabledConnect requires such an element to exist.
                element = eSklep.ElementySysZewn.First(e => e.Element == parameters.SposobZaplaty);
                // Only the first space- or tab-separated token is stored. Example: "cod Cash on
                // delivery" stores "cod", and a blank value stores an empty string.
                element.ElementZewn = string.IsNullOrWhiteSpace(parameters.PaymentMethod)
                                        ? string.Empty
                                        : parameters.PaymentMethod
                                                    .Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries)[0];
                t.Commit();
            }
            return null;
        }

        public static bool IsEnabledConnect(SystemZewnESklep systemZewnESklep, SposobZaplaty sposobZaplaty)
        {
            // Enabled only for three of the shop kinds, and only when the payment method is
            // already among the shop's elements.
            return systemZewnESklep.Config.Rodzaj.AnyOf(RodzajESklepu.Magento, RodzajESklepu.NoveosShop, RodzajESklepu.WooCommerce)
                && systemZewnESklep.ElementySysZewn.Any(e => e.Element == sposobZaplaty);
        }

        public static bool IsVisibleConnect(Context context, UILocation location)
        {
            // Visible with a licence, either on the ESklepDostawa page or in the online-shops
            // settings folder.
            return VisibilityHelper.IsLicence(context.Session)
                && (string.Equals(location.PageXmlName, "ESklepDostawa") || string.Equals(location.FolderNormalizedPath, @"Ustawienia/SystemyZewnetrzne/SklepyInternetowe"));
        }
    }
}
