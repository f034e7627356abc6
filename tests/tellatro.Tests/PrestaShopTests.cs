using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Xml.Linq;
using Servers;
using Soneta.Business;
using Soneta.Business.Db;
using Soneta.Core;
using Soneta.Core.Enums;
using Soneta.Towary;
using tellatro.e_Sklepy;
using tellatro.e_Sklepy.PrestaShop;
using tellatro.e_Sklepy.PrestaShop.Factories;
using tellatro.e_Sklepy.PrestaShop.Model;
using Xunit;

namespace tellatro.Tests
{
    /// <summary>The PrestaShop jobs, each from the first line behind its licence check, against the
    /// stand-in PrestaShop webservice.</summary>
    public class PrestaShopTests : IDisposable
    {
        private const string Key = "KLUCZ";
        private readonly PrestaShopServer server = new PrestaShopServer(Key);
        private readonly Login login = new Login();
        private readonly Session session;
        private readonly SystemZewnESklep shop;

        public PrestaShopTests()
        {
            TestHost.Start();
            session = login.CreateSession();
            shop = session.AddRow(new SystemZewnESklep { Symbol = "PRESTA" });
            shop.Config.Rodzaj = RodzajESklepu.PrestaShop;
            shop.Config.Serwer = server.Url;
            shop.Config.KluczApi = Key;
            session.Save();
        }

        public void Dispose() => server.Dispose();

        private static XElement Entity(string name, params object[] content) => new XElement(name, content);

        private static XElement Name(string text) => new XElement("name", new XElement("language", new XAttribute("id", 1), text));

        private tellatro.e_Sklepy.SystemZewn Client() => new ShopFactory().Create(shop);

        private string Api => server.Url + "api/";

        [Fact]
        public void CheckConnection_TrueAgainstTheShopFalseForAWrongKeyOrAnUnreachableAddress()
        {
            Assert.True(Client().CheckConnection());
            shop.Config.KluczApi = "ZLY";
            Assert.False(Client().CheckConnection());
            shop.Config.KluczApi = Key;
            shop.Config.Serwer = "http://127.0.0.1:1/";
            Assert.False(Client().CheckConnection());
        }

        [Fact]
        public void Webservice_RefusesAWrongKeyWithCode18_Raises404WithItsStatus_FiltersSortsAndLimitsAsSent()
        {
            var wrong = Assert.Throws<PrestaClientException>(() => new CarrierFactory(Api, "ZLY", "", "").GetAll());
            Assert.Equal(HttpStatusCode.Unauthorized, wrong.ResponseHttpStatusCode);
            Assert.Contains("<![CDATA[18]]>", wrong.Message);
            var missing = Assert.Throws<PrestaClientException>(() => new ProductFactory(Api, Key, "", "").Get(5));
            Assert.Equal(HttpStatusCode.NotFound, missing.ResponseHttpStatusCode);

            foreach (var name in new[] { "PS_LANG_DEFAULT", "PS_SHOP_NAME", "PS_CURRENCY_DEFAULT" })
                server.Add("configurations", Entity("configuration", new XElement("name", name), new XElement("value", name.Length)));
            var configurations = new ConfigurationFactory(Api, Key, "", "");
            Assert.Equal("15", configurations.GetByFilter(new Dictionary<string, string> { { "name", "PS_LANG_DEFAULT" } }).Single().value);
            Assert.Equal(new long?[] { 2, 3 }, configurations.GetByFilter(new Dictionary<string, string> { { "id", "[2|3]" } }).Select(c => c.id));
            Assert.Equal(new long?[] { 3, 2 }, configurations.GetByFilter(null, "[id_DESC]", "0,2").Select(c => c.id));
        }

        [Fact]
        public void GetProductsForMapping_PagesTheShopsProducts()
        {
            for (int i = 1; i <= 5; i++)
                server.Add("products", Entity("product", Name("Towar " + i), new XElement("ean13", "590000000000" + i)));

            var second = Client().GetProductsForMapping(2, 2, out _);

            Assert.Equal(new[] { ("3", "Towar 3", "5900000000003"), ("4", "Towar 4", "5900000000004") }, second.Select(p => (p.ExternalId.ToString(), p.ExternalName, p.EAN)));
            Assert.Single(Client().GetProductsForMapping(3, 2, out _));
            Assert.Empty(Client().GetProductsForMapping(4, 2, out _));
        }

        [Fact]
        public void GetPaymentAndShippingMethods_NoPaymentMethodsAndTheShopsCarriers()
        {
            server.Add("carriers", Entity("carrier", new XElement("name", "Kurier")));
            server.Add("carriers", Entity("carrier", new XElement("name", "Paczkomat")));

            Assert.Throws<NotImplementedException>(() => Client().GetPaymentMethods());
            Assert.Equal(new[] { ("1", "Kurier"), ("2", "Paczkomat") }, Client().GetShippingMethods().Select(m => (m.Code, m.Name)));
        }

        [Fact]
        public void InpostPoint_MissingPointGivesNoPoint()
        {
            server.Points[7] = new XElement("point", new XElement("name", "KRA01M"), new XElement("city", "Kraków"));
            var factory = new InpostSensbitFactory(server.Url, "token", "", "");

            Assert.Equal("KRA01M", factory.GetPointByOrder(7).point.name);
            Assert.Null(factory.GetPointByOrder(8));
        }
    }
}
