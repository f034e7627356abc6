using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Servers;
using Soneta.Business;
using Soneta.Core;
using Soneta.Core.Enums;
using tellatro.e_Sklepy;
using tellatro.e_Sklepy.Workers;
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
        /// <summary>
        /// xUnit builds a new class instance for each test, so each test adds its shop rows to its
        /// own session.
        /// </summary>
        private readonly Session session = new Login().CreateSession();

        public ESklepyTests()
        {
            TestHost.Start();
            // WaitTime is static, so setting it to zero here also holds for the other tests in the
            // process.
            ShoperApiHelper.WaitTime = 0;
        }

        /// <summary>
        /// The Serwer path ends in the shop's symbol, so the server address each client derives can
        /// be told apart in the assertions.
        /// </summary>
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
            // A blocked shop of a supported kind, which the expected client list leaves out.
            AddShop("STARY", RodzajESklepu.WooCommerce, blokada: true);
            // An integration system rather than an e-shop, which must give no client either.
            session.AddRow(new Soneta.Core.SystemZewn { Symbol = "CENTRALA", Typ = TypSystemuZewn.Integracja });

            var clients = new ExternalSystems(session).SystemZewns;

            // Of the seven rows, four give clients, in the order they were added: GETIT has no
            // client kind (see the last assertion), STARY is blocked and CENTRALA is not a shop.
            Assert.Equal(new[] { ("SHOPER", typeof(ShoperSystemZewn)), ("WOO", typeof(WooCommerceSystemZewn)), ("PRESTA", typeof(PrestaSystemZewn)), ("MAGENTO", typeof(MagentoSystemZewn)) },
                clients.Select(c => (c.System.Symbol, c.GetType())));
            Assert.Equal(new[] { "http://127.0.0.1:1/SHOPER/webapi/rest/", "http://127.0.0.1:1/WOO", "http://127.0.0.1:1/PRESTA/api/", "http://127.0.0.1:1/MAGENTO/" },
                clients.Select(c => c.Credentials.Server));
            Assert.Null(new ShopFactory().Create((SystemZewnESklep)CoreModule.GetInstance(session).SystemyZewn.WgSymbol["GETIT"]));
        }

        /// <summary>
        /// Uses the same login and password that ShoperServer is built with below, so calls to that
        /// server authenticate.
        /// </summary>
        private SystemZewnESklep AddShoper(string symbol, string url)
        {
            var shop = AddShop(symbol, RodzajESklepu.NoveosShop);
            shop.Config.Serwer = url;
            shop.Config.Login = "klient";
            shop.Config.Haslo = "sekret";
            return shop;
        }

        [Fact]
        public void ShopCallsAreLoggedInTheSettingsFolderWhichAShareNamesAndAFullLogIsEmptiedFirst()
        {
            var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            var log = Path.Combine(Directory.CreateDirectory(folder).FullName, "e-sklepy.log");
            // Fills the log to 52428800 bytes before the first call; the length check after the
            // call expects that full log to have been emptied before the new entries were written.
            using (var full = File.Create(log))
                full.SetLength(52428800);
            var settings = (CoreModule.ConfigNode.SklepyInternetoweSettingsLeaf)CoreModule.GetInstance(session).Config.SklepyInternetoweSettings;
            settings.ZapisujLogi = true;
            // The folder as a share's path, \\name\folder.
            settings.ŚcieżkaDoPlikuZLogami = @"\" + folder.Replace('/', '\\');
            try
            {
                using (var server = new ShoperServer("klient", "sekret"))
                {
                    server.Add("payments", new JObject { ["name"] = "Przelew" });
                    var shop = AddShoper("LOGI", server.Url);
                    // This single call is enough to write the request and response entries that
                    // the next assertions read.
                    Assert.Equal("Przelew", new ShopFactory().Create(shop).GetPaymentMethods().Single().Name);
                    var text = File.ReadAllText(log);
                    Assert.True(text.Length < 10000, text.Length.ToString());
                    Assert.Contains("SHOPER - RESPONSE MESSAGE:", text);

                    // A folder of backslashes alone names no folder: nothing is written, not even at the root.
                    settings.ŚcieżkaDoPlikuZLogami = @"\";
                    // A new client is made so that it reads the changed folder setting.
                    new ShopFactory().Create(shop).GetPaymentMethods();
                    Assert.False(File.Exists(@"\e-sklepy.log"));
                }
            }
            finally
            {
                // Runs even when an assertion fails, so logging is switched off and the temporary
                // folder is removed.
                settings.ZapisujLogi = false;
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void AShopAnsweringWithAnotherErrorStatusIsNotConnected()
        {
            // Port 0 lets the system pick a free port; the shop URL reads the port back from
            // LocalEndpoint.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            // Every call is refused with 429 Too Many Requests and a JSON body.
            Task.Run(() =>
            {
                // Accepts one connection, reads the request once without parsing it, and answers
                // with 429.
                using (var client = listener.AcceptTcpClient())
                {
                    var stream = client.GetStream();
                    stream.Read(new byte[65536], 0, 65536);
                    var body = "{\"error\":\"too_many_requests\"}";
                    // Content-Length is body.Length, which is also its byte count, because the
                    // body is ASCII.
                    var reply = Encoding.ASCII.GetBytes($"HTTP/1.1 429 Too Many Requests\r\nContent-Type: application/json\r\nContent-Length: {body.Length}\r\nConnection: close\r\n\r\n{body}");
                    stream.Write(reply, 0, reply.Length);
                }
            });
            try
            {
                // The expected result is false: an error status other than a login failure also
                // counts as not connected.
                Assert.False(new ShopFactory().Create(AddShoper("ZAJETY", $"http://127.0.0.1:{((IPEndPoint)listener.LocalEndpoint).Port}")).CheckConnection());
            }
            finally
            {
                listener.Stop();
            }
        }

        [Fact]
        public void ShippingMethodsDialogAsksTheShopAgainAfterAFailedFetch()
        {
            using (var server = new ShoperServer("klient", "sekret"))
            {
                server.Add("shippings", new JObject { ["name"] = "Kurier" });
                var shop = AddShoper("DOSTAWY", "http://127.0.0.1:1");
                var context = new Context(session);
                context.Set(shop);
                Assert.Empty((string[])new ConnectShippingMethods(context).GetListShippingMethod());

                // The same shop row is pointed at the server, and a new dialog must ask again
                // instead of keeping the empty result; each entry has the form "shipping_id -
                // name", with the id the server assigned.
                shop.Config.Serwer = server.Url;
                Assert.Equal(new[] { server["shippings"][0]["shipping_id"] + " - Kurier" }, (string[])new ConnectShippingMethods(context).GetListShippingMethod());
            }
        }

        [Fact]
        public void OrdersActionsAreShownOnTheSalesOrdersListOnly()
        {
            // Builds a context that holds only a UI location; IsVisible is static and reads the
            // folder and the page from it.
            bool Visible(string folder, string page = null)
            {
                var context = new Context(session);
                context.Set(new UILocation { FolderNormalizedPath = folder, PageXmlName = page });
                return OrderRequestWorker.IsVisible(context);
            }

            Assert.True(Visible("Handel/Sprzedaz/ZamowieniaOdOdbiorcow"));
            // The same folder with a page name set is not visible, and neither is a missing
            // folder.
            Assert.False(Visible("Handel/Sprzedaz/ZamowieniaOdOdbiorcow", "Zamowienie"));
            Assert.False(Visible(null));
        }
    }
}
