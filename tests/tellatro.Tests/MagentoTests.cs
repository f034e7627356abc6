/*
 * Tests drive the e-shop client for a shop set to RodzajESklepu.Magento against MagentoServer, an
 * in-process server with its own URL and login. The server is seeded with two carts, one holding
 * payment methods and one holding shipping methods. Each test adds products, categories,
 * attributes or orders to the server's collections, and links, tasks or rows to the session. It
 * then runs one client call and checks both the server's collections and the session. Client
 * builds a new client from the shop's current Config on every use, so Config changes between calls
 * take effect. Dispose stops the server.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using Servers;
using Soneta.Business;
using Soneta.Core;
using Soneta.Core.Enums;
using Soneta.Handel;
using Soneta.Kasa;
using tellatro.e_Sklepy.Workers;
using Soneta.Towary;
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
            // In this seed, payment methods sit in cart 1 and shipping methods in cart 49, and the
            // tests expect them in this order.
            server = new MagentoServer("admin", "tajne", 0, XElement.Parse(@"<Magento>
                <cart><id>1</id><payment><code>checkmo</code><title>Czek</title></payment><payment><code>banktransfer</code><title>Przelew</title></payment></cart>
                <cart><id>49</id><shipping><carrierCode>flatrate</carrierCode><methodCode>flatrate</methodCode><methodTitle>Kurier</methodTitle></shipping></cart>
                </Magento>"));
            // The shop's Config points at server.Url with the same login and password the server
            // was created with. CheckConnection changes these to show what a mismatch does.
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
            // Product i gets sku SKUi, name "Towar i" and price 10·i. For example, product 2 is
            // SKU2 priced 20, which AddProductToTellatro expects as CenaPodstawowa.
            for (int i = 1; i <= count; i++)
                server.Products.Add(new XElement("product", new XElement("id", i), new XElement("sku", "SKU" + i), new XElement("name", "Towar " + i), new XElement("price", 10 * i)));
        }

        /// <summary>
        /// Every Towar has CenaPodstawowa 12.5, which SendProducts checks as the new product's
        /// price. Giving a sku links the Towar to the shop, and without one it has no shop link.
        /// </summary>
        private Towar AddTowar(string kod, string sku = null, decimal stan = 0)
        {
            var towar = session.AddRow(new Towar { Kod = kod, Nazwa = "Towar " + kod, CenaPodstawowa = 12.5m, Stan = stan });
            if (sku != null) Link(towar, "Towary", sku);
            return towar;
        }

        /// <summary>
        /// A RelacjaZewn pairs a local row's Guid and table name with the shop-side id given as
        /// external.
        /// </summary>
        private void Link(GuidedRow row, string table, string external) =>
            session.AddRow(new RelacjaZewn { SystemZewn = shop, Zapis = row.Guid, ZapisTabela = table, ZapisZewn = external });

        private ZadanieZewnSynch AddTask(Guid zapis, string table, string akcja) =>
            session.AddRow(new ZadanieZewnSynch { SystemZewn = shop, Zapis = zapis, ZapisTabela = table, Akcja = akcja });

        /// <summary>
        /// Lists each sync task still in the session as table:action. The client deletes the tasks
        /// it completes, so an empty array means all were handled.
        /// </summary>
        private string[] Tasks() => CoreModule.GetInstance(session).ZadaniaZewnSynch.OfType<ZadanieZewnSynch>().Select(t => t.ZapisTabela + ":" + t.Akcja).ToArray();

        private XElement ServerProduct(string sku) => server.Products.SingleOrDefault(p => (string)p.Element("sku") == sku);

        [Fact]
        public void CheckConnection_TakesATokenAndFailsForAWrongPasswordOrAddress()
        {
            // The right password takes exactly one token. A wrong password, or an address that
            // cannot be reached, makes CheckConnection return false instead of throwing.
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
            // Each method comes back as its code and its title, in the order the carts list them.
            Assert.Equal(new[] { "checkmo:Czek", "banktransfer:Przelew" }, Client.GetPaymentMethods().Select(p => p.Code + ":" + p.Name));
            Assert.Equal(new[] { "flatrate:Kurier" }, Client.GetShippingMethods().Select(p => p.Code + ":" + p.Name));
        }

        /// <summary>The action's accept handler, which its licence check guards.</summary>
        private static void Accept(object worker, string method) =>
            worker.GetType().GetMethod(method, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(worker, null);

        [Fact]
        public void ConnectDialogs_ListTheCartsMethodsAndStoreTheChosenIdOnTheConfigurationElement()
        {
            var zaplata = session.AddRow(new SposobZaplaty { Nazwa = "Przelew" });
            var dostawa = session.AddRow(new Soneta.Business.Db.DictionaryItem { Category = "Handel.Dostawa", Value = "Kurier" });
            var elemZaplata = session.AddRow(new ElemSysZewn { SystemZewn = shop, Element = zaplata });
            var elemDostawa = session.AddRow(new ElemSysZewn { SystemZewn = shop, Element = dostawa });
            var context = new Context(session);
            context.Set(shop);
            context.Set(zaplata);
            context.Set(dostawa);
            // Both workers report Connect as enabled only once the local item has an ElemSysZewn
            // for the shop.
            Assert.True(ConnectPaymentMethodWorker.IsEnabledConnect(shop, zaplata) && ConnectShippingMethodWorker.IsEnabledConnect(shop, dostawa));
            // The context is given the shop and both local items first, and the filled dialogs
            // later, before the workers are built from it.
            var payments = new ConnectPayments(context);
            var shipping = new ConnectShippingMethods(context);
            // The dialogs list the cart methods as "code - title".
            Assert.Equal(new[] { "checkmo - Czek", "banktransfer - Przelew" }, (string[])payments.GetListPaymentMethod());
            Assert.Equal(new[] { "flatrate - Kurier" }, ((System.Collections.IEnumerable)shipping.GetListShippingMethod()).Cast<string>());
            payments.PaymentMethod = "banktransfer - Przelew";
            shipping.ShippingMethod = "flatrate - Kurier";
            context.Set(payments);
            context.Set(shipping);
            // Invoking each worker's non-public accept method stores only the chosen code, not the
            // title, as ElementZewn of the matching ElemSysZewn.
            Accept(new ConnectPaymentMethodWorker(context), "ConnectPaymentMethod");
            Accept(new ConnectShippingMethodWorker(context), "ConnectShippingMethod");
            Assert.Equal(("banktransfer", "flatrate"), (elemZaplata.ElementZewn, elemDostawa.ElementZewn));
        }

        [Fact]
        public void ConnectProducts_PagesTheShopProductsAndAddsRepointsOrRemovesLinksOnCommit()
        {
            AddProducts(3);
            // A value of 2 makes each page two products long, so three shop products give pages
            // [SKU1, SKU2] and [SKU3], after which DownloadNext is disabled.
            shop.Config.IloscMapowanychTowarow = 2;
            var kubek = AddTowar("KUBEK", "SKU1");
            var talerz = AddTowar("TALERZ", "SKU2");
            var dialog = new ConnectProducts(new ShopFactory().Create(shop));
            // Existing links appear as InternalProduct when a page loads.
            Assert.Equal(new[] { "SKU1:KUBEK", "SKU2:TALERZ" }, dialog.CurrentList.Select(m => m.ExternalId + ":" + m.InternalProduct?.Kod));
            dialog.CurrentList[0].InternalProduct = talerz;
            dialog.CurrentList[1].InternalProduct = null;
            // Edits to the first page survive the move to the next page. After OnCommitting and
            // OnCommitted the links are SKU1 to TALERZ and SKU3 to KUBEK, and SKU2's link is
            // removed.
            dialog.DownloadNext();
            Assert.Equal(new[] { "SKU3" }, dialog.CurrentList.Select(m => m.ExternalId));
            Assert.True(dialog.IsDownloadNextDisabled());
            dialog.CurrentList[0].InternalProduct = kubek;
            dialog.OnCommitting(null);
            dialog.OnCommitted(null);
            Assert.Equal(new[] { "SKU1:TALERZ", "SKU3:KUBEK" }, CoreModule.GetInstance(session).RelacjeZewn.WgSystemZewn[shop]
                .Select(r => r.ZapisZewn + ":" + TowaryModule.GetInstance(session).Towary[r.Zapis].Kod).OrderBy(x => x));
        }

        [Fact]
        public void EndpointNamespace_IsRewrittenToTheConfiguredServerAndView()
        {
            // With a shop view name set and the trailing slash trimmed from the URL, the client
            // still reaches the same payment methods.
            shop.Config.NazwaWidokuSklepu = "pl";
            shop.Config.Serwer = server.Url.TrimEnd('/');
            Assert.Equal(new[] { "checkmo", "banktransfer" }, Client.GetPaymentMethods().Select(p => p.Code));
        }

        [Fact]
        public void GetProductsForMapping_PagesByTotalCount()
        {
            AddProducts(5);
            // Pages are numbered from 1 with size 2. Page 1 gives SKU1 and SKU2, page 3 gives only
            // SKU5, and total reports all 5 products.
            var first = Client.GetProductsForMapping(1, 2, out int total);
            var last = Client.GetProductsForMapping(3, 2, out total);
            Assert.Equal(5, total);
            Assert.Equal(new[] { "SKU1:Towar 1", "SKU2:Towar 2" }, first.Select(p => p.ExternalId + ":" + p.ExternalName));
            Assert.Equal(new[] { "SKU5" }, last.Select(p => p.ExternalId));
        }
    
        [Fact]
        public void AddProductToTellatro_CreatesTheLinkedProductFromTheShopProduct()
        {
            AddProducts(2);
            // The sku becomes Kod, name becomes Nazwa and price becomes CenaPodstawowa (SKU2 is
            // priced 20). The new Towar's Guid is linked to the sku.
            var guid = Client.AddProductToTellatro("SKU2");
            var towar = TowaryModule.GetInstance(session).Towary[guid];
            Assert.Equal(("SKU2", "Towar 2", 20m), (towar.Kod, towar.Nazwa, towar.CenaPodstawowa));
            Assert.Equal("SKU2", CoreModule.GetInstance(session).RelacjeZewn.WgSystemZewn[shop, guid].Single().ZapisZewn);
        }

        [Fact]
        public void SendStockStatus_SetsTheStockAndAnswersAMissingSkuAsTheFaultTheCodeReads()
        {
            AddProducts(1);
            // T1 is linked to SKU1 with stock 7. BRAK has stock 3 but no link to any shop product.
            AddTask(AddTowar("T1", "SKU1", 7).Guid, "Towary", "UpdateStockInfo");
            AddTask(AddTowar("BRAK", stan: 3).Guid, "Towary", "UpdateStockInfo");
            // T1's stock item becomes qty 7 with isInStock true, and its task is removed. BRAK's
            // task is interrupted and stays in the list.
            var result = Client.SendStockStatus();
            Assert.Equal((1, 1), (result.Completed, result.Interrupted));
            var stock = ServerProduct("SKU1").Element("extensionAttributes").Element("stockItem");
            Assert.Equal(("7", "true"), ((string)stock.Element("qty"), (string)stock.Element("isInStock")));
            Assert.Equal(new[] { "Towary:UpdateStockInfo" }, Tasks());
        }

        [Fact]
        public void SendProducts_CarriesCategoriesAttributesAndProductsAndClearsTheirTasks()
        {
            AddProducts(2);
            // The shop's product group Kubki, the server's stale category Stara under the root,
            // and an UpdateProductGroups task set up the category sync.
            var grupa = session.AddRow(new Soneta.Business.Db.DictionaryItem { Category = "F.Grupa", Value = "Kubki" });
            var element = session.AddRow(new ElemSysZewn { SystemZewn = shop, Element = grupa, Rodzaj = RodzajElementuESklepu.GrupaTowarow });
            server.Categories.Add(new XElement("category", new XElement("id", 50), new XElement("parentId", 1), new XElement("name", "Stara")));
            AddTask(shop.Guid, "SystemyZewn", "UpdateProductGroups");
            var cecha = session.AddRow(new FeatureDefinition { TableName = "Towary", Name = "Kolor" });
            AddTask(cecha.Guid, "FeatureDefs", "Add");
            var zmieniony = AddTowar("SKU1", "SKU1");
            zmieniony.Nazwa = "Kubek duży";
            // The product tasks cover a changed name for SKU1, removal of SKU2, a new unlinked
            // NOWY, and images for SKU1.
            AddTask(zmieniony.Guid, "Towary", "Update");
            AddTask(AddTowar("SKU2", "SKU2").Guid, "Towary", "Delete");
            var nowy = AddTowar("NOWY");
            AddTask(nowy.Guid, "Towary", "Add");
            // Only the attachment with WidocznyWSieci set is sent as an image, and ukryty.jpg is
            // left out.
            session.AddRow(new Soneta.Business.Db.Attachment(zmieniony, Soneta.Business.Db.AttachmentType.File) { Name = "kubek.jpg", Data = new byte[] { 1, 2, 3 }, WidocznyWSieci = true });
            session.AddRow(new Soneta.Business.Db.Attachment(zmieniony, Soneta.Business.Db.AttachmentType.File) { Name = "ukryty.jpg", Data = new byte[] { 4 } });
            AddTask(zmieniony.Guid, "Towary", "UpdateImages");

            var result = Client.SendProducts();

            // Six tasks are queued, yet Completed is 4 and Interrupted is 0, and afterwards no
            // tasks remain.
            Assert.Equal((4, 0), (result.Completed, result.Interrupted));
            // Stara is gone and Kubki now sits under parent 1, with its server id stored as the
            // group's ElementZewn.
            Assert.Equal(new[] { "Root Catalog:0", "Kubki:1" }, server.Categories.Select(c => (string)c.Element("name") + ":" + (string)c.Element("parentId")));
            Assert.Equal((string)server.Categories[1].Element("id"), element.ElementZewn);
            var kolor = server.Attributes.Single();
            // The feature Kolor becomes attribute code kolor in set 4, inside a group named
            // Attributes.
            Assert.Equal(("kolor", "4"), ((string)kolor.Element("attributeCode"), (string)kolor.Element("attributeSetId")));
            Assert.Equal("Attributes", (string)server.AttributeGroups.Single().Element("attributeGroupName"));
            Assert.Equal("Kubek duży", (string)ServerProduct("SKU1").Element("name"));
            var image = ServerProduct("SKU1").Element("mediaGalleryEntries").Elements("item").Single();
            Assert.Equal(("kubek.jpg", "/k/u/kubek.jpg", "image"), ((string)image.Element("label"), (string)image.Element("file"), (string)image.Element("types").Element("item")));
            Assert.Null(ServerProduct("SKU2"));
            // NOWY is created with name, price 12.5 and set 4, and is linked by its Kod. SKU2 and
            // its link are removed.
            Assert.Equal(("Towar NOWY", "12.5", "4"), ((string)ServerProduct("NOWY").Element("name"), (string)ServerProduct("NOWY").Element("price"), (string)ServerProduct("NOWY").Element("attributeSetId")));
            Assert.Equal("NOWY", CoreModule.GetInstance(session).RelacjeZewn.WgSystemZewn[shop, nowy.Guid].Single().ZapisZewn);
            Assert.DoesNotContain("SKU2", CoreModule.GetInstance(session).RelacjeZewn.WgSystemZewn[shop].Select(r => r.ZapisZewn));
            Assert.Empty(Tasks());
        }

        [Fact]
        public void SendProducts_KeepsAndLinksAShopCategoryFoundByItsPath()
        {
            var grupa = session.AddRow(new Soneta.Business.Db.DictionaryItem { Category = "F.Grupa", Value = "Kubki" });
            var element = session.AddRow(new ElemSysZewn { SystemZewn = shop, Element = grupa, Rodzaj = RodzajElementuESklepu.GrupaTowarow });
            // A category named Kubki already exists under the root, so it keeps id 50 and is
            // linked instead of a new one being added.
            server.Categories.Add(new XElement("category", new XElement("id", 50), new XElement("parentId", 1), new XElement("name", "Kubki")));
            AddTask(shop.Guid, "SystemyZewn", "UpdateProductGroups");
            Client.SendProducts();
            Assert.Equal(new[] { "1:Root Catalog", "50:Kubki" }, server.Categories.Select(c => (string)c.Element("id") + ":" + (string)c.Element("name")));
            Assert.Equal("50", element.ElementZewn);
            Assert.Empty(Tasks());
        }

        [Fact]
        public void SendProducts_TakesAnExistingAttributeAnsweredAsAlreadyExists()
        {
            // kolor already exists on the server with id 9, so adding Kolor reuses id 9 and puts
            // it in set 4 without creating a second attribute. The task is still cleared.
            server.Attributes.Add(new XElement("attribute", new XElement("attributeId", 9), new XElement("attributeCode", "kolor")));
            AddTask(session.AddRow(new FeatureDefinition { TableName = "Towary", Name = "Kolor" }).Guid, "FeatureDefs", "Add");
            Client.SendProducts();
            Assert.Equal(("9", "4"), ((string)server.Attributes.Single().Element("attributeId"), (string)server.Attributes.Single().Element("attributeSetId")));
            Assert.Empty(Tasks());
        }

        [Fact]
        public void SendProducts_DeletesAttributesAndClearsTheTaskOfOneNoLongerInTheShop()
        {
            server.Attributes.Add(new XElement("attribute", new XElement("attributeId", 9), new XElement("attributeCode", "kolor")));
            // Both features are linked and queued for Delete, but only kolor exists on the server.
            // Both tasks are cleared, so an attribute absent from the shop does not keep its task.
            foreach (var kod in new[] { "kolor", "rozmiar" })
            {
                var cecha = session.AddRow(new FeatureDefinition { TableName = "Towary", Name = kod });
                Link(cecha, "FeatureDefs", kod);
                AddTask(cecha.Guid, "FeatureDefs", "Delete");
            }
            Client.SendProducts();
            Assert.Empty(server.Attributes);
            Assert.Empty(Tasks());
        }

        [Fact]
        public void ReceiveOrders_CreatesTheOrdersOfTheConfiguredStatusesLinkedToTheShop()
        {
            // The Towar's Kod equals the order line's sku, and it has no shop link.
            var kubek = AddTowar("SKU1");
            server.Orders.Add(XElement.Parse("<order><entityId>100</entityId><incrementId>000000100</incrementId><status>pending</status><items><item><sku>SKU1</sku><qtyOrdered>2</qtyOrdered></item></items>"
                + "<extensionAttributes><shippingAssignments><item><shipping><method>flatrate_flatrate</method></shipping></item></shippingAssignments></extensionAttributes></order>"));
            server.Orders.Add(XElement.Parse("<order><entityId>101</entityId><incrementId>000000101</incrementId><status>complete</status></order>"));
            // Only the pending status is marked for download, so order 101, which is complete, is
            // skipped.
            session.AddRow(new SysZewnStatus { SystemZewn = shop, StatusZewn = "pending", StatusPrzed = "pending", Pobieranie = true });
            Client.ReceiveOrders();
            var order = HandelModule.GetInstance(session).DokHandlowe.OfType<DokumentHandlowy>().Single();
            // Order 100 becomes a ZamowienieOdbiorcy numbered by incrementId, linked by entityId,
            // carrying the shipping method and one line of 2 × SKU1.
            Assert.Equal(("000000100", KategoriaHandlowa.ZamowienieOdbiorcy, "pending", "flatrate_flatrate"), (order.Numer, order.Kategoria, order.StatusZewn, order.DostawaZewn));
            Assert.Equal("100", CoreModule.GetInstance(session).RelacjeZewn.WgSystemZewn[shop, order.Guid].Single().ZapisZewn);
            Assert.Equal(new[] { (kubek, 2m) }, order.Pozycje.Select(p => (p.Towar, p.Ilosc)));
        }

        [Fact]
        public void UpdateOrders_SendsShipmentsAndCommentsOfTheLinkedOrders()
        {
            server.Orders.Add(XElement.Parse("<order><entityId>100</entityId><incrementId>000000100</incrementId><status>pending</status></order>"));
            // The document is linked to order 100 and has two tasks, one for status and one for
            // shipment info.
            var dok = session.AddRow(new DokumentHandlowy { Numer = "ZO/1", Kategoria = KategoriaHandlowa.ZamowienieOdbiorcy, StatusZewn = "processing", ListPrzewozowy = "PL123", DostawaZewn = "flatrate_flatrate" });
            Link(dok, "DokHandlowe", "100");
            AddTask(dok.Guid, "DokHandlowe", "UpdateStatus");
            AddTask(dok.Guid, "DokHandlowe", "UpdateShipmentInfo");
            // UpdateOrders returns 1 for the one document even though it has two tasks.
            Assert.Equal(1, Client.UpdateOrders());
            var order = server.Orders.Single();
            // The order takes the document's StatusZewn and a status-history comment. The shipment
            // carries ListPrzewozowy as the track number and DostawaZewn as its title.
            Assert.Equal("processing", (string)order.Element("status"));
            Assert.Equal("ZO/1: Bufor", (string)order.Element("statusHistories").Element("item").Element("comment"));
            Assert.Equal("100", (string)server.Shipments.Single().Element("orderId"));
            Assert.Equal(("PL123", "flatrate_flatrate"), ((string)server.Shipments.Single().Descendants("trackNumber").Single(), (string)server.Shipments.Single().Descendants("title").Single()));
            Assert.Empty(Tasks());
        }
    }
}
