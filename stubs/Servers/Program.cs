// Stand-ins for outside servers: the console entry. Starts every stand-in on 127.0.0.1, prints
// their base URLs and serves until Enter is pressed or the input ends.
//   Servers [port] [remote data file] [--shoper|--woocommerce|--magento|--presta <data file> ...]
// Each shop option starts that shop's stand-in filled from its data file (see ShoperServer.Load,
// WooCommerceServer.Load, MagentoServer, PrestaShopServer.Load); the Shoper file's root holds Port,
// ClientId and ClientSecret.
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
            var shoper = Option(ref args, "--shoper");
            if (shoper != null)
            {
                var shop = XDocument.Load(shoper).Root;
                var server = new ShoperServer((string)shop.Attribute("ClientId"), (string)shop.Attribute("ClientSecret"), (int?)shop.Attribute("Port") ?? 0);
                server.Load(shop);
                Console.WriteLine("shoper " + server.Url);
            }
            var woocommerce = Option(ref args, "--woocommerce");
            if (woocommerce != null) Console.WriteLine("woocommerce " + WooCommerceServer.Load(woocommerce).Url);
            var magento = Option(ref args, "--magento");
            if (magento != null)
            {
                // The Magento shop: the data file's root holds User, Password and Port, its children
                // the shop's data (see MagentoServer).
                var shop = XDocument.Load(magento).Root;
                Console.WriteLine("magento " + new MagentoServer((string)shop.Attribute("User"), (string)shop.Attribute("Password"), (int?)shop.Attribute("Port") ?? 0, shop).Url);
            }
            var presta = Option(ref args, "--presta");
            if (presta != null) Console.WriteLine("prestashop " + PrestaShopServer.Load(presta).Url);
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

        /// <summary>The file named after an option such as --shoper, taken out of the arguments; null without it.</summary>
        private static string Option(ref string[] args, string name)
        {
            int at = Array.IndexOf(args, name);
            if (at < 0) return null;
            var value = args[at + 1];
            args = args.Take(at).Concat(args.Skip(at + 2)).ToArray();
            return value;
        }
    }
}
