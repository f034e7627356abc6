/*
 * Action that opens a product-linking dialog for the selected shop. It wraps a SystemZewn, built
 * by the shared static factory, in ConnectProducts parameters. It returns these as a query whose
 * accept handler, ConnectProducts, returns null, so accepting does no further work in this class.
 */
using System;
using Soneta.Business;
using Soneta.Core;

namespace tellatro.e_Sklepy.Workers
{
    public class ConnectProductsWorker : ContextBase
    {
        private static readonly IShopFactory ShopFactory = new ShopFactory();

        [Context]
        public SystemZewnESklep SystemZewnESklep { get; set; }

        public ConnectProductsWorker(Context context) : base(context)
        {
        }

        [Action("Powiąż towary", IconPath = "Tools", Target = ActionTarget.SelectableRow, Mode = ActionMode.SingleSession, Priority = 3)]
        public object Connect(Session session)
        {
            VisibilityHelper.CheckLicence(session);

            ConnectProducts parameters = new ConnectProducts(ShopFactory.Create(SystemZewnESklep));
            return new QueryContextInformation(parameters)
            {
                AcceptHandler = ConnectProducts
            };
        }

        public static bool IsEnabledConnect(SystemZewnESklep systemZewn)
        {
            // Enabled only when the shop is not blocked.
            return !systemZewn.Blokada;
        }

        private object ConnectProducts()
        {
            return null;
        }
    }
}
