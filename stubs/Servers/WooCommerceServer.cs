// Stand-in for a WooCommerce shop: the REST API under /wp-json/wc/v3/ (OAuth 1.0a one-legged,
// HMAC-SHA1 in the Authorization header, checked against the consumer key and secret), WordPress
// media under /wp-json/wp/v2/media (HTTP Basic) and the uploaded files under /wp-content/uploads/.
// It keeps its resources as JSON objects in memory, assigns their ids, pages lists by page and
// per_page (a page past the end is empty) and answers only the calls the e-shop add-on makes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;

namespace Servers
{
    public sealed class WooCommerceServer : IDisposable
    {
        private const string Api = "/wp-json/wc/v3/", Media = "/wp-json/wp/v2/media", Uploads = "/wp-content/uploads/";
        private readonly HttpListener listener = new HttpListener();
        private readonly string key, secret, user, password;
        private readonly object sync = new object();
        private int lastId;

        /// <summary>Resources by collection path: "products", "products/categories", "products/7/variations",
        /// "products/attributes/3/terms", "orders", "payment_gateways", "shipping_methods", "media".</summary>
        public readonly Dictionary<string, List<JObject>> Collections = new Dictionary<string, List<JObject>>();
        /// <summary>Uploaded media files by path under /wp-content/uploads/.</summary>
        public readonly Dictionary<string, byte[]> Files = new Dictionary<string, byte[]>();

        public WooCommerceServer(string key, string secret, string user, string password, int port = 0)
        {
            this.key = key;
            this.secret = secret;
            this.user = user;
            this.password = password;
            Url = HttpServer.Start(listener, port, "", Handle);
        }

        public string Url { get; }

        public List<JObject> this[string collection] => Collections.TryGetValue(collection, out var list) ? list : Collections[collection] = new List<JObject>();

        /// <summary>Stores a resource in a collection with a new id (the id it carries is replaced,
        /// except for payment gateways and shipping methods, whose ids are names); a category
        /// without a parent gets parent 0, a top category, as the shop answers it.</summary>
        public JObject Add(string collection, JObject item)
        {
            lock (sync)
            {
                if (item["id"] == null || item["id"].Type == JTokenType.Integer) item["id"] = ++lastId;
                if (collection == "products" && item["images"] == null) item["images"] = new JArray();
                if (collection == "products/categories" && item["parent"] == null) item["parent"] = 0;
                this[collection].Add(item);
                return item;
            }
        }

        /// <summary>Stores a file as uploaded media and returns its URL.</summary>
        public string AddFile(string name, byte[] content)
        {
            lock (sync)
            {
                var path = ++lastId + "/" + name;
                Files[path] = content;
                return Url.TrimEnd('/') + Uploads + path;
            }
        }

        private void Handle(HttpListenerContext context)
        {
            var request = context.Request;
            var path = request.Url.AbsolutePath;
            if (path.StartsWith(Uploads) && Files.TryGetValue(path.Substring(Uploads.Length), out var file))
            {
                context.Response.ContentLength64 = file.Length;
                context.Response.OutputStream.Write(file, 0, file.Length);
                context.Response.Close();
                return;
            }
            byte[] body;
            using (var memory = new MemoryStream())
            {
                request.InputStream.CopyTo(memory);
                body = memory.ToArray();
            }
            int status = 200;
            JToken answer;
            lock (sync)
            {
                try
                {
                    if (path.StartsWith(Media)) answer = HandleMedia(request, path.Substring(Media.Length).Trim('/'), body);
                    else if (path.StartsWith(Api)) answer = HandleApi(request, path.Substring(Api.Length).Trim('/'), body);
                    else throw new ApiError(404, "rest_no_route", "No route was found matching the URL and request method.");
                    if (request.HttpMethod == "POST") status = 201;
                }
                catch (ApiError e)
                {
                    status = e.Status;
                    answer = new JObject { ["code"] = e.Code, ["message"] = e.Message, ["data"] = new JObject { ["status"] = e.Status } };
                }
            }
            HttpServer.Reply(context, status, "application/json; charset=UTF-8", answer.ToString(Newtonsoft.Json.Formatting.None));
        }

        private JToken HandleApi(HttpListenerRequest request, string resource, byte[] body)
        {
            CheckSignature(request);
            var parts = resource.Split('/');
            // A path ending in a number names one resource of the collection before it.
            bool single = int.TryParse(parts.Last(), out int id);
            var collection = single ? string.Join("/", parts.Take(parts.Length - 1)) : resource;
            var items = this[collection];
            var item = single ? items.FirstOrDefault(i => (int?)i["id"] == id) : null;
            if (single && item == null)
                throw new ApiError(404, "woocommerce_rest_invalid_id", "Invalid ID.");
            var json = body.Length == 0 ? new JObject() : JObject.Parse(Encoding.UTF8.GetString(body));
            switch (request.HttpMethod)
            {
                case "GET" when single:
                    return item;
                case "GET":
                    var query = request.QueryString;
                    IEnumerable<JObject> list = items;
                    if (query["status"] != null) list = list.Where(i => query["status"].Split(',').Contains((string)i["status"]));
                    int page = int.Parse(query["page"] ?? "1"), perPage = int.Parse(query["per_page"] ?? "10");
                    return new JArray(list.Skip((page - 1) * perPage).Take(perPage));
                case "POST" when !single:
                    if (collection == "products") CheckProduct(json, null);
                    json.Remove("id");
                    if (collection == "products/attributes" && json["slug"] == null) json["slug"] = "pa_" + ((string)json["name"]).ToLowerInvariant();
                    if (collection == "products/attributes" && ((string)json["slug"]).Length > "pa_".Length + 28)
                        throw new ApiError(400, "invalid_product_attribute_slug_too_long", "Slug \"" + json["slug"] + "\" is too long (28 characters max). Shorten it, please.");
                    return Add(collection, json);
                case "PUT" when single:
                    if (collection == "products") CheckProduct(json, item);
                    json.Remove("id");
                    item.Merge(json, new JsonMergeSettings { MergeArrayHandling = MergeArrayHandling.Replace });
                    return item;
                case "DELETE" when single:
                    if (request.QueryString["force"] != "true")
                        throw new ApiError(501, "woocommerce_rest_trash_not_supported", "Resources do not support trashing.");
                    items.Remove(item);
                    return item;
                default:
                    throw new ApiError(404, "rest_no_route", "No route was found matching the URL and request method.");
            }
        }

        /// <summary>A SKU is unique among products; images named by media id get that media's URL.</summary>
        private void CheckProduct(JObject product, JObject current)
        {
            var sku = (string)product["sku"];
            if (!string.IsNullOrEmpty(sku) && this["products"].Any(p => p != current && (string)p["sku"] == sku))
                throw new ApiError(400, "product_invalid_sku", "Invalid or duplicated SKU.");
            foreach (var image in product["images"]?.OfType<JObject>() ?? Enumerable.Empty<JObject>())
            {
                var media = this["media"].FirstOrDefault(m => image["id"] != null && (int)m["id"] == (int)image["id"]);
                if (image["id"] != null && media == null)
                    throw new ApiError(400, "woocommerce_product_invalid_image_id", "#" + image["id"] + " is an invalid image ID.");
                if (media != null) image["src"] = media["guid"]["raw"];
            }
        }

        /// <summary>WordPress media: POST a multipart file (with a title), DELETE with force.</summary>
        private JToken HandleMedia(HttpListenerRequest request, string resource, byte[] body)
        {
            var basic = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(user + ":" + password));
            if (request.Headers["Authorization"] != basic)
                throw new ApiError(401, "rest_cannot_create", "Sorry, you are not allowed to create posts as this user.");
            if (request.HttpMethod == "POST" && resource == "")
            {
                // The body is read as Latin-1, which keeps every byte of the file as one character.
                var text = Encoding.GetEncoding("ISO-8859-1").GetString(body);
                var boundary = "--" + Regex.Match(request.ContentType, "boundary=\"?([^\";]+)").Groups[1].Value;
                var part = text.Split(new[] { boundary }, StringSplitOptions.None).FirstOrDefault(p => p.Contains("name=\"file\""))
                           ?? throw new ApiError(400, "rest_upload_no_data", "No data supplied.");
                var name = Regex.Match(part, "filename=\"?([^\"\r\n;]+)").Groups[1].Value;
                var start = part.IndexOf("\r\n\r\n") + 4;
                var content = Encoding.GetEncoding("ISO-8859-1").GetBytes(part.Substring(start, part.Length - start - 2));
                var title = Regex.Match(text, "name=\"title\"\r\n(?:[^\r\n]+\r\n)*\r\n([^\r\n]*)").Groups[1].Value;
                var src = AddFile(name, content);
                return Add("media", new JObject { ["title"] = new JObject { ["raw"] = title }, ["slug"] = Path.GetFileNameWithoutExtension(name), ["guid"] = new JObject { ["raw"] = src, ["rendered"] = src } });
            }
            if (request.HttpMethod == "DELETE" && int.TryParse(resource, out int id))
            {
                var media = this["media"].FirstOrDefault(m => (int)m["id"] == id) ?? throw new ApiError(404, "rest_post_invalid_id", "Invalid post ID.");
                this["media"].Remove(media);
                Files.Remove(new Uri((string)media["guid"]["raw"]).AbsolutePath.Substring(Uploads.Length));
                return new JObject { ["deleted"] = true, ["previous"] = media };
            }
            throw new ApiError(404, "rest_no_route", "No route was found matching the URL and request method.");
        }

        /// <summary>OAuth 1.0a: the signature base string is the method, the URL without its query
        /// and the sorted oauth_ and query parameters; the key is the consumer secret and "&amp;".</summary>
        private void CheckSignature(HttpListenerRequest request)
        {
            var header = request.Headers["Authorization"] ?? "";
            var oauth = Regex.Matches(header, "(\\w+)=\"([^\"]*)\"").Cast<Match>()
                .ToDictionary(m => m.Groups[1].Value, m => Uri.UnescapeDataString(m.Groups[2].Value));
            if (!header.StartsWith("OAuth ") || !oauth.TryGetValue("oauth_consumer_key", out var consumer) || consumer != key)
                throw new ApiError(401, "woocommerce_rest_authentication_error", "Consumer key is invalid.");
            var parameters = oauth.Where(p => p.Key.StartsWith("oauth_") && p.Key != "oauth_signature")
                .Concat(request.QueryString.AllKeys.Select(k => new KeyValuePair<string, string>(k, request.QueryString[k])))
                .Select(p => Encode(p.Key) + "=" + Encode(p.Value)).OrderBy(p => p, StringComparer.Ordinal);
            var url = request.Url.GetLeftPart(UriPartial.Path);
            var baseString = request.HttpMethod + "&" + Encode(url) + "&" + Encode(string.Join("&", parameters));
            using (var hmac = new HMACSHA1(Encoding.ASCII.GetBytes(Encode(secret) + "&")))
            {
                var signature = Convert.ToBase64String(hmac.ComputeHash(Encoding.ASCII.GetBytes(baseString)));
                if (!oauth.TryGetValue("oauth_signature", out var given) || given != signature)
                    throw new ApiError(401, "woocommerce_rest_authentication_error", "Invalid signature - provided signature does not match.");
            }
        }

        private static string Encode(string value) =>
            string.Concat(Encoding.UTF8.GetBytes(value ?? "").Select(b => char.IsLetterOrDigit((char)b) && b < 128 || "-._~".IndexOf((char)b) >= 0 ? ((char)b).ToString() : "%" + b.ToString("X2")));

        /// <summary>Starts a server filled from a data file: the root's attributes Port, Key, Secret,
        /// User and Password; File elements (Name, base64 content) are uploaded files; Item elements
        /// hold one JSON resource of their Collection, where {file:Name} stands for that file's URL.</summary>
        public static WooCommerceServer Load(string dataFile)
        {
            var root = System.Xml.Linq.XDocument.Load(dataFile).Root;
            var server = new WooCommerceServer((string)root.Attribute("Key"), (string)root.Attribute("Secret"), (string)root.Attribute("User"), (string)root.Attribute("Password"), (int?)root.Attribute("Port") ?? 0);
            var files = root.Elements("File").ToDictionary(f => "{file:" + (string)f.Attribute("Name") + "}", f => server.AddFile((string)f.Attribute("Name"), Convert.FromBase64String(f.Value.Trim())));
            foreach (var item in root.Elements("Item"))
                server.Add((string)item.Attribute("Collection"), JObject.Parse(files.Aggregate(item.Value, (text, file) => text.Replace(file.Key, file.Value))));
            return server;
        }

        public void Dispose() => listener.Close();

        private sealed class ApiError : Exception
        {
            public ApiError(int status, string code, string message) : base(message)
            {
                Status = status;
                Code = code;
            }

            public int Status { get; }
            public string Code { get; }
        }
    }
}
