using System.Linq;
using Soneta.Business;
using Soneta.Core;
using Soneta.Core.Enums;
using tellatro.e_Sklepy;
using tellatro.e_Sklepy.Magento;
using tellatro.e_Sklepy.PrestaShop;
using tellatro.e_Sklepy.Shoper;
using tellatro.e_Sklepy.WooCommerce;
using Xunit;

namespace tellatro.Tests
{
    /// <summary>The e-shop add-on's clients, made for the shop rows of the stand-in database.</summary>
    public class ESklepyTests
    {
        private readonly Session session = new Login().CreateSession();

        public ESklepyTests() => TestHost.Start();

        private SystemZewnESklep AddShop(string symbol, RodzajESklepu rodzaj, bool blokada = false)
        {
            var shop = session.AddRow(new SystemZewnESklep { Symbol = symbol, Blokada = blokada });
            shop.Config.Rodzaj = rodzaj;
            shop.Config.Serwer = "http://127.0.0.1:1/" + symbol + "/";
            shop.Config.Login = "admin";
            shop.Config.Haslo = "tajne";
            shop.Config.KluczApi = "klucz";
            shop.Config.HasloApi = "sekret";
            return shop;
        }

        [Fact]
        public void ShopFactory_MakesTheClientOfEachSupportedKindAndExternalSystemsListsTheActiveShops()
        {
            AddShop("SHOPER", RodzajESklepu.NoveosShop);
            AddShop("WOO", RodzajESklepu.WooCommerce);
            AddShop("PRESTA", RodzajESklepu.PrestaShop);
            AddShop("MAGENTO", RodzajESklepu.Magento);
            AddShop("GETIT", RodzajESklepu.GetIt);
            AddShop("STARY", RodzajESklepu.WooCommerce, blokada: true);
            session.AddRow(new Soneta.Core.SystemZewn { Symbol = "CENTRALA", Typ = TypSystemuZewn.Integracja });

            var clients = new ExternalSystems(session).SystemZewns;

            Assert.Equal(new[] { ("SHOPER", typeof(ShoperSystemZewn)), ("WOO", typeof(WooCommerceSystemZewn)), ("PRESTA", typeof(PrestaSystemZewn)), ("MAGENTO", typeof(MagentoSystemZewn)) },
                clients.Select(c => (c.System.Symbol, c.GetType())));
            Assert.Equal(new[] { "http://127.0.0.1:1/SHOPER/webapi/rest/", "http://127.0.0.1:1/WOO", "http://127.0.0.1:1/PRESTA/api/", "http://127.0.0.1:1/MAGENTO/" },
                clients.Select(c => c.Credentials.Server));
            Assert.Null(new ShopFactory().Create((SystemZewnESklep)CoreModule.GetInstance(session).SystemyZewn.WgSymbol["GETIT"]));
        }
    }
}
