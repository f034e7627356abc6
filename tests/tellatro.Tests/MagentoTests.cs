using System;
using System.Linq;
using System.Xml.Linq;
using Servers;
using Soneta.Business;
using Soneta.Core;
using Soneta.Core.Enums;
using tellatro.e_Sklepy;
using tellatro.e_Sklepy.Magento;
using Xunit;

namespace tellatro.Tests
{
    /// <summary>The Magento jobs behind their licence checks, against the stand-in Magento server.</summary>
    public class MagentoTests : IDisposable
    {
        private readonly Session session = new Login().CreateSession();
        private readonly MagentoServer server;
        private readonly SystemZewnESklep shop;

        public MagentoTests()
        {
            TestHost.Start();
            server = new MagentoServer("admin", "tajne", 0, XElement.Parse(@"<Magento>
                <cart><id>1</id><payment><code>checkmo</code><title>Czek</title></payment><payment><code>banktransfer</code><title>Przelew</title></payment></cart>
                <cart><id>49</id><shipping><carrierCode>flatrate</carrierCode><methodCode>flatrate</methodCode><methodTitle>Kurier</methodTitle></shipping></cart>
                </Magento>"));
            shop = session.AddRow(new SystemZewnESklep { Symbol = "MAGENTO" });
            shop.Config.Rodzaj = RodzajESklepu.Magento;
            shop.Config.Serwer = server.Url;
            shop.Config.Login = "admin";
            shop.Config.Haslo = "tajne";
        }

        public void Dispose() => server.Dispose();

        private tellatro.e_Sklepy.SystemZewn Client => new ShopFactory().Create(shop);

        private void AddProducts(int count)
        {
            for (int i = 1; i <= count; i++)
                server.Products.Add(new XElement("product", new XElement("id", i), new XElement("sku", "SKU" + i), new XElement("name", "Towar " + i), new XElement("price", 10 * i)));
        }

        [Fact]
        public void CheckConnection_TakesATokenAndFailsForAWrongPasswordOrAddress()
        {
            Assert.True(Client.CheckConnection());
            Assert.Equal(1, server.TokensIssued);
            shop.Config.Haslo = "zle";
            Assert.False(Client.CheckConnection());
            shop.Config.Haslo = "tajne";
            shop.Config.Serwer = "http://127.0.0.1:1/";
            Assert.False(Client.CheckConnection());
        }

        [Fact]
        public void PaymentAndShippingMethods_AreTheMethodsOfTheCartsTheCodeNames()
        {
            Assert.Equal(new[] { "checkmo:Czek", "banktransfer:Przelew" }, Client.GetPaymentMethods().Select(p => p.Code + ":" + p.Name));
            Assert.Equal(new[] { "flatrate:Kurier" }, Client.GetShippingMethods().Select(p => p.Code + ":" + p.Name));
        }

        [Fact]
        public void EndpointNamespace_IsRewrittenToTheConfiguredServerAndView()
        {
            shop.Config.NazwaWidokuSklepu = "pl";
            shop.Config.Serwer = server.Url.TrimEnd('/');
            Assert.Equal(new[] { "checkmo", "banktransfer" }, Client.GetPaymentMethods().Select(p => p.Code));
        }

        [Fact]
        public void GetProductsForMapping_PagesByTotalCount()
        {
            AddProducts(5);
            var first = Client.GetProductsForMapping(1, 2, out int total);
            var last = Client.GetProductsForMapping(3, 2, out total);
            Assert.Equal(5, total);
            Assert.Equal(new[] { "SKU1:Towar 1", "SKU2:Towar 2" }, first.Select(p => p.ExternalId + ":" + p.ExternalName));
            Assert.Equal(new[] { "SKU5" }, last.Select(p => p.ExternalId));
        }
    }
}
