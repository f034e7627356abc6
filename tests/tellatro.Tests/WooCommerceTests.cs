/*
 * Runs the add-on's WooCommerce jobs and dialogs against a WooCommerceServer built for each test.
 * The tests read that server's JSON collections by resource path through its indexer and check
 * them after each call. Each test also creates a shop with a random symbol, so the links, tasks
 * and orders it reads through WgSystemZewn[shop] or the symbol prefix are its own. The shop's
 * configuration points at the server with matching API and WordPress credentials. Client builds a
 * new client from that configuration on every access, so a test can change a setting between
 * calls. The helpers add products, links and tasks, then read back this shop's tasks and the
 * external id of a row.
 */
using System;
using System.Linq;
using System.Net;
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
using tellatro.e_Sklepy.WooCommerce;
using tellatro.e_Sklepy.WooCommerce.Factories;
using tellatro.e_Sklepy.Workers;
using Xunit;

namespace tellatro.Tests
{
    /// <summary>The WooCommerce jobs, from the first line behind their licence checks, against the
    /// stand-in WooCommerce server.</summary>
    public class WooCommerceTests : IDisposable
    {
        /// <summary>
        /// The same values go to the server and the shop configuration. Tests swap one of them for
        /// a wrong value to make authentication fail.
        /// </summary>
        private const string Key = "ck_test", Secret = "cs_test", WpUser = "admin", WpPassword = "tajne";
        /// <summary>
        /// A fixed byte array that is uploaded or downloaded as a picture and compared byte for
        /// byte after the round trip.
        /// </summary>
        private static readonly byte[] Picture = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A, 0x00, 0xFF, 0x2D, 0x2D, 0x0D, 0x0A, 0x42 };
        /// <summary>
        /// xUnit creates a new class instance for every test, so every test gets its own server,
        /// session and shop, and Dispose releases the server.
        /// </summary>
        private readonly WooCommerceServer server = new WooCommerceServer(Key, Secret, WpUser, WpPassword);
        private readonly Session session = new Login().CreateSession();
        private readonly SystemZewnESklep shop;

        public WooCommerceTests()
        {
            TestHost.Start();
            // The symbol is WOO followed by six hex characters from a new Guid, which also
            // prefixes the numbers of received orders.
            shop = session.AddRow(new SystemZewnESklep { Symbol = "WOO" + Guid.NewGuid().ToString("N").Substring(0, 6) });
            shop.Config.Rodzaj = RodzajESklepu.WooCommerce;
            shop.Config.Serwer = server.Url;
            shop.Config.KluczApi = Key;
            shop.Config.HasloApi = Secret;
            shop.Config.Login = WpUser;
            shop.Config.Haslo = WpPassword;
        }

        public void Dispose() => server.Dispose();

        /// <summary>
        /// Reading this property always builds a new client, so configuration changes made just
        /// before a call are used.
        /// </summary>
        private tellatro.e_Sklepy.SystemZewn Client => new ShopFactory().Create(shop);

        /// <summary>
        /// Add returns the object held by the server, so tests can change it or read it after a job
        /// to see what the job did.
        /// </summary>
        private JObject Product(string sku, string name) => server.Add("products", new JObject { ["name"] = name, ["sku"] = sku });

        /// <summary>
        /// The name is the lowercase code, so the products a job sends appear on the server as
        /// "kubek" or "talerz".
        /// </summary>
        private Towar Towar(string kod, string ean = null) => session.AddRow(new Towar { Kod = kod, Nazwa = kod.ToLower(), EAN = ean });

        /// <summary>
        /// The external id is stored as the string form of whatever is passed, such as a JToken id
        /// taken from the server.
        /// </summary>
        private void Link(GuidedRow row, string table, object externalId) =>
            session.AddRow(new RelacjaZewn { SystemZewn = shop, Zapis = row.Guid, ZapisTabela = table, ZapisZewn = externalId.ToString() });

        private void Task(GuidedRow row, string table, string action) =>
            session.AddRow(new ZadanieZewnSynch { SystemZewn = shop, Zapis = row.Guid, ZapisTabela = table, Akcja = action, Data = DateTime.Now });

        /// <summary>
        /// Only this shop's tasks, as "table action" strings in sorted order.
        /// </summary>
        private string[] Tasks() => CoreModule.GetInstance(session).ZadaniaZewnSynch.WgSystemZewn[shop].Select(t => t.ZapisTabela + " " + t.Akcja).OrderBy(t => t).ToArray();

        /// <summary>
        /// The external id of the first link between this shop and the row, or null when there is
        /// none.
        /// </summary>
        private string ExternalId(GuidedRow row) =>
            CoreModule.GetInstance(session).RelacjeZewn.WgSystemZewn[shop, row.Guid].GetNext()?.ZapisZewn;

        [Fact]
        public void CheckConnection_IsTrueAgainstTheServerAndFalseForAWrongSecretKeyOrAddress()
        {
            // A wrong secret, a wrong key or an address with nothing listening each make
            // CheckConnection return false instead of throwing.
            Assert.True(Client.CheckConnection());
            shop.Config.HasloApi = "cs_zle";
            Assert.False(Client.CheckConnection());
            shop.Config.HasloApi = Secret;
            shop.Config.KluczApi = "ck_zle";
            Assert.False(Client.CheckConnection());
            shop.Config.KluczApi = Key;
            shop.Config.Serwer = "http://127.0.0.1:1/";
            Assert.False(Client.CheckConnection());
        }

        [Fact]
        public void TheServerChecksTheOAuthSignatureAndAnswersAWrongSecretAsAnAuthenticationError()
        {
            // The factory is called directly, with the URL's trailing slash removed. A wrong
            // secret comes back as 401 with the WooCommerce error code, and through the client the
            // same failure reaches the user as the login message asserted below.
            var e = Assert.Throws<WooCommerceClientException>(() => new CategoryFactory(server.Url.TrimEnd('/'), "").GetAll(Key, "cs_zle"));
            Assert.Equal(HttpStatusCode.Unauthorized, e.ResponseHttpStatusCode);
            Assert.Contains("woocommerce_rest_authentication_error", e.Message);
            Assert.Equal("Błąd logowania do e-sklepu. Sprawdź parametry komunikacji w konfiguracji.",
                Assert.ThrowsAny<Exception>(() => { shop.Config.HasloApi = "cs_zle"; Client.GetProductsForMapping(1, 10, out _); }).Message);
        }

        [Fact]
        public void AMissingResourceIsAWooCommerceClientExceptionWith404()
        {
            // Id 999 was never added, so the server answers 404 with the invalid-id code in the
            // response body.
            var e = Assert.Throws<WooCommerceClientException>(() => new ProductFactory(server.Url.TrimEnd('/'), "").GetSingle(999, Key, Secret));
            Assert.Equal(HttpStatusCode.NotFound, e.ResponseHttpStatusCode);
            Assert.Contains("woocommerce_rest_invalid_id", e.ResponseContent);
        }

        [Fact]
        public void ConnectDialogs_ListTheShopsGatewaysAndShippingMethodsAndStoreTheChosenId()
        {
            // Gateways are listed as "id - method_title" and shipping methods as "id - title", as
            // the later assertions show. Picking item 1 chooses cod.
            server.Add("payment_gateways", new JObject { ["id"] = "bacs", ["title"] = "Przelew", ["method_title"] = "Przelew bankowy" });
            server.Add("payment_gateways", new JObject { ["id"] = "cod", ["title"] = "Pobranie", ["method_title"] = "Za pobraniem" });
            server.Add("shipping_methods", new JObject { ["id"] = "flat_rate", ["title"] = "Stała stawka" });
            var sposob = session.AddRow(new SposobZaplaty { Nazwa = "Gotówka" });
            var dostawa = session.AddRow(new DictionaryItem { Category = "Handel.Dostawa", Value = "Kurier" });
            var payment = session.AddRow(new ElemSysZewn { SystemZewn = shop, Element = sposob });
            var shipping = session.AddRow(new ElemSysZewn { SystemZewn = shop, Element = dostawa });
            // The shop, the ERP payment method and the delivery item are put into the context,
            // where the dialogs and workers look for them.
            var context = new Context(session);
            context.Set(shop);
            context.Set(sposob);
            context.Set(dostawa);

            var payments = new ConnectPayments(context);
            var paymentList = (string[])payments.GetListPaymentMethod();
            payments.PaymentMethod = paymentList[1];
            context.Set(payments);
            var shippings = new ConnectShippingMethods(context);
            var shippingList = (string[])shippings.GetListShippingMethod();
            shippings.ShippingMethod = shippingList[0];
            context.Set(shippings);
            // What each action's dialog runs when the user accepts it.
            typeof(ConnectPaymentMethodWorker).GetMethod("ConnectPaymentMethod", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(new ConnectPaymentMethodWorker(context), null);
            typeof(ConnectShippingMethodWorker).GetMethod("ConnectShippingMethod", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(new ConnectShippingMethodWorker(context), null);

            Assert.Equal(new[] { "bacs - Przelew bankowy", "cod - Za pobraniem" }, paymentList);
            Assert.Equal(new[] { "flat_rate - Stała stawka" }, shippingList);
            Assert.Equal(("cod", "flat_rate"), (payment.ElementZewn, shipping.ElementZewn));
        }

        [Fact]
        public void ConnectProducts_PagesTheShopsProductsAndLinksRepointsAndRemovesOnCommit()
        {
            // KUBEK's EAN matches p1's global_unique_id, and TALERZ starts out linked to p3. With
            // two products per page, the first page holds Kubek and Talerz and the second holds
            // Miska.
            var kubek = Towar("KUBEK", "5901234123457");
            var talerz = Towar("TALERZ");
            var p1 = Product("K1", "Kubek");
            p1["global_unique_id"] = "5901234123457";
            var p2 = Product("T1", "Talerz");
            var p3 = Product("M1", "Miska");
            Link(talerz, "Towary", p3["id"]);
            shop.Config.IloscMapowanychTowarow = 2;

            var dialog = new ConnectProducts(Client);
            var first = dialog.CurrentList;
            Assert.Equal(new[] { "Kubek", "Talerz" }, first.Select(m => m.ExternalName));
            Assert.Equal("5901234123457", first[0].EAN);
            Assert.Equal(kubek, TowaryModule.GetInstance(session).Towary.WgEAN[first[0].EAN].GetNext());
            first[0].InternalProduct = kubek;
            first[1].InternalProduct = talerz;
            // Moving to the next page keeps the choices made on the first page until commit. Miska
            // comes up with TALERZ already chosen because of the existing link.
            dialog.DownloadNext();
            Assert.Equal(new[] { "Miska" }, dialog.CurrentList.Select(m => m.ExternalName));
            Assert.Equal(talerz, dialog.CurrentList[0].InternalProduct);
            dialog.CurrentList[0].InternalProduct = null;
            // On commit, KUBEK is linked to p1, TALERZ is moved from p3 to p2, and clearing
            // Miska's product removes the p3 link.
            dialog.OnCommitted(null);

            Assert.Equal((string)p1["id"], ExternalId(kubek));
            Assert.Equal((string)p2["id"], ExternalId(talerz));
            Assert.DoesNotContain(CoreModule.GetInstance(session).RelacjeZewn.WgSystemZewn[shop], r => r.ZapisZewn == (string)p3["id"]);
        }

        [Fact]
        public void AddProductToTellatro_CreatesTheProductWithTheDownloadedPicture()
        {
            // AddFile returns the URL at which the server serves these bytes.
            var url = server.AddFile("kubek.png", Picture);
            var product = server.Add("products", JObject.FromObject(new
            {
                name = "Kubek", sku = "KUBEK", regular_price = "12.50", stock_quantity = 7, global_unique_id = "5901234123457",
                images = new[] { new { id = 0, src = url, name = "kubek.png" } }
            }));

            // The returned Guid identifies the new product. Here sku becomes Kod, name becomes
            // Nazwa, regular_price "12.50" becomes 12.50m, stock_quantity becomes Stan and
            // global_unique_id becomes EAN, and the image is downloaded into the only attachment.
            var guid = Client.AddProductToTellatro((string)product["id"]);

            var towar = TowaryModule.GetInstance(session).Towary[guid];
            Assert.Equal(("KUBEK", "Kubek", 12.50m, 7m, "5901234123457"), (towar.Kod, towar.Nazwa, towar.CenaPodstawowa, towar.Stan, towar.EAN));
            var picture = Assert.Single(towar.Zalaczniki);
            Assert.Equal("kubek.png", picture.Name);
            Assert.Equal(Picture, picture.Data);
        }

        [Fact]
        public void SendProducts_AddsNewProductsWithTheirPicturesAsMediaAndLinksThem()
        {
            // KUBEK has a web-visible picture and TALERZ already exists in the shop with the same
            // sku. So KUBEK is sent and TALERZ is interrupted with a log line, and its Add task is
            // the one left behind.
            var kubek = Towar("KUBEK", "5901234123457");
            kubek.CenaPodstawowa = 12.5m;
            session.AddRow(new Attachment(kubek, AttachmentType.File) { Name = "kubek.png", Data = Picture, WidocznyWSieci = true });
            var talerz = Towar("TALERZ");
            Task(kubek, "Towary", "Add");
            Task(talerz, "Towary", "Add");
            Product("TALERZ", "Talerz ze sklepu");

            var result = Client.SendProducts();

            Assert.Equal((1, 1), (result.Completed, result.Interrupted));
            Assert.Contains("Towar o nazwie TALERZ już znajduje się e-sklepie.", result.Logs);
            var added = server["products"].Single(p => (string)p["sku"] == "KUBEK");
            Assert.Equal(("kubek", "12.5", "5901234123457"), ((string)added["name"], (string)added["regular_price"], (string)added["global_unique_id"]));
            var src = (string)added["images"][0]["src"];
            Assert.Equal(Picture, new WebClient().DownloadData(src));
            // The picture is uploaded as media first, and the product's image refers to that
            // single media item by id.
            Assert.Equal((int)added["images"][0]["id"], (int)server["media"].Single()["id"]);
            Assert.Equal((string)added["id"], ExternalId(kubek));
            Assert.Equal(new[] { "Towary Add" }, Tasks());
        }

        [Fact]
        public void SendProducts_DeletesUpdatesAndReplacesPicturesOfLinkedProducts()
        {
            // There are three linked products, with Delete, Update and UpdateImages tasks. STARY
            // is deleted in the ERP after its task is queued, so only its link still knows the
            // external id.
            var stary = Towar("STARY");
            var kubek = Towar("KUBEK");
            var talerz = Towar("TALERZ");
            var pStary = Product("STARY", "Stary");
            var pKubek = Product("KUBEK", "Kubek");
            var pTalerz = Product("TALERZ", "Talerz");
            Link(stary, "Towary", pStary["id"]);
            Link(kubek, "Towary", pKubek["id"]);
            Link(talerz, "Towary", pTalerz["id"]);
            // The old picture is a media item already referenced by TALERZ's image. After the job
            // it is gone, and the only media item is the new upload.
            var oldMedia = server.Add("media", new JObject { ["guid"] = new JObject { ["raw"] = server.AddFile("stare.png", new byte[] { 1 }) } });
            pTalerz["images"] = new JArray(new JObject { ["id"] = oldMedia["id"], ["src"] = oldMedia["guid"]["raw"] });
            session.AddRow(new Attachment(talerz, AttachmentType.File) { Name = "talerz.png", Data = Picture, WidocznyWSieci = true });
            kubek.Nazwa = "Kubek duży";
            Task(stary, "Towary", "Delete");
            Task(kubek, "Towary", "Update");
            Task(talerz, "Towary", "UpdateImages");
            stary.Delete();

            var result = Client.SendProducts();

            Assert.Equal((3, 0), (result.Completed, result.Interrupted));
            // Both remaining products carry their ERP names, so TALERZ's image update also sends
            // its lowercase name "talerz".
            Assert.Equal(new[] { "Kubek duży", "talerz" }, server["products"].Select(p => (string)p["name"]));
            var media = server["media"].Single();
            Assert.Equal((int)media["id"], (int)pTalerz["images"].Single()["id"]);
            Assert.Equal(Picture, new WebClient().DownloadData((string)pTalerz["images"][0]["src"]));
            Assert.Null(ExternalId(stary));
            Assert.Empty(Tasks());
        }

        [Fact]
        public void SendProducts_KeepsTheDeleteTaskOfAProductThatTheShopRefusedToDelete()
        {
            // With a wrong secret, the job throws, the shop keeps the product, and the delete task
            // stays queued.
            var stary = Towar("STARY");
            var pStary = Product("STARY", "Stary");
            Link(stary, "Towary", pStary["id"]);
            Task(stary, "Towary", "Delete");
            stary.Delete();
            shop.Config.HasloApi = "cs_zle";

            Assert.ThrowsAny<Exception>(() => Client.SendProducts());

            Assert.Equal(pStary, server["products"].Single());
            Assert.Equal(new[] { "Towary Delete" }, Tasks());
        }

        [Fact]
        public void SendProducts_CreatesAndRemovesCategoriesAndAttributes()
        {
            // Categories follow the group paths: Napoje\Soki becomes category Soki under Napoje,
            // and a shop category linked to no group (Stara) is removed. The task on the shop row
            // starts this. Kolor's Add creates an attribute with the values of the Kolor
            // dictionary as terms, and Rozmiar's Delete removes its linked attribute.
            var obsolete = server.Add("products/categories", new JObject { ["name"] = "Stara" });
            var napoje = session.AddRow(new DictionaryItem { Category = "F.Grupa", Value = "Napoje" });
            var soki = session.AddRow(new DictionaryItem { Category = "F.Grupa", Value = "Napoje\\Soki" });
            var eNapoje = session.AddRow(new ElemSysZewn { SystemZewn = shop, Element = napoje, Rodzaj = RodzajElementuESklepu.KategorieProduktow });
            var eSoki = session.AddRow(new ElemSysZewn { SystemZewn = shop, Element = soki, Rodzaj = RodzajElementuESklepu.KategorieProduktow });
            session.AddRow(new ZadanieZewnSynch { SystemZewn = shop, Zapis = shop.Guid, ZapisTabela = "SystemyZewn", Akcja = "UpdateProductGroups" });
            var kolor = session.AddRow(new FeatureDefinition { TableName = "Towary", Name = "Kolor" });
            session.AddRow(new DictionaryItem { Category = "Kolor", Value = "czerwony" });
            session.AddRow(new DictionaryItem { Category = "Kolor", Value = "zielony" });
            Task(kolor, "FeatureDefs", "Add");
            var rozmiar = session.AddRow(new FeatureDefinition { TableName = "Towary", Name = "Rozmiar" });
            var pRozmiar = server.Add("products/attributes", new JObject { ["name"] = "Rozmiar" });
            Link(rozmiar, "FeatureDefs", pRozmiar["id"]);
            Task(rozmiar, "FeatureDefs", "Delete");

            Client.SendProducts();

            var categories = server["products/categories"];
            Assert.DoesNotContain(categories, c => c == obsolete);
            var cNapoje = categories.Single(c => (string)c["name"] == "Napoje");
            var cSoki = categories.Single(c => (string)c["name"] == "Soki");
            Assert.Equal(((string)cNapoje["id"], (string)cNapoje["id"]), (eNapoje.ElementZewn, (string)cSoki["parent"]));
            Assert.Equal((string)cSoki["id"], eSoki.ElementZewn);
            var attribute = server["products/attributes"].Single();
            Assert.Equal("Kolor", (string)attribute["name"]);
            Assert.Equal((string)attribute["id"], ExternalId(kolor));
            Assert.Equal(new[] { "czerwony", "zielony" }, server[$"products/attributes/{attribute["id"]}/terms"].Select(t => (string)t["name"]));
            Assert.Empty(Tasks());

            // A second run: new subgroups three and four levels deep land under the groups of their paths.
            var jablkowe = session.AddRow(new DictionaryItem { Category = "F.Grupa", Value = "Napoje\\Soki\\Jabłkowe" });
            var metne = session.AddRow(new DictionaryItem { Category = "F.Grupa", Value = "Napoje\\Soki\\Jabłkowe\\Mętne" });
            var eJablkowe = session.AddRow(new ElemSysZewn { SystemZewn = shop, Element = jablkowe, Rodzaj = RodzajElementuESklepu.KategorieProduktow });
            var eMetne = session.AddRow(new ElemSysZewn { SystemZewn = shop, Element = metne, Rodzaj = RodzajElementuESklepu.KategorieProduktow });
            session.AddRow(new ZadanieZewnSynch { SystemZewn = shop, Zapis = shop.Guid, ZapisTabela = "SystemyZewn", Akcja = "UpdateProductGroups" });

            Client.SendProducts();

            var cJablkowe = server["products/categories"].Single(c => (string)c["name"] == "Jabłkowe");
            var cMetne = server["products/categories"].Single(c => (string)c["name"] == "Mętne");
            Assert.Equal(((string)cSoki["id"], (string)cJablkowe["id"]), ((string)cJablkowe["parent"], eJablkowe.ElementZewn));
            Assert.Equal(((string)cJablkowe["id"], (string)cMetne["id"]), ((string)cMetne["parent"], eMetne.ElementZewn));
            Assert.Equal(4, server["products/categories"].Count);
        }

        [Fact]
        public void SendProducts_LinksTheAttributesCreatedBeforeOneThatTheShopRefuses()
        {
            // The shop refuses the second attribute because its slug is too long. Kolor, sent
            // before it, is still linked and its task removed, while the refused one keeps its Add
            // task.
            var kolor = session.AddRow(new FeatureDefinition { TableName = "Towary", Name = "Kolor" });
            var temperatura = session.AddRow(new FeatureDefinition { TableName = "Towary", Name = "Maksymalna temperatura użytkowania" });
            Task(kolor, "FeatureDefs", "Add");
            Task(temperatura, "FeatureDefs", "Add");

            Assert.Contains("invalid_product_attribute_slug_too_long", Assert.ThrowsAny<Exception>(() => Client.SendProducts()).Message);

            Assert.Equal((string)server["products/attributes"].Single()["id"], ExternalId(kolor));
            Assert.Equal(new[] { "FeatureDefs Add" }, Tasks());
        }

        [Fact]
        public void SendProducts_KeepsAndLinksAShopCategoryOfTheGroupsPath()
        {
            // A shop category whose name equals the group's one-segment path is linked to the
            // group instead of a new one being created.
            var existing = server.Add("products/categories", new JObject { ["name"] = "Napoje" });
            var napoje = session.AddRow(new DictionaryItem { Category = "F.Grupa", Value = "Napoje" });
            var eNapoje = session.AddRow(new ElemSysZewn { SystemZewn = shop, Element = napoje, Rodzaj = RodzajElementuESklepu.KategorieProduktow });
            session.AddRow(new ZadanieZewnSynch { SystemZewn = shop, Zapis = shop.Guid, ZapisTabela = "SystemyZewn", Akcja = "UpdateProductGroups" });

            Client.SendProducts();

            Assert.Equal(existing, server["products/categories"].Single());
            Assert.Equal((string)existing["id"], eNapoje.ElementZewn);
        }

        [Fact]
        public void SendStockStatus_SetsTheShopsStockFromTheErp()
        {
            // Stan 15 becomes manage_stock true with stock_quantity 15. The shop's name "Kubek" is
            // left as it is, not replaced by the ERP name "kubek".
            var kubek = Towar("KUBEK");
            kubek.Stan = 15;
            var pKubek = Product("KUBEK", "Kubek");
            Link(kubek, "Towary", pKubek["id"]);
            Task(kubek, "Towary", "UpdateStockInfo");

            var result = Client.SendStockStatus();

            Assert.Equal(1, result.Completed);
            Assert.Equal((true, 15, "Kubek"), ((bool)pKubek["manage_stock"], (int)pKubek["stock_quantity"], (string)pKubek["name"]));
            Assert.Empty(Tasks());
        }

        [Fact]
        public void ReceiveOrders_CreatesTheOrdersOfTheDownloadedStatusesReadingEveryPage()
        {
            Towar("KUBEK");
            // Only processing and on-hold orders are downloaded. Of the 55 orders spread over
            // several pages, only number 3 is completed, so 54 documents are created.
            session.AddRow(new SysZewnStatus { SystemZewn = shop, StatusZewn = "W realizacji", StatusPrzed = "processing", Pobieranie = true });
            session.AddRow(new SysZewnStatus { SystemZewn = shop, StatusZewn = "Wstrzymane", StatusPrzed = "on-hold", Pobieranie = true });
            for (int i = 1; i <= 55; i++)
                server.Add("orders", JObject.FromObject(new { number = i.ToString(), status = i == 3 ? "completed" : i % 2 == 0 ? "on-hold" : "processing",
                    line_items = new[] { new { id = 1000 + i, sku = "KUBEK", quantity = i } } }));

            Client.ReceiveOrders();

            var orders = HandelModule.GetInstance(session).DokHandlowe.OfType<DokumentHandlowy>().Where(d => d.Numer.StartsWith(shop.Symbol + "/")).ToList();
            Assert.Equal(54, orders.Count);
            // Order 5 is odd, so it is processing, and its single line has quantity 5. The
            // document number is the shop symbol, a slash and the order number, and its link holds
            // the id of the fifth order added.
            var fifth = orders.Single(d => d.Numer == shop.Symbol + "/5");
            Assert.Equal(("processing", KategoriaHandlowa.ZamowienieOdbiorcy, 5m), (fifth.StatusZewn, fifth.Kategoria, fifth.Pozycje.Single().Ilosc));
            Assert.Equal("KUBEK", fifth.Pozycje.Single().Towar.Kod);
            Assert.Equal((string)server["orders"][4]["id"], ExternalId(fifth));
        }

        [Fact]
        public void UpdateOrders_SendsTheStatusOfTheOrdersWithTasksBack()
        {
            // The document's status, completed, is sent to the linked order; the total is left
            // unchanged. UpdateOrders returns the count of orders sent, and their tasks are
            // removed.
            var order = server.Add("orders", new JObject { ["number"] = "7", ["status"] = "processing", ["total"] = "10.00" });
            var dokument = session.AddRow(new DokumentHandlowy { Numer = "ZO/7", Kategoria = KategoriaHandlowa.ZamowienieOdbiorcy });
            dokument.StatusZewn = "completed";
            Link(dokument, "DokHandlowe", order["id"]);
            Task(dokument, "DokHandlowe", "UpdateStatus");

            Assert.Equal(1, Client.UpdateOrders());
            Assert.Equal(("completed", "10.00"), ((string)order["status"], (string)order["total"]));
            Assert.Empty(Tasks());
        }
    }
}
