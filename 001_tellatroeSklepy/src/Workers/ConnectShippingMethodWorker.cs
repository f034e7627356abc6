/*
 * Links a delivery method dictionary item to a shipping method of a shop. Connect shows a
 * ConnectShippingMethods dialog. On accept, ConnectShippingMethod reads the parameters and the
 * shop from the context. It then stores the first word of the chosen method text as ElementZewn of
 * the shop entry whose Element is that delivery method. The two static checks gate the action by
 * shop kind, existing entry, licence, UI location and dictionary category.
 */
using System;
using System.Linq;
using Soneta.Business;
using Soneta.Business.Db;
using Soneta.Core;
using Soneta.Tools;
using Soneta.Types;

namespace tellatro.e_Sklepy.Workers
{
    public class ConnectShippingMethodWorker : ContextBase
    {
        public ConnectShippingMethodWorker(Context context) : base(context)
        {
        }

        [Action("Powiąż...", Target = ActionTarget.Row, Mode = ActionMode.SingleSession, Priority = 2)]
        public object Connect(Session session)
        {
            VisibilityHelper.CheckLicence(session);

            return QueryContextInformation.Create<ConnectShippingMethods>(x => ConnectShippingMethod());
        }

        private object ConnectShippingMethod()
        {
            Context.Get(out ConnectShippingMethods parameters);
            Context.Get(out SystemZewnESklep systemZewnESklep);
            // The edit is made inside an editable transaction and committed at the end of the
            // block.
            using (ITransaction transaction = Context.Session.Logout(true))
            {
                // First throws when no entry matches; IsEnabledConnect requires such an entry
                // before the action is offered.
                ElemSysZewn elemSysZewn = systemZewnESklep.ElementySysZewn.First(e => e.Element == parameters.SposobDostawy);
                // Keeps only the text before the first space or tab, so "12 Courier" stores "12".
                // Null or blank input stores an empty string.
                elemSysZewn.ElementZewn =
                    string.IsNullOrWhiteSpace(parameters.ShippingMethod)
                        ? string.Empty
                        : parameters.ShippingMethod.Split(new[] {' ', '\t'}, StringSplitOptions.RemoveEmptyEntries)[0];
                
                transaction.Commit();
            }

            return null;
        }

        public static bool IsEnabledConnect(SystemZewnESklep systemZewnESklep, DictionaryItem sposobDostawy)
        {
            // Requires one of four shop kinds, an existing entry for this delivery method, and a
            // category equal to "Handel.Dostawa".
            return systemZewnESklep.Config.Rodzaj.AnyOf(Soneta.Core.Enums.RodzajESklepu.PrestaShop, Soneta.Core.Enums.RodzajESklepu.WooCommerce,
                    Soneta.Core.Enums.RodzajESklepu.GetIt, Soneta.Core.Enums.RodzajESklepu.Magento) && 
                   systemZewnESklep.ElementySysZewn.Any(e => e.Element == sposobDostawy) && sposobDostawy.Category != null &&
                   sposobDostawy.Category.Equals("Handel.Dostawa");
        }

        public static bool IsVisibleConnect(Context context, UILocation location, DictionaryItem sposobDostawy)
        {
            // Shown only on the shop delivery page or the online shops settings folder; the null
            // checks keep Equals from failing when there is no page or folder path.
            return VisibilityHelper.IsLicence(context.Session) && 
                   (string.Equals(location.PageXmlName, "ESklepDostawa") || 
                    (location.FolderNormalizedPath != null && location.FolderNormalizedPath.Equals("Ustawienia/SystemyZewnetrzne/SklepyInternetowe"))) && 
                   sposobDostawy.Category != null && sposobDostawy.Category.Equals("Handel.Dostawa");
        }
    }
}
