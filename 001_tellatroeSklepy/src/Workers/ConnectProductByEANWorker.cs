/*
 * Links one shop product map row to a local product found by the row's EAN. The products' own EAN
 * index is tried first. When that finds nothing, the barcode table is searched and the owner of
 * the first matching code is taken. The result is stored in the map's InternalProduct and stays
 * null when both lookups fail.
 */
using Soneta.Business;
using Soneta.Core;
using Soneta.Handel;
using Soneta.Tools;
using Soneta.Towary;
using static Soneta.Core.CoreModule;
using static Soneta.Towary.TowaryModule;

namespace tellatro.e_Sklepy.Workers
{
    public class ConnectProductByEANWorker
    {
        [Context]
        public SystemZewnESklep SystemZewnESklep { get; set; }

        [Context]
        public ProductMap Map { get; set; }

        [HandelActionAttribute("Powiąż wg kodów EAN", Target = ActionTarget.SelectableRow, Mode = ActionMode.SingleSession, Priority = 3)]
        public void Work(Session session)
        {
            VisibilityHelper.CheckLicence(session);

            TowaryModule towarModule = TowaryModule.GetInstance(SystemZewnESklep);
            Towar towar = towarModule.Towary.WgEAN[Map.EAN].GetNext();

            //Jeżeli nie znaleziono towaru to jest można skorzystać z kodów EAN
            if (null == towar)
            {
                // Obcy = false keeps only codes that are not marked foreign. TypeOf keeps only
                // codes whose Zapis is a Towar.
                RowCondition condition = new FieldCondition.Equal("Obcy", false);
                condition = condition & new FieldCondition.TypeOf("Zapis", typeof(Towar));
                KodKreskowy kodKreskowy = towarModule.Core.KodyKreskowe.WgKodu[Map.EAN][condition].CreateView().GetFirst() as KodKreskowy;
                if (null != kodKreskowy)
                {
                    towar = kodKreskowy.Zapis as Towar;
                }
            }

            Map.InternalProduct = towar;
        }

        /// <summary>
        /// The action is enabled only for rows that are not linked yet.
        /// </summary>
        public static bool IsEnabledWork(ProductMap map)
        {
            return map.InternalProduct == null;
        }

        public static bool IsVisibleWork(SystemZewnESklep systemZewn)
        {
            // Visible only for unblocked shops of kind PrestaShop or WooCommerce.
            return !systemZewn.Blokada && systemZewn.Config.Rodzaj.AnyOf(Soneta.Core.Enums.RodzajESklepu.PrestaShop, Soneta.Core.Enums.RodzajESklepu.WooCommerce);
        }
    }
}
