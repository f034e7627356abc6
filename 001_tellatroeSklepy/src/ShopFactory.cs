/*
 * Chooses the shop implementation from the kind configured on the e-shop record. SupportedSystems
 * lists the same four kinds the switch handles, as a new list on each read. NoveosShop is served
 * by the Shoper implementation. Any other kind yields null, which callers must handle;
 * ConnectPayments catches the resulting failure and returns no methods.
 */
using System.Collections.Generic;
using Soneta.Core;
using Soneta.Core.Enums;
using tellatro.e_Sklepy.PrestaShop;
using tellatro.e_Sklepy.Shoper;
using tellatro.e_Sklepy.Magento;
using tellatro.e_Sklepy.WooCommerce;

namespace tellatro.e_Sklepy
{
    public class ShopFactory : IShopFactory
    {
        public List<RodzajESklepu> SupportedSystems =>
            new List<RodzajESklepu> { RodzajESklepu.Magento, RodzajESklepu.PrestaShop, RodzajESklepu.NoveosShop, RodzajESklepu.WooCommerce };

        public SystemZewn Create(SystemZewnESklep systemZewn)
        {
            switch (systemZewn.Config.Rodzaj)
            {
                case RodzajESklepu.Magento:
                    return new MagentoSystemZewn(systemZewn);
                case RodzajESklepu.PrestaShop:
                    return new PrestaSystemZewn(systemZewn);
                case RodzajESklepu.NoveosShop:
                    return new ShoperSystemZewn(systemZewn);
                case RodzajESklepu.WooCommerce:
                    return new WooCommerceSystemZewn(systemZewn);
                default:
                    return null;
            }
        }
    }
}
