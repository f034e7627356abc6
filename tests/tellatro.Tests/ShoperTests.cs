/*
 * Runs the Shoper client end to end against a local JSON server with fixed client credentials.
 * Each test seeds the server's resources, adds ERP rows, links and queued tasks, runs one client
 * operation, then checks the server's lists and the ERP rows. Add saves the session after every
 * row, so the client always sees what the test has added. The constructor sets the static
 * ShoperApiHelper.WaitTime to 0 so the call throttle adds no delay. It also seeds four statuses
 * whose type and active flags the order-update tests rely on.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json.Linq;
using Servers;
using Soneta.Business;
using Soneta.Business.Db;
using Soneta.Core;
using Soneta.Core.Enums;
using Soneta.Handel;
using Soneta.Kasa;
using Soneta.Towary;
using tellatro.e_Sklepy;
using tellatro.e_Sklepy.Shoper;
using tellatro.e_Sklepy.Workers;
using Xunit;

namespace tellatro.Tests
{
    /// <summary>The Shoper jobs, from the first line behind their licence checks, against the Shoper
    /// stand-in server started here.</summary>
    public class ShoperTests : IDisposable
    {
        /// <summary>
        /// These credentials must match shop.Config.Login and Haslo, or the token request fails.
        /// </summary>
        private readonly ShoperServer server = new ShoperServer("klient", "sekret");
        private readonly Login login = new Login();
        private readonly Session session;
        private readonly SystemZewnESklep shop;

        public ShoperTests()
        {
            TestHost.Start();
            // WaitTime is static and shared with every client. Setting it to 0 keeps the throttle
            // from slowing each test.
            ShoperApiHelper.WaitTime = 0;
            session = login.CreateSession();
            shop = session.AddRow(new SystemZewnESklep { Symbol = "SHOPER" });
            shop.Config.Rodzaj = RodzajESklepu.NoveosShop;
            shop.Config.Serwer = server.Url;
            shop.Config.Login = "klient";
            shop.Config.Haslo = "sekret";
            // The statuses get ids 1 to 4 in this order. Among the type-2 statuses, id 2 is
            // inactive and id 3 is the first active one.
            foreach (var (type, active) in new[] { (1, 1), (2, 0), (2, 1), (3, 1) })
                server.Add("statuses", new JObject { ["type"] = type, ["active"] = active });
            session.Save();
        }

        public void Dispose() => server.Dispose();

        private tellatro.e_Sklepy.SystemZewn Client() => new ShopFactory().Create(shop);

        /// <summary>
        /// Each row is saved as soon as it is added, unlike the PrestaShop tests, so the tests need
        /// no separate save before calling the client.
        /// </summary>
        private T Add<T>(T row) where T : Row
        {
            session.AddRow(row);
            session.Save();
            return row;
        }

        private void Task(Guid zapis, string tabela, string akcja) =>
            Add(new ZadanieZewnSynch { SystemZewn = shop, Zapis = zapis, ZapisTabela = tabela, Akcja = akcja });

        /// <summary>
        /// Links an ERP row to a shop id under the given table. The id is stored as text.
        /// </summary>
        private void Link(GuidedRow row, string tabela, object id) =>
            Add(new RelacjaZewn { SystemZewn = shop, ZapisTabela = tabela, Zapis = row.Guid, ZapisZewn = id.ToString() });

        private string[] Tasks() => session.Tables["ZadaniaZewnSynch"].OfType<ZadanieZewnSynch>().Select(z => z.Akcja).ToArray();

        /// <summary>
        /// Gives the shop id linked to the row, or null when the row has no link. SingleOrDefault
        /// throws if a row has more than one link.
        /// </summary>
        private string Relation(GuidedRow row) => session.Tables["RelacjeZewn"].OfType<RelacjaZewn>().SingleOrDefault(r => r.Zapis == row.Guid)?.ZapisZewn;

        /// <summary>
        /// Adds a shop product: price 12.50, stock 3, a Polish name, and an EAN of "590" followed
        /// by the code's length. It returns the id the server assigns.
        /// </summary>
        private int Product(string code, string name) => server.Add("products", JObject.Parse(
            $"{{code:'{code}',ean:'590{code.Length}',stock:{{price:'12.50',stock:'3'}},translations:{{pl_PL:{{name:'{name}'}}}},attributes:[]}}"));

        [Fact]
        public void CheckConnectionAsksForATokenAndFailsForAWrongSecretOrAddress()
        {
            Assert.True(Client().CheckConnection());
            shop.Config.Haslo = "zle";
            Assert.False(Client().CheckConnection());
            shop.Config.Haslo = "sekret";
            shop.Config.Serwer = "http://127.0.0.1:1";
            Assert.False(Client().CheckConnection());
        }

        [Fact]
        public void ThrottleWaitsBeforeEveryFifthCall()
        {
            // Starting the counter at 0 with a 300 ms wait means one connection check must include
            // at least one wait.
            ShoperApiHelper.WaitTime = 300;
            ShoperApiHelper.CallsCount = 0;
            var watch = Stopwatch.StartNew();
            Assert.True(Client().CheckConnection());
            Assert.True(watch.ElapsedMilliseconds >= 300);
            // Puts the shared wait back to 0 so that the following tests run without delay.
            ShoperApiHelper.WaitTime = 0;
        }

        [Fact]
        public void PaymentAndShippingDialogsListTheShopsMethodsToTheLastPageAndStoreTheChosenId()
        {
            // 55 payment methods are added, and the dialog's list must hold all of them, through
            // to the last.
            for (int i = 1; i <= 55; i++) server.Add("payments", new JObject { ["name"] = "Płatność " + i });
            server.Add("shippings", new JObject { ["name"] = "Kurier" });
            var przelew = Add(new SposobZaplaty { Nazwa = "Przelew" });
            var kurier = Add(new DictionaryItem { Category = "Handel.Dostawa", Value = "Kurier" });
            var elemPlatnosc = Add(new ElemSysZewn { SystemZewn = shop, Element = przelew });
            var elemDostawa = Add(new ElemSysZewn { SystemZewn = shop, Element = kurier });
            var context = new Context(session);
            context.Set(shop);
            context.Set(przelew);
            context.Set(kurier);

            var payments = new ConnectPayments(context);
            var list = (string[])payments.GetListPaymentMethod();
            Assert.Equal(55, list.Length);
            // The last entry is chosen. The stored external id must then be the payment_id of the
            // 55th method on the server.
            payments.PaymentMethod = list[54];
            context.Set(payments);
            Accept(new ConnectPaymentMethodWorker(context), "ConnectPaymentMethod");
            Assert.Equal(server["payments"][54]["payment_id"].ToString(), elemPlatnosc.ElementZewn);

            var shippings = new ConnectShippingMethods(context);
            shippings.ShippingMethod = ((string[])shippings.GetListShippingMethod()).Single();
            context.Set(shippings);
            Accept(new ConnectShippingMethodWorker(context), "ConnectShippingMethod");
            Assert.Equal(server["shippings"][0]["shipping_id"].ToString(), elemDostawa.ElementZewn);
        }

        /// <summary>The dialog's accept handler, as the host calls it once the user accepted.</summary>
        private static void Accept(object worker, string handler) =>
            worker.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(worker, null);

        [Fact]
        public void MappingDialogPagesTheShopsProductsAndAddsRepointsAndRemovesLinks()
        {
            // Kubek, Talerz and Miska receive consecutive shop ids a, b and c. Talerz is linked to
            // b, and Kubek is linked to c, which is Miska's product.
            int a = Product("A", "Kubek"), b = Product("B", "Talerz"), c = Product("C", "Miska");
            var kubek = Add(new Towar { Kod = "KUBEK" });
            var talerz = Add(new Towar { Kod = "TALERZ" });
            var miska = Add(new Towar { Kod = "MISKA" });
            Link(talerz, "Towary", b);
            Link(kubek, "Towary", c);
            // A page size of 2 splits the three products into pages of 2 and 1.
            shop.Config.IloscMapowanychTowarow = 2;

            var dialog = new ConnectProducts(Client());
            Assert.Equal(new[] { "Kubek", "Talerz" }, dialog.CurrentList.Select(m => m.ExternalName));
            Assert.Equal(talerz, dialog.CurrentList[1].InternalProduct);
            dialog.CurrentList[0].InternalProduct = kubek;
            dialog.CurrentList[1].InternalProduct = null;
            // The first page is full, so the next page can still be loaded.
            Assert.False(dialog.IsDownloadNextDisabled());
            dialog.DownloadNext();
            Assert.Equal("Miska", dialog.CurrentList.Single().ExternalName);
            // The page holds 1 product, fewer than 2, which marks the last page and disables
            // loading more.
            Assert.True(dialog.IsDownloadNextDisabled());
            dialog.CurrentList[0].InternalProduct = miska;
            // Edits made on the first page are still committed after paging on. Kubek moves from c
            // to a, Talerz loses its link, and Miska takes c.
            dialog.OnCommitted(new Context(session));

            Assert.Equal(a.ToString(), Relation(kubek));
            Assert.Null(Relation(talerz));
            Assert.Equal(c.ToString(), Relation(miska));
        }

        [Fact]
        public void AddProductCreatesTheProductLinkedToTheShopsAndAMissingOneIsA404()
        {
            int id = Product("KUBEK", "Kubek");

            var guid = Client().AddProductToTellatro(id.ToString());

            var towar = TowaryModule.GetInstance(session).Towary[guid];
            // Price and stock come from the product's stock block: 12.50 and 3.
            Assert.Equal(("KUBEK", "Kubek", 12.50m, 3m), (towar.Kod, towar.Nazwa, towar.CenaPodstawowa, towar.Stan));
            Assert.Equal(id.ToString(), Relation(towar));
            // A shop id that does not exist gives a client exception that carries the 404 status.
            var e = Assert.Throws<ShoperClientException>(() => Client().AddProductToTellatro("999"));
            Assert.Equal(System.Net.HttpStatusCode.NotFound, e.ResponseHttpStatusCode);
        }

        [Fact]
        public void SendStockStatusSetsTheLinkedProductsStock()
        {
            int id = Product("KUBEK", "Kubek");
            var kubek = Add(new Towar { Kod = "KUBEK", Stan = 7 });
            Link(kubek, "Towary", id);
            Task(kubek.Guid, "Towary", "UpdateStockInfo");

            var result = Client().SendStockStatus();

            Assert.Equal(1, result.Completed);
            // The linked product's stock in the shop becomes the ERP stock of 7.
            Assert.Equal(7m, (decimal)server["products"].Single()["stock"]["stock"]);
            Assert.Empty(Tasks());
        }

        [Fact]
        public void SendProductsCarriesTheQueuedTasksToTheShop()
        {
            int stary = Product("STARY", "Stary"), zmieniany = Product("TALERZ", "Talerz");
            // Talerz's product starts with an old image. After the image update, only the new
            // image may remain.
            server.Add("product-images", new JObject { ["product_id"] = zmieniany, ["name"] = "stare.jpg", ["default"] = true });
            int staraKategoria = server.Add("categories", JObject.Parse("{parent_id:'0',translations:{pl_PL:{name:'Stara'}}}"));
            int staryProducent = server.Add("producers", new JObject { ["name"] = "Stary" });
            var usuniety = Add(new Towar { Kod = "STARY" });
            Link(usuniety, "Towary", stary);
            Task(usuniety.Guid, "Towary", "Delete");
            var nowy = Add(new Towar { Kod = "KUBEK", Nazwa = "Kubek", CenaPodstawowa = 9.99m, Stan = 4 });
            Add(new Attachment(nowy, AttachmentType.File) { Name = "kubek.jpg", Data = new byte[] { 1, 2, 3 }, WidocznyWSieci = true });
            Task(nowy.Guid, "Towary", "Add");
            var talerz = Add(new Towar { Kod = "TALERZ", Nazwa = "Talerz głęboki" });
            Add(new Attachment(talerz, AttachmentType.File) { Name = "talerz.jpg", Data = new byte[] { 4 }, WidocznyWSieci = true });
            Link(talerz, "Towary", zmieniany);
            Task(talerz.Guid, "Towary", "Update");
            Task(talerz.Guid, "Towary", "UpdateImages");
            // "Odzież\Buty" gives a two-level path. Buty has to be created under the shop category
            // created for Odzież.
            var odziez = Add(new ElemSysZewn { SystemZewn = shop, Rodzaj = RodzajElementuESklepu.GrupaTowarow, Element = Add(new DictionaryItem { Value = "Odzież" }) });
            var buty = Add(new ElemSysZewn { SystemZewn = shop, Rodzaj = RodzajElementuESklepu.GrupaTowarow, Element = Add(new DictionaryItem { Value = "Odzież\\Buty" }) });
            Task(shop.Guid, "SystemyZewn", "UpdateProductGroups");
            var acme = Add(new ElemSysZewn { SystemZewn = shop, Rodzaj = RodzajElementuESklepu.Producent, Element = Add(new DictionaryItem { Value = "Acme" }) });
            Task(shop.Guid, "SystemyZewn", "UpdateProducerList");
            var kolor = Add(new FeatureDefinition { TableName = "Towary", Name = "Kolor" });
            Task(kolor.Guid, "FeatureDefs", "Add");

            var result = Client().SendProducts();

            // Seven tasks are queued. The job reports 4 completed, and every task is cleared.
            Assert.Equal(4, result.Completed);
            Assert.Empty(Tasks());
            var products = server["products"];
            Assert.DoesNotContain(products, p => (int)p["product_id"] == stary);
            Assert.Null(Relation(usuniety));
            var kubek = products.Single(p => (string)p["code"] == "KUBEK");
            Assert.Equal(Relation(nowy), (string)kubek["product_id"]);
            Assert.Equal((9.99m, 4m, "Kubek"), ((decimal)kubek["stock"]["price"], (decimal)kubek["stock"]["stock"], (string)kubek["translations"]["pl_PL"]["name"]));
            var images = server["product-images"];
            // The new product's main image id in its stock block must equal the gfx_id of the one
            // image uploaded for it.
            Assert.Equal((string)kubek["stock"]["gfx_id"], (string)images.Single(i => (int)i["product_id"] == (int)kubek["product_id"])["gfx_id"]);
            Assert.Equal("Talerz głęboki", (string)products.Single(p => (int)p["product_id"] == zmieniany)["translations"]["pl_PL"]["name"]);
            var obraz = images.Single(i => (int)i["product_id"] == zmieniany);
            // The image content is sent as Base64: the single byte 4 encodes to "BA==".
            Assert.Equal(("talerz.jpg", "BA=="), ((string)obraz["name"], (string)obraz["content"]));
            var categories = server["categories"];
            Assert.DoesNotContain(categories, k => (int)k["category_id"] == staraKategoria);
            Assert.Equal(odziez.ElementZewn, (string)categories.Single(k => (string)k["translations"]["pl_PL"]["name"] == "Odzież")["category_id"]);
            Assert.Equal(odziez.ElementZewn, (string)categories.Single(k => (string)k["category_id"] == buty.ElementZewn)["parent_id"]);
            Assert.Equal(acme.ElementZewn, (string)server["producers"].Single()["producer_id"]);
            // The old producer is removed and Acme is created under a new id, not the reused old
            // one.
            Assert.NotEqual(staryProducent.ToString(), acme.ElementZewn);
            var group = server["attribute-groups"].Single();
            // With no attribute group configured, the attribute is put into a group named
            // "Podstawowy", and the attribute id is linked to the feature definition.
            Assert.Equal("Podstawowy", (string)group["name"]);
            var attribute = server["attributes"].Single();
            Assert.Equal(("Kolor", (int)group["attribute_group_id"]), ((string)attribute["name"], (int)attribute["attribute_group_id"]));
            Assert.Equal((string)attribute["attribute_id"], Relation(kolor));
        }

        [Fact]
        public void SendProductsAddsTheConfiguredAttributeGroupOnce()
        {
            // The configured group name replaces the default. The second run must find that group
            // instead of creating another one.
            shop.Config.DomyslnyZestawCech = "Cechy";
            Task(Add(new FeatureDefinition { TableName = "Towary", Name = "Kolor" }).Guid, "FeatureDefs", "Add");
            Client().SendProducts();
            Task(Add(new FeatureDefinition { TableName = "Towary", Name = "Rozmiar" }).Guid, "FeatureDefs", "Add");
            Client().SendProducts();

            var group = server["attribute-groups"].Single();
            Assert.Equal("Cechy", (string)group["name"]);
            Assert.Equal(new[] { (int)group["attribute_group_id"] }, server["attributes"].Select(a => (int)a["attribute_group_id"]).Distinct());
        }

        [Fact]
        public void SendProductsKeepsTheTaskOfAnUpdateTheShopRefuses()
        {
            int talerz = Product("TALERZ", "Talerz");
            Product("KUBEK", "Kubek");
            // This update would give the TALERZ product the code KUBEK, which the other product
            // already holds. The shop refuses it, so the product keeps its code and the task stays
            // queued.
            var towar = Add(new Towar { Kod = "KUBEK", Nazwa = "Talerz" });
            Link(towar, "Towary", talerz);
            Task(towar.Guid, "Towary", "Update");

            var result = Client().SendProducts();

            Assert.Equal((0, 1), (result.Completed, result.Interrupted));
            Assert.Equal("TALERZ", (string)server["products"].Single(p => (int)p["product_id"] == talerz)["code"]);
            Assert.Equal(new[] { "Update" }, Tasks());
        }

        [Fact]
        public void SendProductsLinksANewProductWhoseImageTheShopRefuses()
        {
            var nowy = Add(new Towar { Kod = "KUBEK", Nazwa = "Kubek" });
            // The shop refuses the attachment as an image. Even so, the product has been created,
            // so its link is kept and the task is still cleared.
            Add(new Attachment(nowy, AttachmentType.File) { Name = "instrukcja.pdf", Data = new byte[] { 1 }, WidocznyWSieci = true });
            Task(nowy.Guid, "Towary", "Add");

            var result = Client().SendProducts();

            Assert.Equal(1, result.Interrupted);
            Assert.Equal((string)server["products"].Single()["product_id"], Relation(nowy));
            Assert.Empty(Tasks());
        }

        [Fact]
        public void ReceiveOrdersCreatesTheOrdersOfTheDownloadedStatuses()
        {
            var kubek = Add(new Towar { Kod = "KUBEK" });
            // Only shop status 1 is downloaded. Order S/2, at status 4, is skipped.
            Add(new SysZewnStatus { SystemZewn = shop, Pobieranie = true, StatusPrzed = "1" });
            int nowe = server.Add("orders", new JObject { ["code"] = "S/1", ["status_id"] = 1, ["shipping_id"] = 5 });
            server.Add("orders", new JObject { ["code"] = "S/2", ["status_id"] = 4 });
            // The row's order_id is sent as text, and rows are matched to ERP products by code.
            server.Add("order-products", new JObject { ["order_id"] = nowe.ToString(), ["code"] = "KUBEK", ["quantity"] = "2", ["name"] = "Kubek" });

            Client().ReceiveOrders();
            Client().ReceiveOrders(); // the order keeps its status, so it comes again

            // After two downloads there is still exactly one document. An order already linked is
            // not created again.
            var dokument = session.Tables["DokHandlowe"].OfType<DokumentHandlowy>().Single();
            Assert.Equal(("S/1", KategoriaHandlowa.ZamowienieOdbiorcy, "1", "5"), (dokument.Numer, dokument.Kategoria, dokument.StatusZewn, dokument.DostawaZewn));
            Assert.Equal(nowe.ToString(), Relation(dokument));
            var pozycja = dokument.Pozycje.Single();
            Assert.Equal((kubek, 2m), (pozycja.Towar, pozycja.Ilosc));
        }

        [Fact]
        public void UpdateOrdersSendsStatusesFallingBackToTheFirstActiveOneAndParcelsOnce()
        {
            int first = server.Add("orders", new JObject { ["code"] = "S/1", ["status_id"] = 1 });
            int second = server.Add("orders", new JObject { ["code"] = "S/2", ["status_id"] = 1 });
            // S/1 carries status 4 and a parcel to send with shipping 5. S/2 carries no status, so
            // the status sent falls back to the first active status of type 2.
            var z1 = Add(new DokumentHandlowy { Numer = "S/1", StatusZewn = "4", ListPrzewozowy = "PL123", DostawaZewn = "5" });
            var z2 = Add(new DokumentHandlowy { Numer = "S/2" });
            Link(z1, "DokHandlowe", first);
            Link(z2, "DokHandlowe", second);
            Task(z1.Guid, "DokHandlowe", "UpdateStatus");
            Task(z2.Guid, "DokHandlowe", "UpdateStatus");
            Task(z1.Guid, "DokHandlowe", "UpdateShipmentInfo");

            // Three tasks over two orders count as two updated orders.
            Assert.Equal(2, Client().UpdateOrders());

            var orders = server["orders"];
            Assert.Equal(4, (int)orders.Single(o => (int)o["order_id"] == first)["status_id"]);
            int opened = (int)server["statuses"].First(s => (int)s["type"] == 2 && (int)s["active"] == 1)["status_id"];
            Assert.Equal(opened, (int)orders.Single(o => (int)o["order_id"] == second)["status_id"]);
            var parcel = server["parcels"].Single();
            Assert.Equal(("PL123", first, 5), ((string)parcel["shipping_code"], (int)parcel["order_id"], (int)parcel["shipping_id"]));
            Assert.Empty(Tasks());

            Task(z1.Guid, "DokHandlowe", "UpdateShipmentInfo");
            // A second shipment task for the same order fails with an exception that names the
            // order id. No second parcel is added.
            var e = Assert.Throws<Exception>(() => Client().UpdateOrders());
            Assert.Contains(first.ToString(), e.Message);
            Assert.Single(server["parcels"]);
        }

        [Fact]
        public void UpdateOrdersKeepsTheShipmentTaskOfAParcelTheShopRefuses()
        {
            var zamowienie = Add(new DokumentHandlowy { Numer = "S/9", ListPrzewozowy = "PL9" });
            // Shop order 99 does not exist. Sending its parcel fails, no order counts as updated,
            // and the shipment task stays queued.
            Link(zamowienie, "DokHandlowe", 99); // the order is no longer in the shop
            Task(zamowienie.Guid, "DokHandlowe", "UpdateShipmentInfo");

            Assert.Equal(0, Client().UpdateOrders());

            Assert.Empty(server["parcels"]);
            Assert.Equal(new[] { "UpdateShipmentInfo" }, Tasks());
        }
    }
}
