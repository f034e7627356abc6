/*
 * Menu and toolbar action on an e-shop system record that tests its connection. After a licence
 * check, it builds the shop's SystemZewn through a shared ShopFactory and turns the
 * CheckConnection result into a success or error message box. IsEnabledCheck disables the action
 * for blocked systems. IsVisibleCheck shows it only with a licence, on a page whose XML name
 * contains "Ogolne", and for shop kinds the factory lists as supported.
 */
using Soneta.Business;
using Soneta.Business.UI;
using Soneta.Core;
using Soneta.Tools;
using Soneta.Types;

namespace tellatro.e_Sklepy.Workers
{
    public class CheckConnectionWorker : ContextBase
    {
        /// <summary>
        /// A single factory instance shared by every worker. IsVisibleCheck also reads its
        /// SupportedSystems list.
        /// </summary>
        private static readonly IShopFactory ShopFactory = new ShopFactory();

        [Context]
        public SystemZewnESklep SystemZewnESklep { get; set; }

        public CheckConnectionWorker(Context context) : base(context) { }

        [Action("Sprawdź połączenie",
            Target = ActionTarget.Menu | ActionTarget.ToolbarWithText,
            Mode = ActionMode.SingleSession,
            Priority = 2,
            IconPath = "Check")]
        public object Check(Session session)
        {
            // Throws before any connection attempt when the add-on licence is missing.
            VisibilityHelper.CheckLicence(session);
            SystemZewn synchronisationService = ShopFactory.Create(SystemZewnESklep);
            return synchronisationService.CheckConnection()
                ? new MessageBoxInformation("Sukces", CoreTools.Translate("Połączenie z e-sklepem działa poprawnie."))
                : new MessageBoxInformation("Błąd", CoreTools.Translate("Nie można nawiązać połączenia z e-sklepem."));
        }

        public static bool IsEnabledCheck(SystemZewnESklep systemZewn)
        {
            return !systemZewn.Blokada;
        }

        public static bool IsVisibleCheck(UILocation uiLocation, SystemZewnESklep systemZewn)
        {
            return VisibilityHelper.IsLicence(systemZewn.Session)
                && !ReferenceEquals(null, uiLocation.PageXmlName)
                && uiLocation.PageXmlName.Contains("Ogolne")
                && ShopFactory.SupportedSystems.Contains(systemZewn.Config.Rodzaj);
        }
    }
}
