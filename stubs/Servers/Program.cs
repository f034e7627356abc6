// Stand-ins for outside servers: the console entry. Starts every stand-in on 127.0.0.1, prints
// their base URLs and serves until Enter is pressed or the input ends.
//   Servers [port] [remote data file] [--shoper <data file>]
// The Shoper data file: root attributes Port, ClientId and ClientSecret; its elements fill the
// Shoper stand-in (see ShoperServer.Load).
//   Servers --woocommerce <data file>   (the WooCommerce stand-in alone; see WooCommerceServer.Load)
//   Servers [port] [remote data file] [--magento <data file>]   (see MagentoServer)
//   Servers [port] [remote data file] [--presta <PrestaShop data file>]   (see PrestaShopServer.Load)
// The remote data file fills the method-invoker stand-in: its root's attributes Baza, Operator and
// Haslo are the credentials; a Row element (attribute Tabela) holds one row; a Task element
// (Tabela, Akcja, SystemZewn, Zapis) is an open synchronisation task.
using System;
using System.Linq;
using System.Threading;
using System.Xml.Linq;

namespace Servers
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int shoper = Array.IndexOf(args, "--shoper");
            var shoperData = shoper < 0 ? null : XDocument.Load(args[shoper + 1]).Root;
            if (shoper >= 0) args = args.Take(shoper).Concat(args.Skip(shoper + 2)).ToArray();
            var shoperServer = shoperData == null ? null
                : new ShoperServer((string)shoperData.Attribute("ClientId"), (string)shoperData.Attribute("ClientSecret"), (int?)shoperData.Attribute("Port") ?? 0);
            shoperServer?.Load(shoperData);
            if (shoperServer != null) Console.WriteLine("shoper " + shoperServer.Url);
            if (args.Length == 2 && args[0] == "--woocommerce")
            {
                using (var woo = WooCommerceServer.Load(args[1]))
                {
                    Console.WriteLine("woocommerce " + woo.Url);
                    if (Console.In.ReadLine() == null) Thread.Sleep(Timeout.Infinite);
                }
                return;
            }
            int m = Array.IndexOf(args, "--magento");
            if (m >= 0)
            {
                // The Magento shop: the data file's root holds User, Password and Port, its children
                // the shop's data (see MagentoServer).
                var shop = XDocument.Load(args[m + 1]).Root;
                var magento = new MagentoServer((string)shop.Attribute("User"), (string)shop.Attribute("Password"), (int?)shop.Attribute("Port") ?? 0, shop);
                Console.WriteLine("magento " + magento.Url);
                args = args.Take(m).Concat(args.Skip(m + 2)).ToArray();
            }
            int at = Array.IndexOf(args, "--presta");
            var presta = at < 0 ? null : PrestaShopServer.Load(args[at + 1]);
            if (presta != null) Console.WriteLine("prestashop " + presta.Url);
            if (at >= 0) args = args.Take(at).Concat(args.Skip(at + 2)).ToArray();
            int port = args.Length > 0 ? int.Parse(args[0]) : 0;
            var data = args.Length > 1 ? XDocument.Load(args[1]).Root : new XElement("Remote");
            using (var invoker = new MethodInvokerServer((string)data.Attribute("Baza"), (string)data.Attribute("Operator"), (string)data.Attribute("Haslo"), port))
            {
                foreach (var row in data.Elements("Row")) invoker.AddRow((string)row.Attribute("Tabela"), row.Elements().Single());
                foreach (var task in data.Elements("Task"))
                    invoker.AddTask((string)task.Attribute("Tabela"), (string)task.Attribute("Akcja"), (string)task.Attribute("SystemZewn"), (string)task.Attribute("Zapis"));
                Console.WriteLine("method-invoker " + invoker.Url);
                if (Console.In.ReadLine() == null) Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
