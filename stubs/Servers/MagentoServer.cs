// Stand-in for a Magento 2 shop's SOAP API (/soap/{view}?services=...), answering only the calls
// of the e-shop add-on's Magento client: the admin token (integrationAdminTokenServiceV1, then
// "Authorization: Bearer"), products with their stock, categories, attribute sets, groups and
// attributes, orders with comments and shipments, and the payment and shipping methods of carts.
// Requests are read by local names; the request element must be in the service namespace of the
// endpoint it was posted to ({server}soap/{view}?services=a%2Cb). Replies are SOAP 1.1 envelopes
// with unqualified children and arrays as <item>; errors are SOAP faults (status 500). Everything
// is kept in memory as XML elements named as on the wire; the server assigns the ids.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace Servers
{
    public sealed class MagentoServer : IDisposable
    {
        private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";

        private readonly HttpListener listener = new HttpListener();
        private readonly string user, password;
        private readonly HashSet<string> tokens = new HashSet<string>();
        private readonly Dictionary<List<XElement>, int> lastIds = new Dictionary<List<XElement>, int>();
        private int lastImageId;

        public readonly List<XElement> Products = new List<XElement>();
        public readonly List<XElement> Categories = new List<XElement>();
        public readonly List<XElement> AttributeSets = new List<XElement>();
        public readonly List<XElement> AttributeGroups = new List<XElement>();
        public readonly List<XElement> Attributes = new List<XElement>();
        public readonly List<XElement> Orders = new List<XElement>();
        public readonly List<XElement> Shipments = new List<XElement>();
        public readonly List<XElement> Carts = new List<XElement>();

        /// <summary>Starts the shop for the admin user; data (optional) is a Magento element whose
        /// children product, category, attributeSet, order and cart are stored as given (ids
        /// assigned where missing). A root category (id 1) and the attribute set "Default" (id 4) exist.</summary>
        public MagentoServer(string user, string password, int port = 0, XElement data = null)
        {
            this.user = user;
            this.password = password;
            Store(Categories, "id", new XElement("category", new XElement("parentId", 0),
                new XElement("name", "Root Catalog"), new XElement("isActive", true)));
            Store(AttributeSets, "attributeSetId", new XElement("attributeSet", new XElement("attributeSetId", 4),
                new XElement("attributeSetName", "Default"), new XElement("entityTypeId", 4)));
            foreach (var e in data?.Elements() ?? Enumerable.Empty<XElement>())
            {
                switch (e.Name.LocalName)
                {
                    case "product": Store(Products, "id", e); break;
                    case "category": Store(Categories, "id", e); break;
                    case "attributeSet": Store(AttributeSets, "attributeSetId", e); break;
                    case "order": Store(Orders, "entityId", e); break;
                    case "cart": Store(Carts, "id", e); break;
                }
            }
            Url = HttpServer.Start(listener, port, "", Handle);
        }

        /// <summary>The shop's address, ending with "/".</summary>
        public string Url { get; }

        /// <summary>How many admin tokens were issued.</summary>
        public int TokensIssued { get; private set; }

        public void Dispose() => listener.Close();

        private XElement Store(List<XElement> list, string idName, XElement element)
        {
            element = new XElement(element);
            lastIds.TryGetValue(list, out int last);
            last = Math.Max(last, list.Select(e => (int?)e.Element(idName) ?? 0).DefaultIfEmpty().Max());
            if (element.Element(idName) == null) element.AddFirst(new XElement(idName, ++last));
            lastIds[list] = Math.Max(last, (int)element.Element(idName));
            list.Add(element);
            return element;
        }

        private static XElement Strip(XElement e) =>
            new XElement(e.Name.LocalName, e.Attributes().Where(a => !a.IsNamespaceDeclaration && a.Name.Namespace == XNamespace.None),
                e.Nodes().Select(n => n is XElement c ? Strip(c) : n));

        private void Handle(HttpListenerContext context)
        {
            string body = new StreamReader(context.Request.InputStream).ReadToEnd();
            var request = XDocument.Parse(body).Root.Element(Soap + "Body").Elements().First();
            string op = (context.Request.Headers["SOAPAction"] ?? "").Trim('"');
            string path = context.Request.Url.AbsolutePath, query = context.Request.Url.Query;
            string services = query.StartsWith("?services=") ? query.Substring(10).Replace("%2C", ",") : "";
            string ns = Url + path.TrimStart('/') + "?services=" + services.Replace(",", "%2C");
            XElement result;
            lock (Products)
            {
                try
                {
                    if (!path.StartsWith("/soap/") || request.Name != XName.Get(op + "Request", ns)
                        || !services.Split(',').Any(s => op.StartsWith(s)))
                        throw new Fault($"Request does not match the service namespace {ns}");
                    if (op != "integrationAdminTokenServiceV1CreateAdminAccessToken")
                    {
                        string auth = context.Request.Headers["Authorization"] ?? "";
                        // Issued tokens are kept for the server's life and never lapse, whereas
                        // Magento's admin tokens expire after the admin token lifetime set in its
                        // configuration.
                        if (!auth.StartsWith("Bearer ") || !tokens.Contains(auth.Substring(7)))
                            throw new Fault("The consumer isn't authorized to access %resources.");
                    }
                    result = Answer(op, Strip(request));
                }
                catch (Fault f)
                {
                    Reply(context, 500, ns, new XElement(Soap + "Fault", new XElement("faultcode", "SOAP-ENV:Sender"), new XElement("faultstring", f.Message)));
                    return;
                }
            }
            Reply(context, 200, ns, new XElement(XName.Get(op + "Response", ns), result));
        }

        private static void Reply(HttpListenerContext context, int status, string ns, XElement body) =>
            HttpServer.Reply(context, status, "text/xml; charset=utf-8", new XElement(Soap + "Envelope",
                new XAttribute(XNamespace.Xmlns + "SOAP-ENV", Soap), new XAttribute(XNamespace.Xmlns + "ns1", ns), new XElement(Soap + "Body", body)).ToString());

        private sealed class Fault : Exception
        {
            public Fault(string message) : base(message) { }
        }

        private static XElement Result(object content) => new XElement("result", content);

        private static XElement Items(string name, IEnumerable<XElement> items) =>
            new XElement(name, items.Select(i => new XElement("item", i.Nodes())));

        private XElement Answer(string op, XElement r)
        {
            switch (op)
            {
                case "integrationAdminTokenServiceV1CreateAdminAccessToken":
                    if ((string)r.Element("username") != user || (string)r.Element("password") != password)
                        throw new Fault("The account sign-in was incorrect or your account is disabled temporarily. Please wait and try again later.");
                    string token = Guid.NewGuid().ToString("N");
                    tokens.Add(token);
                    TokensIssued++;
                    return Result(token);
                case "quotePaymentMethodManagementV1GetList":
                    return Items("result", Cart(r).Elements("payment"));
                case "quoteShippingMethodManagementV1GetList":
                    return Items("result", Cart(r).Elements("shipping"));
                case "catalogProductRepositoryV1Get":
                    return new XElement("result", Product((string)r.Element("sku")).Nodes());
                case "catalogProductRepositoryV1GetList":
                    return Result(Page(r, Products));
                case "catalogProductRepositoryV1Save":
                    return new XElement("result", SaveProduct(r.Element("product")).Nodes());
                case "catalogProductRepositoryV1DeleteById":
                    Products.Remove(Product((string)r.Element("sku")));
                    return Result(true);
                case "catalogInventoryStockRegistryV1GetStockItemBySku":
                    return new XElement("result", Stock(Product((string)r.Element("productSku"))).Nodes());
                case "catalogInventoryStockRegistryV1UpdateStockItemBySku":
                {
                    var stock = Stock(Product((string)r.Element("productSku")));
                    foreach (var name in new[] { "qty", "isInStock" })
                        stock.SetElementValue(name, (string)r.Element("stockItem")?.Element(name) ?? (string)stock.Element(name));
                    return Result((int)stock.Element("itemId"));
                }
                case "catalogCategoryManagementV1GetTree":
                    // rootCategoryId and depth in the request are ignored, and the whole tree is
                    // returned from the category whose parentId is 0; Magento starts at the id
                    // given and stops at the depth given.
                    return new XElement("result", Tree(Categories.First(c => (int)c.Element("parentId") == 0)).Nodes());
                case "catalogCategoryRepositoryV1Save":
                {
                    var category = r.Element("category");
                    // A category sent without parentId goes under the first stored category, the
                    // root (id 1); Magento puts it under the store's root category, which in a
                    // fresh shop is Default Category (id 2), and this server makes no such
                    // category.
                    if (category.Element("parentId") == null) category.Add(new XElement("parentId", Categories[0].Element("id").Value));
                    if (Categories.All(c => (int)c.Element("id") != (int?)category.Element("parentId")))
                        throw new Fault("No such entity with id = " + (string)category.Element("parentId"));
                    return new XElement("result", Store(Categories, "id", category).Nodes());
                }
                case "catalogCategoryRepositoryV1DeleteByIdentifier":
                {
                    var category = Find(Categories, "id", (string)r.Element("categoryId"), "category");
                    foreach (var c in Subtree(category)) Categories.Remove(c);
                    return Result(true);
                }
                case "catalogAttributeSetRepositoryV1GetList":
                    return Result(Page(r, AttributeSets));
                case "catalogAttributeSetManagementV1Create":
                {
                    var set = r.Element("attributeSet");
                    if (AttributeSets.Any(s => (string)s.Element("attributeSetName") == (string)set.Element("attributeSetName")))
                        throw new Fault("An attribute set named \"" + (string)set.Element("attributeSetName") + "\" already exists.");
                    // skeletonId is ignored, so the new set starts with no groups; Magento copies
                    // the skeleton set's groups into it.
                    set.Element("attributeSetId")?.Remove();
                    return new XElement("result", Store(AttributeSets, "attributeSetId", set).Nodes());
                }
                case "catalogProductAttributeGroupRepositoryV1GetList":
                    return Result(Page(r, AttributeGroups));
                case "catalogProductAttributeGroupRepositoryV1Save":
                {
                    var group = r.Element("group");
                    group.Element("attributeGroupId")?.Remove();
                    return new XElement("result", Store(AttributeGroups, "attributeGroupId", group).Nodes());
                }
                case "catalogProductAttributeRepositoryV1GetList":
                    return Result(Page(r, Attributes));
                case "catalogProductAttributeRepositoryV1Get":
                    return new XElement("result", Attribute((string)r.Element("attributeCode")).Nodes());
                case "catalogProductAttributeRepositoryV1Save":
                {
                    var attribute = r.Element("attribute");
                    // Any attribute whose code is stored is refused, even one sent with its
                    // attributeId, which Magento saves as an update of that attribute.
                    if (Attributes.Any(a => (string)a.Element("attributeCode") == (string)attribute.Element("attributeCode")))
                        throw new Fault("An attribute with this code already exists.");
                    attribute.Element("attributeId")?.Remove();
                    return new XElement("result", Store(Attributes, "attributeId", attribute).Nodes());
                }
                case "catalogProductAttributeRepositoryV1DeleteById":
                    Attributes.Remove(Attribute((string)r.Element("attributeCode")));
                    return Result(true);
                case "catalogProductAttributeManagementV1Assign":
                {
                    var attribute = Find(Attributes, "attributeCode", (string)r.Element("attributeCode"), "attribute");
                    Find(AttributeSets, "attributeSetId", (string)r.Element("attributeSetId"), "attribute set");
                    // An attribute holds one set and one group, so assigning it to a second set
                    // moves it; in Magento an attribute can belong to many sets at once.
                    attribute.SetElementValue("attributeSetId", (string)r.Element("attributeSetId"));
                    attribute.SetElementValue("attributeGroupId", (string)r.Element("attributeGroupId"));
                    return Result((int)attribute.Element("attributeId"));
                }
                case "salesOrderRepositoryV1GetList":
                    return Result(Page(r, Orders));
                case "salesOrderManagementV1AddComment":
                {
                    var order = Find(Orders, "entityId", (string)r.Element("id"), "order");
                    var history = r.Element("statusHistory");
                    if (order.Element("statusHistories") == null) order.Add(new XElement("statusHistories"));
                    order.Element("statusHistories").Add(new XElement("item", history.Nodes()));
                    if (!string.IsNullOrEmpty((string)history.Element("status")))
                        order.SetElementValue("status", (string)history.Element("status"));
                    return Result(true);
                }
                case "salesShipOrderV1Execute":
                {
                    var order = Find(Orders, "entityId", (string)r.Element("orderId"), "order");
                    // Any second shipment of an order is refused, where Magento allows more while
                    // items remain unshipped; the order's status is also left as it is, while
                    // Magento changes a shipped order's state.
                    if (Shipments.Any(s => (string)s.Element("orderId") == (string)order.Element("entityId")))
                        throw new Fault("The order does not allow a shipment to be created.");
                    return Result((int)Store(Shipments, "entityId", new XElement("shipment", r.Nodes())).Element("entityId"));
                }
            }
            throw new Fault("Operation " + op + " is not supported.");
        }

        private XElement Cart(XElement r) => Find(Carts, "id", (string)r.Element("cartId"), "cart");

        private static XElement Find(List<XElement> list, string idName, string id, string what) =>
            list.FirstOrDefault(e => (string)e.Element(idName) == id) ?? throw new Fault($"No such entity with {what} {idName} = {id}");

        private XElement Product(string sku) =>
            Products.FirstOrDefault(p => (string)p.Element("sku") == sku)
            ?? throw new Fault("The product that was requested doesn't exist. Verify the product and try again. (SKU " + sku + ")");

        /// <summary>An attribute by its code; a missing one is the shop's fault, whose text keeps its
        /// placeholder as Magento's SOAP faults do.</summary>
        private XElement Attribute(string code) =>
            Attributes.FirstOrDefault(a => (string)a.Element("attributeCode") == code)
            ?? throw new Fault("The attribute with a \"%1\" attributeCode doesn't exist. Verify the attribute and try again.");

        /// <summary>Adds a product or updates the one with its SKU (elements sent replace the stored
        /// ones, so a gallery sent replaces the gallery); a name taken by another product is refused
        /// as a taken URL key.</summary>
        private XElement SaveProduct(XElement product)
        {
            var stored = Products.FirstOrDefault(p => (string)p.Element("sku") == (string)product.Element("sku"));
            // Only names are compared; a url_key sent among the custom attributes is not used,
            // though in Magento it sets the URL key in place of one made from the name.
            if (Products.Any(p => p != stored && (string)p.Element("name") == (string)product.Element("name")))
                throw new Fault("URL key for specified store already exists.");
            product.Element("id")?.Remove();
            // Images sent with their content are kept as files named after them.
            foreach (var image in product.Descendants("mediaGalleryEntries").Elements("item").Where(i => i.Element("content") != null))
            {
                string name = (string)image.Element("content").Element("name");
                image.SetElementValue("id", ++lastImageId);
                image.SetElementValue("file", $"/{name[0]}/{name[1]}/{name}");
                image.Element("content").Remove();
            }
            if (stored == null) return Store(Products, "id", product);
            // Each element sent replaces the stored one whole, so custom attributes left out of
            // customAttributes are dropped, where Magento keeps the stored values of attributes
            // not sent.
            foreach (var e in product.Elements())
            {
                stored.Element(e.Name)?.Remove();
                stored.Add(e);
            }
            return stored;
        }

        private XElement Stock(XElement product)
        {
            var extension = product.Element("extensionAttributes") ?? new XElement("extensionAttributes");
            if (extension.Parent == null) product.Add(extension);
            var stock = extension.Element("stockItem");
            if (stock == null) extension.Add(stock = new XElement("stockItem", new XElement("qty", 0), new XElement("isInStock", false)));
            stock.SetElementValue("itemId", (string)product.Element("id"));
            stock.SetElementValue("productId", (string)product.Element("id"));
            stock.SetElementValue("stockId", 1);
            return stock;
        }

        /// <summary>A page as searchCriteria asks (the filters' fields equal to their values, field
        /// names as attribute_set_id; currentPage from 1, pageSize; all when absent): items plus
        /// totalCount of all that match.</summary>
        private static IEnumerable<XElement> Page(XElement r, List<XElement> list)
        {
            var criteria = r.Element("searchCriteria");
            var filters = criteria?.Descendants("filters").Elements("item").ToList() ?? new List<XElement>();
            // Every filter in every filter group must match by equality, with condition_type and
            // sortOrders ignored; in Magento the filters of one group are joined by OR, the groups
            // by AND, and condition_type (eq when absent) picks the comparison.
            var all = list.Where(e => filters.All(f =>
                (string)e.Element(Regex.Replace((string)f.Element("field"), "_([a-z])", m => m.Groups[1].Value.ToUpper())) == (string)f.Element("value"))).ToList();
            int size = (int?)criteria?.Element("pageSize") ?? 0, page = (int?)criteria?.Element("currentPage") ?? 1;
            var items = size > 0 ? all.Skip((page - 1) * size).Take(size) : all;
            return new[] { Items("items", items), new XElement("totalCount", all.Count) };
        }

        private IEnumerable<XElement> Subtree(XElement category) =>
            new[] { category }.Concat(Categories.Where(c => (string)c.Element("parentId") == (string)category.Element("id")).ToList().SelectMany(Subtree));

        private XElement Tree(XElement category) =>
            new XElement("item", category.Nodes(), new XElement("childrenData",
                Categories.Where(c => (string)c.Element("parentId") == (string)category.Element("id")).Select(Tree)));
    }
}
