// Stand-in for the PrestaShop webservice (/api/... in XML, the webservice key as the HTTP Basic user)
// and the shop's InPost module (the parcel locker of an order). It keeps the resources in memory as
// their XML elements, assigns their ids, and answers the calls of the add-on's client: lists with
// display=full, filter[field]=[value|value], sort=[field_ASC|DESC] and limit=offset,count; one item by
// id (404 when unknown); POST (201 with the stored entity), PUT and DELETE; multipart image upload and
// delete under images/products/{id}. As the shop does, a new product gets its stock_available, a new
// order history sets the order's current_state, and an order's rows are read from its order_details.
// A wrong key gets 401 with error code 18.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Linq;

namespace Servers
{
    public sealed class PrestaShopServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly string key;
        private readonly Dictionary<string, List<XElement>> resources = new Dictionary<string, List<XElement>>();
        private readonly Dictionary<string, long> lastIds = new Dictionary<string, long>();

        public PrestaShopServer(string key, int port = 0)
        {
            this.key = key;
            Url = HttpServer.Start(listener, port, "", Handle);
        }

        /// <summary>A server filled from a data file: root attributes Key and Port, one element per resource
        /// (e.g. &lt;products&gt;) holding its entities.</summary>
        public static PrestaShopServer Load(string file)
        {
            var data = XDocument.Load(file).Root;
            var server = new PrestaShopServer((string)data.Attribute("Key"), (int?)data.Attribute("Port") ?? 0);
            foreach (var resource in data.Elements())
                foreach (var entity in resource.Elements()) server.Add(resource.Name.LocalName, entity);
            return server;
        }

        /// <summary>The shop's address (its webservice is under api/).</summary>
        public string Url { get; }

        /// <summary>Parcel lockers chosen for orders, by order id (&lt;point&gt; elements).</summary>
        public Dictionary<long, XElement> Points { get; } = new Dictionary<long, XElement>();

        /// <summary>Stores an entity of a resource as a POST does (an id it holds is kept) and returns it.</summary>
        public XElement Add(string resource, XElement entity)
        {
            lock (resources)
            {
                var stored = new XElement(entity);
                long id = long.TryParse((string)stored.Element("id"), out var given) && given > 0 ? given : Last(resource) + 1;
                lastIds[resource] = Math.Max(Last(resource), id);
                stored.Element("id")?.Remove();
                stored.AddFirst(new XElement("id", id));
                Resource(resource).Add(stored);
                if (resource == "products")
                    Add("stock_availables", new XElement("stock_available", new XElement("id_product", id), new XElement("id_product_attribute", 0),
                        new XElement("quantity", 0), new XElement("depends_on_stock", 0), new XElement("out_of_stock", 2)));
                if (resource == "order_histories")
                    Find("orders", (long)stored.Element("id_order"))?.SetElementValue("current_state", (string)stored.Element("id_order_state"));
                return stored;
            }
        }

        /// <summary>The stored entities of a resource, as the webservice lists them.</summary>
        public List<XElement> All(string resource)
        {
            lock (resources) return Resource(resource).Select(Read(resource)).ToList();
        }

        public XElement Find(string resource, long id) => Resource(resource).FirstOrDefault(e => (long)e.Element("id") == id);

        public void Dispose() => listener.Close();

        private long Last(string resource) => lastIds.TryGetValue(resource, out var id) ? id : 0;

        private List<XElement> Resource(string resource) =>
            resources.TryGetValue(resource, out var list) ? list : resources[resource] = new List<XElement>();

        private static string Singular(string resource) =>
            resource.EndsWith("ies") ? resource.Substring(0, resource.Length - 3) + "y"
            : resource.EndsWith("sses") ? resource.Substring(0, resource.Length - 2) : resource.TrimEnd('s');

        /// <summary>The entity as read: an order with its rows taken from its order_details.</summary>
        private Func<XElement, XElement> Read(string resource) => entity =>
        {
            var copy = new XElement(entity);
            if (resource != "orders") return copy;
            copy.Element("associations")?.Remove();
            var fields = new[] { "product_id", "product_attribute_id", "product_quantity", "product_name", "product_reference", "product_ean13", "product_price", "unit_price_tax_incl", "unit_price_tax_excl" };
            var rows = Resource("order_details").Where(d => (string)d.Element("id_order") == (string)entity.Element("id"))
                .Select(d => new XElement("order_row", new XElement("id", (string)d.Element("id")), d.Elements().Where(e => fields.Contains(e.Name.LocalName))));
            copy.Add(new XElement("associations", new XElement("order_rows", rows)));
            return copy;
        };

        private void Handle(HttpListenerContext context)
        {
            var request = context.Request;
            var path = request.Url.AbsolutePath.Trim('/').Split('/');
            if (path[0] == "module")
            {
                // The InPost module: the point of an order, 404 when none was chosen.
                long.TryParse(request.QueryString["id_order"], out var order);
                lock (resources)
                    if (Points.TryGetValue(order, out var point)) Reply(context, 200, new XElement("prestashop", point));
                    else Reply(context, 404, Error(404, "Brak punktu"));
                return;
            }
            var header = request.Headers["Authorization"] ?? "";
            var user = header.StartsWith("Basic ") ? Encoding.UTF8.GetString(Convert.FromBase64String(header.Substring(6))).Split(':')[0] : request.QueryString["ws_key"];
            if (path[0] != "api" || user != key)
            {
                Reply(context, 401, Error(18, "Invalid authentication key"));
                return;
            }
            string body;
            using (var reader = new StreamReader(request.InputStream, Encoding.UTF8)) body = reader.ReadToEnd();
            lock (resources)
            {
                if (path.Length > 3 && path[1] == "images" && path[2] == "products")
                    Image(context, request.HttpMethod, long.Parse(path[3]), path.Length > 4 ? long.Parse(path[4]) : 0, body);
                else if (path.Length > 1)
                    Entity(context, request.HttpMethod, path[1], path.Length > 2 ? long.Parse(path[2]) : 0, body);
                else
                    Reply(context, 404, Error(404, "Nie ma takiego zasobu"));
            }
        }

        private void Entity(HttpListenerContext context, string method, string resource, long id, string body)
        {
            var element = Singular(resource);
            var found = id > 0 ? Find(resource, id) : null;
            if (id > 0 && found == null)
            {
                Reply(context, 404, Error(87, $"Brak {element} o id {id}"));
                return;
            }
            var sent = method == "POST" || method == "PUT" ? XElement.Parse(body).Element(element) : null;
            if (sent == null && (method == "POST" || method == "PUT"))
            {
                Reply(context, 400, Error(32, $"Brak elementu {element}"));
                return;
            }
            switch (method)
            {
                case "GET" when id > 0:
                    Reply(context, 200, new XElement("prestashop", Read(resource)(found)));
                    break;
                case "GET":
                    Reply(context, 200, new XElement("prestashop", new XElement(resource, List(resource, context.Request.QueryString))));
                    break;
                case "POST":
                    sent.Element("id")?.Remove();
                    Reply(context, 201, new XElement("prestashop", Read(resource)(Add(resource, sent))));
                    break;
                case "PUT" when id > 0:
                    sent.SetElementValue("id", id);
                    sent = new XElement(sent);
                    Resource(resource)[Resource(resource).IndexOf(found)] = sent;
                    Reply(context, 200, new XElement("prestashop", Read(resource)(sent)));
                    break;
                case "DELETE" when id > 0:
                    Resource(resource).Remove(found);
                    if (resource == "products")
                        Resource("stock_availables").RemoveAll(s => (long)s.Element("id_product") == id);
                    Reply(context, 200, new XElement("prestashop"));
                    break;
                default:
                    Reply(context, 405, Error(405, "Niedozwolona metoda"));
                    break;
            }
        }

        /// <summary>filter[field]=[a|b] keeps entities whose field is one of the values; sort=[field_ASC]
        /// or [field_DESC]; limit=offset,count or count.</summary>
        private IEnumerable<XElement> List(string resource, System.Collections.Specialized.NameValueCollection query)
        {
            IEnumerable<XElement> list = Resource(resource).Select(Read(resource));
            foreach (var name in query.AllKeys.Where(k => k != null && k.StartsWith("filter[")))
            {
                var field = name.Substring(7).TrimEnd(']');
                var values = query[name].Trim('[', ']').Split('|');
                list = list.Where(e => values.Contains((string)e.Element(field)));
            }
            var sort = query["sort"]?.Trim('[', ']');
            if (!string.IsNullOrEmpty(sort))
            {
                var field = sort.Substring(0, sort.LastIndexOf('_'));
                Func<XElement, decimal> by = e => decimal.TryParse((string)e.Element(field), out var v) ? v : 0;
                list = sort.EndsWith("_DESC") ? list.OrderByDescending(by) : list.OrderBy(by);
            }
            var limit = query["limit"]?.Split(',');
            if (limit != null)
            {
                list = list.Skip(limit.Length > 1 ? int.Parse(limit[0]) : 0).Take(int.Parse(limit.Last()));
            }
            return list.ToList();
        }

        /// <summary>POST images/products/{product} with the multipart part "image" adds an image to the
        /// product's associations; DELETE images/products/{product}/{image} removes it.</summary>
        private void Image(HttpListenerContext context, string method, long productId, long imageId, string body)
        {
            var product = Find("products", productId);
            var images = product?.Element("associations")?.Element("images");
            if (product != null && images == null)
            {
                if (product.Element("associations") == null) product.Add(new XElement("associations"));
                product.Element("associations").Add(images = new XElement("images"));
            }
            var image = images?.Elements("image").FirstOrDefault(i => (long)i.Element("id") == imageId);
            if (product == null || (method == "DELETE" && image == null))
                Reply(context, 404, Error(66, "Brak produktu lub zdjęcia"));
            else if (method == "POST" && body.Contains("name=\"image\""))
            {
                long id = Last("images") + 1;
                lastIds["images"] = id;
                images.Add(new XElement("image", new XElement("id", id)));
                Reply(context, 200, new XElement("prestashop", new XElement("image", new XElement("id", id), new XElement("id_product", productId))));
            }
            else if (method == "DELETE")
            {
                image.Remove();
                Reply(context, 200, new XElement("prestashop"));
            }
            else
                Reply(context, 400, Error(76, "Brak pliku zdjęcia"));
        }

        private static XElement Error(int code, string message) =>
            new XElement("prestashop", new XElement("errors", new XElement("error",
                new XElement("code", new XCData(code.ToString())), new XElement("message", new XCData(message)))));

        private static void Reply(HttpListenerContext context, int status, XElement body) =>
            HttpServer.Reply(context, status, "text/xml; charset=utf-8",
                "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n" + body.ToString(SaveOptions.DisableFormatting));
    }
}
