/*
 * Runs the PrestaShop client end to end against a local XML webservice held in server. Each test
 * seeds that webservice, adds ERP rows, links and queued sync tasks to session, runs one client
 * operation, then checks the webservice's stored entities and the ERP rows. The constructor saves
 * a shop row set up for PrestaShop with the server's address and key, and every test starts from
 * that row. Client builds a new client from shop on each call, so a change to shop.Config affects
 * the next call. Tests save the session before running the operation, and Tasks reads through a
 * new session.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Xml.Linq;
using Servers;
using Soneta.Business;
using Soneta.Business.Db;
using Soneta.Core;
using Soneta.Core.Enums;
using Soneta.Handel;
using Soneta.Towary;
using tellatro.e_Sklepy;
using tellatro.e_Sklepy.Workers;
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
        /// <summary>
        /// The API key is used in two places: the server is built with it, and shop.Config.KluczApi
        /// is set to it. Any other key is refused.
        /// </summary>
        private const string Key = "KLUCZ";
        private readonly PrestaShopServer server = new PrestaShopServer(Key);
        private readonly Login login = new Login();
        private readonly Session session;
        private readonly SystemZewnESklep shop;

        /// <summary>
        /// The host has to be started before login opens a session. The shop row is saved here so
        /// that every client built later finds a stored configuration.
        /// </summary>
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

        /// <summary>
        /// Entities are added without an id. The server numbers each resource 1, 2, 3 and so on in
        /// the order they are added, and the expected ids throughout these tests depend on that.
        /// </summary>
        private static XElement Entity(string name, params object[] content) => new XElement(name, content);

        /// <summary>
        /// Puts a product in category 2, which is the Home category in the tests that seed one.
        /// </summary>
        private static XElement InHome() => new XElement("associations", new XElement("categories", new XElement("category", new XElement("id", 2))));

        /// <summary>
        /// Builds a multilingual name with a single language entry, id 1, which matches the default
        /// language the tests configure.
        /// </summary>
        private static XElement Name(string text) => new XElement("name", new XElement("language", new XAttribute("id", 1), text));

        /// <summary>
        /// Builds a new client each time, so the test reads the current shop.Config values on every
        /// call.
        /// </summary>
        private tellatro.e_Sklepy.SystemZewn Client() => new ShopFactory().Create(shop);

        /// <summary>
        /// Webservice root that is handed straight to the factories, which then bypass the shop
        /// client.
        /// </summary>
        private string Api => server.Url + "api/";

        [Fact]
        public void CheckConnection_TrueAgainstTheShopFalseForAWrongKeyOrAnUnreachableAddress()
        {
            // The first check succeeds. Changing the key and then the address each make it fail.
            // Port 1 on loopback gives an address nothing answers on.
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
            // A wrong key gives 401 Unauthorized. The error text carries code 18 wrapped as CDATA.
            var wrong = Assert.Throws<PrestaClientException>(() => new CarrierFactory(Api, "ZLY", "", "").GetAll());
            Assert.Equal(HttpStatusCode.Unauthorized, wrong.ResponseHttpStatusCode);
            Assert.Contains("<![CDATA[18]]>", wrong.Message);
            // No product exists, so asking for id 5 gives a 404 whose status is kept on the
            // exception.
            var missing = Assert.Throws<PrestaClientException>(() => new ProductFactory(Api, Key, "", "").Get(5));
            Assert.Equal(HttpStatusCode.NotFound, missing.ResponseHttpStatusCode);

            foreach (var name in new[] { "PS_LANG_DEFAULT", "PS_SHOP_NAME", "PS_CURRENCY_DEFAULT" })
                server.Add("configurations", Entity("configuration", new XElement("name", name), new XElement("value", name.Length)));
            var configurations = new ConfigurationFactory(Api, Key, "", "");
            // "PS_LANG_DEFAULT" has 15 characters, so the name filter must return only the row
            // whose value is "15".
            Assert.Equal("15", configurations.GetByFilter(new Dictionary<string, string> { { "name", "PS_LANG_DEFAULT" } }).Single().value);
            // The bracketed id filter with '|' matches either value, so rows 2 and 3 come back in
            // id order.
            Assert.Equal(new long?[] { 2, 3 }, configurations.GetByFilter(new Dictionary<string, string> { { "id", "[2|3]" } }).Select(c => c.id));
            // With no filter, sort [id_DESC] and limit "0,2" (offset 0, count 2), the three rows
            // come back as 3 then 2.
            Assert.Equal(new long?[] { 3, 2 }, configurations.GetByFilter(null, "[id_DESC]", "0,2").Select(c => c.id));
        }

        [Fact]
        public void GetProductsForMapping_PagesTheShopsProducts()
        {
            for (int i = 1; i <= 5; i++)
                server.Add("products", Entity("product", Name("Towar " + i), new XElement("ean13", "590000000000" + i)));

            // The first argument is the page number, counted from 1, and the second is the page
            // size. Page 2 of size 2 therefore holds products 3 and 4.
            var second = Client().GetProductsForMapping(2, 2, out _);

            Assert.Equal(new[] { ("3", "Towar 3", "5900000000003"), ("4", "Towar 4", "5900000000004") }, second.Select(p => (p.ExternalId.ToString(), p.ExternalName, p.EAN)));
            // Page 3 holds only product 5, and page 4 is empty, so reading past the end gives no
            // rows.
            Assert.Single(Client().GetProductsForMapping(3, 2, out _));
            Assert.Empty(Client().GetProductsForMapping(4, 2, out _));
        }

        [Fact]
        public void GetPaymentAndShippingMethods_NoPaymentMethodsAndTheShopsCarriers()
        {
            server.Add("carriers", Entity("carrier", new XElement("name", "Kurier")));
            server.Add("carriers", Entity("carrier", new XElement("name", "Paczkomat")));

            Assert.Throws<NotImplementedException>(() => Client().GetPaymentMethods());
            // Each shipping method takes the carrier id as its code and the carrier name as its
            // name, in id order.
            Assert.Equal(new[] { ("1", "Kurier"), ("2", "Paczkomat") }, Client().GetShippingMethods().Select(m => (m.Code, m.Name)));
        }

        private T Add<T>(T row) where T : Row => session.AddRow(row);

        /// <summary>
        /// Queues a sync task for the shop. The task names the record by its Guid and table, and
        /// the action to perform.
        /// </summary>
        private void Task(Guid zapis, string table, string action) =>
            Add(new ZadanieZewnSynch { SystemZewn = shop, Zapis = zapis, ZapisTabela = table, Akcja = action });

        /// <summary>
        /// Adds an ERP product and links it to shop product externalId under table "Towary". This
        /// link is what the client uses to find the shop counterpart.
        /// </summary>
        private Towar Linked(string kod, string nazwa, long externalId)
        {
            var towar = Add(new Towar { Kod = kod, Nazwa = nazwa });
            Add(new RelacjaZewn { SystemZewn = shop, ZapisTabela = "Towary", Zapis = towar.Guid, ZapisZewn = externalId.ToString() });
            return towar;
        }

        /// <summary>
        /// Adds a dictionary item and its shop element of the given kind. With no external id, the
        /// element is still unmapped and the client has to create or find it in the shop.
        /// </summary>
        private ElemSysZewn Element(string value, RodzajElementuESklepu rodzaj, string external = null) =>
            Add(new ElemSysZewn { SystemZewn = shop, Element = Add(new DictionaryItem { Category = "Towary", Value = value }), Rodzaj = rodzaj, ElementZewn = external });

        /// <summary>
        /// Reads the tasks through a new session, so only tasks that have been saved are seen. Each
        /// task is listed as "table action".
        /// </summary>
        private string[] Tasks() => CoreModule.GetInstance(login.CreateSession()).ZadaniaZewnSynch.OfType<ZadanieZewnSynch>().Select(z => $"{z.ZapisTabela} {z.Akcja}").ToArray();

        [Fact]
        public void SendStockStatus_SetsTheStockAvailableOfEachProductAndClearsTheTasks()
        {
            server.Add("products", Entity("product", Name("Kubek")));
            server.Add("products", Entity("product", Name("Talerz")));
            // Only shop product 2 is linked and queued. So after the stock job, product 1 must
            // still show quantity 0 and product 2 must show 7.
            var kubek = Linked("KUBEK", "Kubek", 2);
            kubek.Stan = 7;
            Task(kubek.Guid, "Towary", "UpdateStockInfo");
            session.Save();

            var result = Client().SendStockStatus();

            // The job's log lines become the failure message, so a failing test shows why the task
            // did not complete.
            Assert.True(1 == result.Completed, string.Join("|", result.Logs));
            Assert.Equal(new[] { ("1", "0"), ("2", "7") }, server.All("stock_availables").Select(s => ((string)s.Element("id_product"), (string)s.Element("quantity"))));
            Assert.Empty(Tasks());
        }

        [Fact]
        public void SendProducts_CarriesCategoriesManufacturersFeaturesAndProductsToTheShop()
        {
            server.Add("configurations", Entity("configuration", new XElement("name", "PS_LANG_DEFAULT"), new XElement("value", 1)));
            server.Add("categories", Entity("category", new XElement("id_parent", 0), new XElement("is_root_category", 1), Name("Root")));
            server.Add("categories", Entity("category", new XElement("id_parent", 1), new XElement("is_root_category", 0), Name("Home")));
            server.Add("categories", Entity("category", new XElement("id_parent", 2), new XElement("is_root_category", 0), Name("Stara")));
            server.Add("manufacturers", Entity("manufacturer", new XElement("name", "Stary")));
            server.Add("products", Entity("product", Name("Kubek stary"), new XElement("price", "9.50"), InHome()));
            server.Add("products", Entity("product", Name("Usunięty"), InHome()));
            // Home is already mapped to category 2. Kubki is unmapped and has to be created.
            // Category 3, Stara, has no element.
            Element("Home", RodzajElementuESklepu.GrupaTowarow, "2");
            var kubki = Element("Kubki", RodzajElementuESklepu.GrupaTowarow);
            var acme = Element("Acme", RodzajElementuESklepu.Producent);
            var kolor = Add(new FeatureDefinition { TableName = "Towary", Name = "Kolor", ReferenceTableName = "Towary" });
            var kubek = Linked("KUBEK", "Kubek", 1);
            // Shop product 2 is linked only to be deleted. After the job, both the product and its
            // link must be gone.
            var usuniety = Linked("USUNIETY", "Usunięty", 2);
            var talerz = Add(new Towar { Kod = "TALERZ", Nazwa = "Talerz", EAN = "5901234123457" });
            talerz["Kolor"] = "Biały";
            var png = new byte[] { 0x89, 0x50, 0x4E, 0x47, 1, 2, 3 };
            Add(new Attachment(talerz, AttachmentType.File) { Name = "talerz.png", Data = png, WidocznyWSieci = true });
            Add(new Attachment(kubek, AttachmentType.File) { Name = "kubek.png", Data = png, WidocznyWSieci = true });
            // Of the attachments, only those marked visible on the web are expected in the shop.
            // Kubek's hidden one must not add an image.
            Add(new Attachment(kubek, AttachmentType.File) { Name = "ukryte.png", Data = png });
            Task(kubek.Guid, "Towary", "UpdateImages");
            Task(shop.Guid, "SystemyZewn", "UpdateProductGroups");
            Task(shop.Guid, "SystemyZewn", "UpdateProducerList");
            Task(kolor.Guid, "FeatureDefs", "Add");
            Task(kubek.Guid, "Towary", "Update");
            Task(usuniety.Guid, "Towary", "Delete");
            Task(talerz.Guid, "Towary", "Add");
            session.Save();

            var result = Client().SendProducts();

            // Seven tasks are queued. The job reports 4 completed and 0 interrupted, and all seven
            // tasks are expected to be cleared afterwards.
            Assert.True((4, 0) == (result.Completed, result.Interrupted), string.Join("|", result.Logs));
            // Stara (id 3), which had no element, is removed. Kubki is created with the next id,
            // 4, because ids are not reused, and it sits under the root category (parent 1), not
            // under Home.
            Assert.Equal(new[] { "1 0 Root", "2 1 Home", "4 1 Kubki" }, server.All("categories").Select(c => $"{c.Element("id").Value} {c.Element("id_parent").Value} {c.Element("name").Value}"));
            Assert.Equal("4", kubki.ElementZewn);
            Assert.Equal(new[] { "Acme" }, server.All("manufacturers").Select(m => m.Element("name").Value));
            // The old manufacturer is removed, and Acme's element is given the id the shop gave
            // it.
            Assert.Equal(server.All("manufacturers").Single().Element("id").Value, acme.ElementZewn);
            Assert.Equal(new[] { "Kolor" }, server.All("product_features").Select(f => f.Element("name").Value));
            // Product 1 is updated and keeps its shop price of 9.50. Product 2 is deleted. Talerz
            // is added as product 3 with no price element, which is why the text ends in a space.
            Assert.Equal(new[] { "1 Kubek 9.50", "3 Talerz " }, server.All("products").Select(p => $"{p.Element("id").Value} {p.Element("name").Value} {(string)p.Element("price")}"));
            var added = server.All("products").Last();
            Assert.Equal("5901234123457", added.Element("ean13").Value);
            var value = server.All("product_feature_values").Single();
            Assert.Equal(("1", "Biały"), (value.Element("id_feature").Value, value.Element("value").Value));
            // The added product's feature entry points at feature 1, Kolor, and at the single
            // feature value created for "Biały".
            Assert.Equal(("1", value.Element("id").Value), (added.Descendants("product_feature").Single().Element("id").Value, added.Descendants("product_feature").Single().Element("id_feature_value").Value));
            // Each product that received an image gets one default image. Kubek's upload comes
            // first and takes image id 1, and Talerz's takes image id 2.
            Assert.Equal(new[] { "1 1", "3 2" }, server.All("products").Where(p => p.Element("id_default_image") != null)
                .Select(p => $"{p.Element("id").Value} {p.Element("id_default_image").Value}"));
            Assert.Contains(CoreModule.GetInstance(session).RelacjeZewn.OfType<RelacjaZewn>(), r => r.Zapis == talerz.Guid && r.ZapisZewn == "3");
            // The new product is linked to shop id 3, and the deleted product's link is removed.
            Assert.DoesNotContain(CoreModule.GetInstance(session).RelacjeZewn.OfType<RelacjaZewn>(), r => r.Zapis == usuniety.Guid);
            Assert.Empty(Tasks());
        }

        [Fact]
        public void SendProducts_ShopWithoutARootCategoryGetsOneInTheDefaultLanguageAndTheGroupsUnderIt()
        {
            server.Add("configurations", Entity("configuration", E("name", "PS_LANG_DEFAULT"), E("value", 1)));
            var kubki = Element("Kubki", RodzajElementuESklepu.GrupaTowarow);
            Task(shop.Guid, "SystemyZewn", "UpdateProductGroups");
            session.Save();

            Client().SendProducts();

            // With no root category in the shop, one is created as id 1 with no id_parent element,
            // so the format yields a double space. It is named in default language 1, and Kubki
            // goes under it as id 2.
            Assert.Equal(new[] { "1  1 1:Kategorie", "2 1 0 1:Kubki" }, server.All("categories").Select(c =>
                $"{c.Element("id").Value} {(string)c.Element("id_parent")} {c.Element("is_root_category").Value} {c.Element("name").Element("language").Attribute("id").Value}:{c.Element("name").Value}"));
            Assert.Equal("2", kubki.ElementZewn);
        }

        [Fact]
        public void SendProducts_AGroupFoundInTheShopByItsNameIsKeptAndLinked()
        {
            server.Add("configurations", Entity("configuration", E("name", "PS_LANG_DEFAULT"), E("value", 1)));
            server.Add("categories", Entity("category", E("id_parent", 0), E("is_root_category", 1), Name("Root")));
            // A category named Kubki already exists as id 2. The group must be matched by name and
            // linked, not added a second time.
            server.Add("categories", Entity("category", E("id_parent", 1), E("is_root_category", 0), Name("Kubki")));
            var kubki = Element("Kubki", RodzajElementuESklepu.GrupaTowarow);
            Task(shop.Guid, "SystemyZewn", "UpdateProductGroups");
            session.Save();

            Client().SendProducts();

            Assert.Equal(new[] { "1 Root", "2 Kubki" }, server.All("categories").Select(c => $"{c.Element("id").Value} {c.Element("name").Value}"));
            Assert.Equal("2", kubki.ElementZewn);
        }

        private static XElement E(string name, object value) => new XElement(name, value);

        /// <summary>
        /// Seeds one customer, one address and order 1, reference ABCDEF, at the given state. The
        /// order has one row: 2 × Kubek at 12.30 gross. The paid total is 2 × 12.30 + 10.00
        /// shipping = 34.60.
        /// </summary>
        private void ShopOrder(long state)
        {
            server.Add("customers", Entity("customer", E("is_guest", 0), E("firstname", "Jan"), E("lastname", "Nowak")));
            server.Add("addresses", Entity("address", E("id_customer", 1), E("address1", "Długa 1"), E("city", "Kraków")));
            server.Add("orders", Entity("order", E("id_address_delivery", 1), E("id_address_invoice", 1), E("id_customer", 1), E("id_carrier", 1), E("current_state", state),
                E("reference", "ABCDEF"), E("total_paid_tax_incl", "34.60"), E("total_shipping_tax_incl", "10.00"), E("total_shipping_tax_excl", "8.13")));
            server.Add("order_details", Entity("order_detail", E("id_order", 1), E("product_id", 5), E("product_attribute_id", 0), E("product_name", "Kubek"), E("product_reference", "KUBEK"),
                E("product_quantity", 2), E("unit_price_tax_incl", "12.30"), E("unit_price_tax_excl", "10.00")));
        }

        [Fact]
        public void ReceiveOrders_CreatesTheOrdersOfTheDownloadedStatusesAsLinkedErpOrders()
        {
            // Only shop state "2" is mapped for download through StatusPrzed. That entry and the
            // "Nowe" entry decide which orders the job picks up.
            Add(new SysZewnStatus { SystemZewn = shop, StatusZewn = "Płatność zaakceptowana", Pobieranie = true, StatusPrzed = "2" });
            Add(new SysZewnStatus { SystemZewn = shop, StatusZewn = "Nowe", Pobieranie = true, StatusPrzed = "Nowe" });
            session.Save();
            ShopOrder(2);
            // This second order is at state 5, which is not downloaded. Its detail row carries
            // id_order 1, so the TALERZ line is joined to order 1, not to this order.
            server.Add("orders", Entity("order", E("id_address_delivery", 1), E("id_address_invoice", 1), E("id_customer", 1), E("current_state", 5), E("reference", "WYSLANE")));
            server.Add("order_details", Entity("order_detail", E("id_order", 1), E("product_id", 6), E("product_reference", "TALERZ"), E("product_quantity", 3)));
            Add(new Towar { Kod = "KUBEK", Nazwa = "Kubek" });
            Add(new Towar { Kod = "TALERZ", Nazwa = "Talerz" });
            session.Save();

            Client().ReceiveOrders();

            var order = HandelModule.GetInstance(login.CreateSession()).DokHandlowe.OfType<DokumentHandlowy>().Single();
            // The ERP order takes its number from the shop reference, its external status from
            // current_state and its delivery from id_carrier.
            Assert.Equal(("ABCDEF", KategoriaHandlowa.ZamowienieOdbiorcy, "2", "1"), (order.Numer, order.Kategoria, order.StatusZewn, order.DostawaZewn));
            Assert.Equal("1", CoreModule.GetInstance(order.Session).RelacjeZewn.WgSystemZewn[shop, order.Guid].Single().ZapisZewn);
            // Rows are matched to ERP products by product_reference. Order 1 therefore gets KUBEK
            // × 2 and TALERZ × 3.
            Assert.Equal(new[] { ("KUBEK", 2m), ("TALERZ", 3m) }, order.Pozycje.Select(p => (p.Towar.Kod, p.Ilosc)));
        }

        [Fact]
        public void UpdateOrders_SendsCarrierTrackingRowsTotalsAndTheNewStateToTheShop()
        {
            ShopOrder(2);
            server.Add("order_invoices", Entity("order_invoice", E("id_order", 1), E("total_paid_tax_incl", "34.60")));
            server.Add("order_payments", Entity("order_payment", E("order_reference", "ABCDEF"), E("amount", "34.60")));
            server.Add("order_carriers", Entity("order_carrier", E("id_order", 1), E("id_carrier", 1)));
            // The ERP order carries state 4, carrier 3, tracking PL123, and one row of 3 × Kubek
            // linked to shop product 5. Each of these is expected to appear in the shop.
            var order = Add(new DokumentHandlowy { Numer = "ABCDEF", Kategoria = KategoriaHandlowa.ZamowienieOdbiorcy, StatusZewn = "4", DostawaZewn = "3", ListPrzewozowy = "PL123" });
            Add(new PozycjaDokHandlowego { Dokument = order, Towar = Linked("KUBEK", "Kubek", 5), Ilosc = 3.00m });
            Add(new RelacjaZewn { SystemZewn = shop, ZapisTabela = "DokHandlowe", Zapis = order.Guid, ZapisZewn = "1" });
            foreach (var action in new[] { "UpdateShipmentInfo", "UpdateOrder", "UpdateStatus" })
                Task(order.Guid, "DokHandlowe", action);
            session.Save();

            // Three tasks for one order count as one updated order.
            Assert.Equal(1, Client().UpdateOrders());

            Assert.Equal(("3", "PL123"), ((string)server.All("order_carriers").Single().Element("id_carrier"), (string)server.All("order_carriers").Single().Element("tracking_number")));
            Assert.Equal("4", (string)server.All("order_histories").Single().Element("id_order_state"));
            var shopOrder = server.All("orders").Single();
            // The new total is 3 × 12.30 + 10.00 shipping = 46.90. The same figure has to reach
            // the invoice and the payment too.
            Assert.Equal(("4", 46.90m), ((string)shopOrder.Element("current_state"), (decimal)shopOrder.Element("total_paid_tax_incl")));
            Assert.Equal(46.90m, (decimal)server.All("order_invoices").Single().Element("total_paid_tax_incl"));
            Assert.Equal(46.90m, (decimal)server.All("order_payments").Single().Element("amount"));
            Assert.Equal(3, (int)server.All("order_details").Single().Element("product_quantity"));
            Assert.Empty(Tasks());
        }

        [Fact]
        public void ConnectDialogs_ListNoPaymentMethodsAndTheCarriers_StoreTheChosenCarrierOnTheElement()
        {
            server.Add("carriers", Entity("carrier", E("name", "Kurier")));
            server.Add("carriers", Entity("carrier", E("name", "Paczkomat")));
            var element = Element("Kurier DPD", RodzajElementuESklepu.Inny);
            session.Save();
            // The dialogs read the shop and the element from the context, so both are set before
            // the dialogs are built.
            var context = new Context(session);
            context.Set(shop);
            context.Set(element.Element);
            context.Set(new Soneta.Kasa.SposobZaplaty());

            // The PrestaShop client offers no payment methods, so the payment dialog's list is
            // empty.
            Assert.Empty((string[])new ConnectPayments(context).GetListPaymentMethod());
            var dialog = new ConnectShippingMethods(context);
            var methods = (string[])dialog.GetListShippingMethod();
            // Each entry reads "id - name". The worker takes the id part of the chosen entry and
            // stores it as the element's external id.
            Assert.Equal(new[] { "1 - Kurier", "2 - Paczkomat" }, methods);
            dialog.ShippingMethod = methods[1];
            context.Set(dialog);
            // The handler is a non-public instance method. It is invoked by reflection, the way
            // the host calls it once the user has accepted the dialog.
            typeof(ConnectShippingMethodWorker).GetMethod("ConnectShippingMethod", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(new ConnectShippingMethodWorker(context), null);

            Assert.Equal("2", element.ElementZewn);
        }

        [Fact]
        public void ConnectProducts_PagesTheShopsProductsAndAddsRepointsOrRemovesTheLinksOnCommit()
        {
            foreach (var name in new[] { "Kubek", "Talerz", "Miska" })
                server.Add("products", Entity("product", Name(name), E("ean13", "590" + name.Length)));
            var kubek = Linked("KUBEK", "Kubek", 1);
            var talerz = Add(new Towar { Kod = "TALERZ", Nazwa = "Talerz" });
            Linked("MISKA", "Miska", 3);
            // A page size of 3 fits all three shop products on the first page.
            shop.Config.IloscMapowanychTowarow = 3;
            session.Save();

            var dialog = new ConnectProducts(new ShopFactory().Create(shop));
            // Linked products show their ERP code, and Talerz has no link yet, so its entry ends
            // in a space.
            Assert.Equal(new[] { "Kubek KUBEK", "Talerz ", "Miska MISKA" }, dialog.CurrentList.Select(m => $"{m.ExternalName} {m.InternalProduct?.Kod}"));
            // A full page does not show that nothing follows, so loading the next page stays
            // enabled.
            Assert.False(dialog.IsDownloadNextDisabled());
            dialog.CurrentList[1].InternalProduct = talerz;
            dialog.CurrentList[2].InternalProduct = null;
            // Both commit hooks are called in the host's order. After them, Talerz's link is added
            // and Miska's link is removed.
            dialog.OnCommitting(null);
            dialog.OnCommitted(null);

            var relations = CoreModule.GetInstance(login.CreateSession()).RelacjeZewn.WgSystemZewn[shop].OrderBy(r => r.ZapisZewn);
            // The relations are ordered by external id: 1 stays on Kubek, 2 now points at Talerz,
            // and 3 is gone.
            Assert.Equal(new[] { ("1", kubek.Guid), ("2", talerz.Guid) }, relations.Select(r => (r.ZapisZewn, r.Zapis)));
        }

        [Fact]
        public void AddProductToTellatro_CreatesTheLinkedErpProductFromTheShopsProduct()
        {
            server.Add("products", Entity("product", Name("Kubek")));
            server.Add("products", Entity("product", Name("Dzbanek"), E("reference", "DZBANEK"), E("ean13", "5901234123457"), InHome()));

            // The ERP product takes its code from the shop reference, its name from the
            // default-language name, and its EAN from ean13. It is then linked to shop id 2.
            var guid = Client().AddProductToTellatro("2");

            var towar = TowaryModule.GetInstance(login.CreateSession()).Towary[guid];
            Assert.Equal(("DZBANEK", "Dzbanek", "5901234123457"), (towar.Kod, towar.Nazwa, towar.EAN));
            Assert.Equal("2", CoreModule.GetInstance(towar.Session).RelacjeZewn.WgSystemZewn[shop, guid].Single().ZapisZewn);
        }

        [Fact]
        public void InpostPoint_MissingPointGivesNoPoint()
        {
            server.Points[7] = new XElement("point", new XElement("name", "KRA01M"), new XElement("city", "Kraków"));
            var factory = new InpostSensbitFactory(server.Url, "token", "", "");

            // The point lookup returns the point seeded for order 7. For an order with no point,
            // it returns null instead of throwing.
            Assert.Equal("KRA01M", factory.GetPointByOrder(7).point.name);
            Assert.Null(factory.GetPointByOrder(8));
        }
    }
}
