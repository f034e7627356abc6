// Stand-in for the Shoper shop's REST API (/webapi/rest/): a token from `auth` for the right client
// id and secret, then, with that bearer token, lists (page, limit, filters), reads, creates (ids
// assigned here), changes and deletes of the resources that the e-Sklepy client calls, the category
// tree computed from the categories' parents, product stocks and parcels (one per order); a product code
// held by another product and an image file that is not an image are refused. Data in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Servers
{
    public class ShoperServer : IDisposable
    {
        /// <summary>The id field of each resource.</summary>
        private static readonly Dictionary<string, string> Keys = new Dictionary<string, string>
        {
            ["products"] = "product_id", ["categories"] = "category_id", ["producers"] = "producer_id",
            ["attribute-groups"] = "attribute_group_id", ["attributes"] = "attribute_id", ["product-images"] = "gfx_id",
            ["orders"] = "order_id", ["order-products"] = "id", ["statuses"] = "status_id", ["parcels"] = "parcel_id",
            ["payments"] = "payment_id", ["shippings"] = "shipping_id",
        };

        private readonly HttpListener listener = new HttpListener();
        private readonly string clientId, clientSecret;
        private readonly HashSet<string> tokens = new HashSet<string>();
        private readonly Dictionary<string, List<JObject>> data = Keys.Keys.ToDictionary(k => k, k => new List<JObject>());
        private readonly Dictionary<string, int> lastIds = new Dictionary<string, int>();

        public ShoperServer(string clientId, string clientSecret, int port = 0)
        {
            this.clientId = clientId;
            this.clientSecret = clientSecret;
            Url = HttpServer.Start(listener, port, "", Handle);
        }

        /// <summary>The shop's address, as the shop's configuration gives it (Serwer).</summary>
        public string Url { get; }

        /// <summary>The resource's items (JSON objects), as stored.</summary>
        public List<JObject> this[string resource] { get { lock (data) return data[resource].ToList(); } }

        /// <summary>Stores an item, assigning its id when it has none; returns the id.</summary>
        public int Add(string resource, JObject item)
        {
            lock (data)
            {
                var key = Keys[resource];
                lastIds.TryGetValue(resource, out int last);
                int id = item[key] == null || item[key].Type == JTokenType.Null ? last + 1 : (int)item[key];
                lastIds[resource] = Math.Max(last, id);
                item[key] = id;
                if (resource == "products" && item["stock"] is JObject stock && stock["stock_id"] == null) stock["stock_id"] = id;
                data[resource].Add(item);
                return id;
            }
        }

        /// <summary>Fills the server from a data file: each element is an item of the resource that it
        /// names, written as JSON in its text (e.g. &lt;products&gt;{"code":"A1", ...}&lt;/products&gt;).</summary>
        public void Load(System.Xml.Linq.XElement root)
        {
            foreach (var element in root.Elements()) Add(element.Name.LocalName, JObject.Parse(element.Value));
        }

        private void Handle(HttpListenerContext context)
        {
            var request = context.Request;
            var path = request.Url.AbsolutePath.Trim('/').Split('/');
            string body;
            using (var reader = new StreamReader(request.InputStream)) body = reader.ReadToEnd();
            if (path.Length < 3 || path[0] != "webapi" || path[1] != "rest") { Error(context, 404, "not_found", "Unknown path"); return; }
            string resource = path[2], id = path.Length > 3 ? path[3] : null;

            if (resource == "auth" && request.HttpMethod == "POST")
            {
                var form = HttpUtility.ParseQueryString(body);
                if (form["client_id"] != clientId || form["client_secret"] != clientSecret) { Error(context, 401, "unauthorized_client", "Invalid client credentials"); return; }
                var token = Guid.NewGuid().ToString("N");
                lock (tokens) tokens.Add(token);
                // The token stays valid for the whole life of this stub, even though expires_in
                // reports thirty days; the shop itself stops accepting a token once that time has
                // passed.
                Json(context, 200, new JObject { ["access_token"] = token, ["expires_in"] = 2592000, ["token_type"] = "bearer" });
                return;
            }
            var authorization = request.Headers["Authorization"] ?? "";
            lock (tokens)
                if (!authorization.StartsWith("Bearer ") || !tokens.Contains(authorization.Substring(7))) { Error(context, 401, "unauthorized_client", "Invalid access token"); return; }

            lock (data)
            {
                if (resource == "categories-tree") { Json(context, 200, Tree(0)); return; }
                if (resource == "product-stocks" && request.HttpMethod == "PUT")
                {
                    var stock = data["products"].Select(p => p["stock"] as JObject).FirstOrDefault(s => (string)s?["stock_id"] == id);
                    if (stock == null) { Error(context, 404, "object_not_found", "Object does not exist"); return; }
                    stock.Merge(JObject.Parse(body));
                    Json(context, 200, true);
                    return;
                }
                if (!data.TryGetValue(resource, out var items)) { Error(context, 404, "not_found", "Unknown resource"); return; }
                var key = Keys[resource];
                var item = id == null ? null : items.FirstOrDefault(i => (string)i[key] == id);
                if (id != null && item == null) { Error(context, 404, "object_not_found", "Object does not exist"); return; }
                switch (request.HttpMethod)
                {
                    case "GET" when id != null:
                        Json(context, 200, item);
                        break;
                    case "GET":
                        var filters = request.QueryString["filters"] == null ? new JObject() : JObject.Parse(request.QueryString["filters"]);
                        var found = items.Where(i => filters.Properties().All(f => (string)i[f.Name] == (string)f.Value)).ToList();
                        // The limit is used exactly as given, while the shop caps a page at 50
                        // items.
                        int limit = int.Parse(request.QueryString["limit"] ?? "10"), page = int.Parse(request.QueryString["page"] ?? "1");
                        Json(context, 200, new JObject
                        {
                            ["count"] = found.Count.ToString(), ["pages"] = (found.Count + limit - 1) / limit, ["page"] = page,
                            ["list"] = new JArray(found.Skip((page - 1) * limit).Take(limit)),
                        });
                        break;
                    case "POST":
                        var added = JObject.Parse(body);
                        if (resource == "products" && items.Any(p => (string)p["code"] == (string)added["code"])) { Error(context, 400, "validation", "'code': product code already exists"); return; }
                        if (resource == "attribute-groups" && added["active"]?.Type == JTokenType.Boolean) added["active"] = (bool)added["active"] ? 1 : 0; // the shop keeps the flag as a number
                        if (resource == "product-images" && !new[] { ".jpg", ".jpeg", ".png", ".gif" }.Contains(Path.GetExtension((string)added["file"] ?? "").ToLowerInvariant())) { Error(context, 400, "validation", "'file': not an image"); return; }
                        if (resource == "parcels")
                        {
                            if (!data["orders"].Any(o => (string)o["order_id"] == (string)added["order_id"])) { Error(context, 404, "object_not_found", "Order does not exist"); return; }
                            if (items.Any(p => (string)p["order_id"] == (string)added["order_id"])) { Error(context, 400, "validation", "All products has been already sent"); return; }
                        }
                        added.Remove(key);
                        Json(context, 200, Add(resource, added));
                        break;
                    case "PUT" when item != null:
                        var changes = JObject.Parse(body);
                        changes.Remove(key);
                        if (resource == "products" && changes["code"] != null && items.Any(p => p != item && (string)p["code"] == (string)changes["code"])) { Error(context, 400, "validation", "'code': product code already exists"); return; }
                        item.Merge(changes, new JsonMergeSettings { MergeArrayHandling = MergeArrayHandling.Replace });
                        Json(context, 200, true);
                        break;
                    case "DELETE" when item != null:
                        items.Remove(item);
                        Json(context, 200, true);
                        break;
                    default:
                        Error(context, 405, "method_not_allowed", request.HttpMethod);
                        break;
                }
            }
        }

        /// <summary>The categories under a parent (0: the top level), as the category tree gives them.</summary>
        private JArray Tree(int parent) => new JArray(data["categories"]
            .Where(c => ((int?)c["parent_id"] ?? 0) == parent)
            .Select(c => new JObject { ["id"] = (int)c["category_id"], ["children"] = Tree((int)c["category_id"]) }));

        private static void Json(HttpListenerContext context, int status, JToken value) =>
            HttpServer.Reply(context, status, "application/json", value.ToString(Formatting.None));

        private static void Error(HttpListenerContext context, int status, string error, string description) =>
            Json(context, status, new JObject { ["error"] = error, ["error_description"] = description });

        public void Dispose() => listener.Close();
    }
}
