/*
 * Imports one shop product into the local database and links it to the map row. While the import
 * runs, the shop's ZadaniaSynchTow setting is switched off through a separate session. Afterwards
 * it is restored to its earlier value. The shop adapter from the factory returns the new product's
 * Guid. That Guid is looked up in the products table and the product is stored on the map.
 */
using System;
using Soneta.Business;
using Soneta.Core;
using Soneta.Handel;
using Soneta.Towary;
using static Soneta.Core.CoreModule;

namespace tellatro.e_Sklepy.Workers
{
    public class DownloadProductWorker
    {
        private static readonly IShopFactory shopFactory = new ShopFactory();

        [Context]
        public SystemZewnESklep SystemZewnESklep { get; set; }
        [Context]
        public ProductMap Map { get; set; }

        [HandelActionAttribute("Dodaj towary z e-sklepu", Target = ActionTarget.SelectableRow, Mode = ActionMode.SingleSession, Priority = 2)]
        public void Work(Session session)
        {
            VisibilityHelper.CheckLicence(session);

            // Turns the setting off and keeps its previous value for the finally block.
            bool wasEnabled = ChangeProductSynchTaskStatus(session, false);
            try
            {
                SystemZewn systemZewn = shopFactory.Create(SystemZewnESklep);
                Guid guid = systemZewn.AddProductToTellatro(Map.ExternalId.ToString());

                TowaryModule towarModule = TowaryModule.GetInstance(SystemZewnESklep);
                Towar towar = towarModule.Towary[guid];
                Map.InternalProduct = towar;
            }
            finally
            {
                // Restores the saved setting, also when the import throws.
                ChangeProductSynchTaskStatus(session, wasEnabled);
            }
        }

        public static bool IsEnabledWork(ProductMap map)
        {
            return map.InternalProduct == null;
        }

        /// <summary>
        /// Changes the setting in its own session, then returns the value it had before. For
        /// example, a call with false when the value was true returns true.
        /// </summary>
        private bool ChangeProductSynchTaskStatus(Session session, bool enabled)
        {
            bool wasEnabled;
            using (Session separateSession = session.Login.CreateSession(false, true))
            {
                using (ITransaction transaction = separateSession.Logout(true))
                {
                    // The shop is looked up again through the separate session's indexer before it
                    // is edited.
                    SystemZewnESklep eSklep = (SystemZewnESklep)separateSession[SystemZewnESklep];
                    wasEnabled = eSklep.Config.ZadaniaSynchTow;
                    eSklep.Config.ZadaniaSynchTow = enabled;
                    transaction.Commit();
                }
                // Save writes the committed change before the separate session is disposed.
                separateSession.Save();
            }
            return wasEnabled;
        }
    }
}
