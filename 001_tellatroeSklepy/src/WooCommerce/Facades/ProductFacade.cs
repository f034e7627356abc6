/*
 * Moves product data between the Soneta database and a WooCommerce shop. Pending rows are read as
 * XML through Integrator.Get and deserialized into shop models, and the product, attribute, term
 * and media factories call the shop with them. Afterwards the synchronization tasks for the rows
 * that succeeded are removed. Add, UpdateProducts and DeleteProducts page through rows 100 at a
 * time, each page in its own session and transaction, and carry the last row id forward to the
 * next request. A failure in one row is counted and logged in a ResultCounter and does not stop
 * the batch. UpdateAttributes runs AddAttributes before DeleteAttributes, and AddProductToTellatro
 * works in the opposite direction, importing one shop product into the Towary table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using tellatro.Integrator;
using tellatro.e_Sklepy.Exceptions;
using tellatro.e_Sklepy.Helpers;
using tellatro.e_Sklepy.WooCommerce.Factories;
using tellatro.e_Sklepy.WooCommerce.Model;
using Soneta.Business;
using Soneta.Core;

namespace tellatro.e_Sklepy.WooCommerce.Facades
{
    public class ProductFacade : FacadeBase
    {
        private readonly ProductFactory productFactory;

        private readonly ProductAttributeFactory productAttributeFactory;

        private readonly ProductAttributeTermFactory productAttributeTermFactory;

        private readonly WordPressMediaFactory wordPressMediaFactory;

        /// <summary>
        /// productFactory is built from the credentials parameter, while the other three use the
        /// Credentials property. The media factory also receives the login and password from the
        /// system config, which are separate from the shop user and password passed to each product
        /// call.
        /// </summary>
        public ProductFacade(ICredentials credentials, SystemZewnESklep system) : base(credentials, system)
        {
            productFactory = new ProductFactory(credentials.Server, LogPath);
            productAttributeFactory = new ProductAttributeFactory(Credentials.Server, LogPath);
            productAttributeTermFactory = new ProductAttributeTermFactory(Credentials.Server, LogPath);
            wordPressMediaFactory = new WordPressMediaFactory(Credentials.Server, LogPath, system.Config.Login, system.Config.Haslo);
        }

        /// <summary>
        /// Uploads new products page by page until a page has no rows or IsTheSame reports repeated
        /// data. Each product is posted after its images are uploaded to the media library. Only
        /// successfully posted products get a task entry carrying the shop id. Returns the
        /// completed and interrupted counts together with the log entries.
        /// </summary>
        public ResultCounter Add()
        {
            bool hasMoreData = true;
            ResultCounter result = new ResultCounter();
            ResultComparer resultComparer = new ResultComparer();
            // packCounter only feeds the progress text. lastId is sent as LastId so each request
            // continues after the last row of the previous page, e.g. 0 on the first page, then
            // the id read from LastRow.
            var packCounter = 0;
            var lastId = 0;
            while (hasMoreData)
            {
                int progress = 0;
                packCounter = packCounter + 1;
                // Each page gets its own session and transaction, which are committed and saved
                // before the next request. Pages already processed stay saved if a later page
                // throws.
                using (Session session = System.Session.Login.CreateSession())
                {
                    using (ITransaction transaction = session.Logout(true))
                    {
                        GetParams parameters = new GetParams
                        {
                            TableName = "Towary",
                            SchemaName = "WooCommerce_Products_Upload",
                            Search = IntegratorSearch.Options,
                            ExternalSystem = System.Symbol,
                            SchemaParam = System.Symbol,
                            ActionName = "Add",
                            RowCount = 100,
                            LastId = lastId
                        };

                        string data = Integrator.Get(session, parameters);

                        // When IsTheSame reports that this response matches the data it has
                        // already seen, the counts so far are returned at once. This page's
                        // transaction is then disposed without a commit.
                        if (resultComparer.IsTheSame(data))
                        {
                            return result;
                        }

                        XmlDocument document = XmlDocumentCreator.Create(data);


                        // Errors are checked before any row is read, so a failed export surfaces
                        // as the integrator's error and not as a missing node.
                        XmlHelper.CheckForErrors(document, IntegratorAction.Get);

                        var xmlProducts = document.SelectNodes("GetResult/Rows/Row/Xml")?.Cast<XmlNode>().ToList();

                        List<ZadanieSynchronizacji> synchronizationTasks = new List<ZadanieSynchronizacji>();

                        // An empty page ends the loop after this iteration, but its transaction is
                        // still committed below.
                        if (xmlProducts == null || xmlProducts.Count == 0)
                            hasMoreData = false;

                        if (xmlProducts != null)
                        {
                            // This also runs for an empty list, so the response must still contain
                            // GetResult/LastRow/Id. If that node is missing, the resulting null
                            // reference escapes Add, because this line is outside the per-row try.
                            lastId = Convert.ToInt32(document.SelectSingleNode("GetResult/LastRow/Id").InnerText);

                            foreach (XmlNode xmlRow in xmlProducts)
                            {
                                try
                                {
                                    var actionText = StringHelper.TraceAction("Add");
                                    global::System.Diagnostics.Trace.Write($"Przetwarzanie paczki {packCounter}.\n{actionText}{++progress} z {xmlProducts.Count}.", "Progress");
                                    global::System.Threading.Thread.Sleep(20);
                                    // The first child of each Row/Xml node holds the product XML
                                    // as text, which is parsed into a document of its own.
                                    var xmlDocumentRow = XmlDocumentCreator.Create(xmlRow.FirstChild.InnerText);
                                    // The guid identifies the local record. It is taken out before
                                    // deserializing, so the shop model is built without it.
                                    var guid = GetGuidAndRemoveNode("Product", xmlDocumentRow);
                                    var toPost = XmlHelper.Deserialize<Model.Product>(xmlDocumentRow);
                                    // Each image is uploaded from its base64 content first. The
                                    // returned media id and raw URL then replace the image's id
                                    // and src, so the posted product points at the uploaded media.
                                    if (toPost.images != null && toPost.images.Any())
                                    {
                                        foreach (var image in toPost.images)
                                        {
                                            var media = wordPressMediaFactory.Create(image.name, Convert.FromBase64String(image.content));
                                            image.id = media.id;
                                            image.src = media.guid.raw;
                                        }
                                    }

                                    Product addedProduct;
                                    try
                                    {
                                        addedProduct = productFactory.Post(Credentials.User, Credentials.Password, toPost);
                                    }
                                    catch (Exception e) when (e.Message.Contains("product_invalid_sku"))
                                    {
                                        throw new Exception(Soneta.Tools.CoreTools.TranslateFormat("Towar o nazwie {0} już znajduje się e-sklepie.", toPost.sku));
                                    }

                                    // A task entry is added only after a successful post, so a
                                    // failed row leaves its synchronization task in place for this
                                    // call.
                                    synchronizationTasks.Add(new ZadanieSynchronizacji
                                    {
                                        Akcja = "Add",
                                        SystemZewn = System.Symbol,
                                        Tabela = "Towary",
                                        Zapis = guid,
                                        ZapisZewn = addedProduct.id
                                    });
                                    result.Completed++;
                                }
                                catch (Exception e)
                                {
                                    result.Interrupted++;
                                    result.Logs.Add(ExceptionHelper.ModifyExceptionWhenWrongCredentials(e));
                                }
                            }
                        }

                        // The system is read again through this page's session, so the task
                        // deletion belongs to this page's transaction.
                        var systemZewnESklep = (SystemZewnESklep)session[System];

                        TaskActions.DeleteSynchronizationTasks(systemZewnESklep, synchronizationTasks);

                        transaction.Commit();
                    }

                    session.Save();
                }
            }

            return result;
        }

        /// <summary>
        /// Runs UpdateProducts as UpdateStockInfo, which reads the stock-status schema and sends
        /// only the scalar product fields.
        /// </summary>
        internal ResultCounter UpdateStockInfo()
        {
            return UpdateProducts("UpdateStockInfo");
        }

        /// <summary>
        /// Runs UpdateProducts as UpdateImages, which replaces the product's images in the shop
        /// media library before the PUT.
        /// </summary>
        internal ResultCounter UpdateImages()
        {
            return UpdateProducts("UpdateImages");
        }

        /// <summary>
        /// Uses the same paging, repeat check and per-row error handling as Add, but sends a PUT to
        /// the shop id carried in each row. UpdateStockInfo reads the
        /// WooCommerce_StockStatus_Upload schema and every other action name reads
        /// WooCommerce_Products_Upload. An action name other than the three checked below is sent
        /// with no fields cleared.
        /// </summary>
        internal ResultCounter UpdateProducts(string actionName = "Update")
        {
            ResultCounter result = new ResultCounter();
            ResultComparer resultComparer = new ResultComparer();
            bool hasMoreData = true;
            var packCounter = 0;
            var lastId = 0;
            // id is set from each row before the row is processed and becomes ZapisZewn of that
            // row's task.
            string id = string.Empty;
            while (hasMoreData)
            {
                int progress = 0;
                packCounter = packCounter + 1;
                using (Session session = System.Session.Login.CreateSession())
                {
                    using (ITransaction transaction = session.Logout(true))
                    {
                        GetParams parameters = new GetParams
                        {
                            TableName = "Towary",
                            SchemaName = actionName == "UpdateStockInfo" ? "WooCommerce_StockStatus_Upload" : "WooCommerce_Products_Upload",
                            Search = IntegratorSearch.Options,
                            ExternalSystem = System.Symbol,
                            SchemaParam = System.Symbol,
                            ActionName = actionName,
                            RowCount = 100,
                            LastId = lastId
                        };

                        string data = Integrator.Get(session, parameters);

                        if (resultComparer.IsTheSame(data))
                        {
                            return result;
                        }

                        XmlDocument document = XmlDocumentCreator.Create(data);

                        XmlHelper.CheckForErrors(document, IntegratorAction.Get);

                        var xmlProducts = document.SelectNodes("GetResult/Rows/Row/Xml")?.Cast<XmlNode>().ToList();

                        List<ZadanieSynchronizacji> synchronizationTasks = new List<ZadanieSynchronizacji>();

                        if (xmlProducts == null || xmlProducts.Count == 0)
                            hasMoreData = false;

                        if (xmlProducts != null)
                        {
                            // As in Add, this runs even on an empty page, so LastRow/Id must be
                            // present in the response.
                            lastId = Convert.ToInt32(document.SelectSingleNode("GetResult/LastRow/Id").InnerText);

                            foreach (XmlNode xmlRow in xmlProducts)
                            {
                                try
                                {
                                    var actionText = StringHelper.TraceAction(actionName);
                                    global::System.Diagnostics.Trace.Write($"Przetwarzanie paczki {packCounter}.\n{actionText}{++progress} z {xmlProducts.Count}.", "Progress");
                                    global::System.Threading.Thread.Sleep(20);
                                    var xmlDocumentRow = XmlDocumentCreator.Create(xmlRow.FirstChild.InnerText);
                                    var guid = GetGuidAndRemoveNode("Product", xmlDocumentRow);
                                    var toPost = XmlHelper.Deserialize<Model.Product>(xmlDocumentRow);
                                    id = toPost.id;

                                    // A row without a guid is skipped without being counted,
                                    // except for stock updates. Those are still sent and record a
                                    // task with that empty guid.
                                    if (String.IsNullOrEmpty(guid) && actionName != "UpdateStockInfo")
                                    {
                                        continue;
                                    }
                                    if (actionName == "UpdateImages")
                                    {
                                        // Every image currently on the shop product is deleted
                                        // from the media library once the new ones are uploaded,
                                        // so a failed upload leaves them in place.
                                        var productForRemove = productFactory.GetSingle(int.Parse(toPost.id), Credentials.User, Credentials.Password);

                                        if (toPost.images != null && toPost.images.Any())
                                        {
                                            foreach (var image in toPost.images)
                                            {
                                                var media = wordPressMediaFactory.Create(image.name, Convert.FromBase64String(image.content));
                                                image.id = media.id;
                                                image.src = media.guid.raw;
                                            }
                                        }

                                        // productForRemove was fetched before the upload, so only
                                        // the old images are deleted here. An old image with no id
                                        // throws on Value, and the row is counted as interrupted.
                                        foreach(var image in productForRemove.images)
                                            wordPressMediaFactory.Delete(image.id.Value);
                                    }

                                    try
                                    {

                                        // Each action clears a different set of fields.
                                        // UpdateStockInfo keeps only the scalar fields, Update
                                        // also keeps attributes and categories, and UpdateImages
                                        // also keeps images.
                                        if (actionName == "UpdateStockInfo")
                                        {
                                            toPost.attributes = null;
                                            toPost.categories = null;
                                            toPost.default_attributes = null;
                                            toPost.tags = null;
                                            toPost.cross_sell_ids = null;
                                            toPost.grouped_products = null;
                                            toPost.meta_data = null;
                                            toPost.upsell_ids = null;
                                            toPost.images = null;
                                            toPost.related_ids = null;
                                        }

                                        if (actionName == "Update")
                                        {
                                            toPost.default_attributes = null;
                                            toPost.tags = null;
                                            toPost.cross_sell_ids = null;
                                            toPost.grouped_products = null;
                                            toPost.meta_data = null;
                                            toPost.upsell_ids = null;
                                            toPost.images = null;
                                            toPost.related_ids = null;
                                        }

                                        if (actionName == "UpdateImages")
                                        {
                                            toPost.attributes = null;
                                            toPost.categories = null;
                                            toPost.default_attributes = null;
                                            toPost.tags = null;
                                            toPost.cross_sell_ids = null;
                                            toPost.grouped_products = null;
                                            toPost.meta_data = null;
                                            toPost.upsell_ids = null;
                                            toPost.related_ids = null;
                                        }

                                        // The PUT goes to the id string taken from the row, not to
                                        // anything derived from the guid.
                                        productFactory.Put(Credentials.User, Credentials.Password, toPost.id, toPost);
                                    }
                                    catch (ResourceNotFoundException)
                                    {
                                        // A product missing in the shop is rethrown with a message
                                        // naming its id, and the outer catch counts the row as
                                        // interrupted.
                                        throw new Exception("W e-sklepie WooCommerce nie znaleziono towaru z numerem ID: " + toPost.id + ".");
                                    }


                                    // The task records the action name that was run, so the stock,
                                    // image and full updates each remove their own task type.
                                    synchronizationTasks.Add(new ZadanieSynchronizacji
                                    {
                                        Akcja = actionName,
                                        SystemZewn = System.Symbol,
                                        Tabela = "Towary",
                                        Zapis = guid,
                                        ZapisZewn = id
                                    });
                                    result.Completed++;
                                }
                                catch (Exception e)
                                {
                                    result.Interrupted++;
                                    result.Logs.Add(ExceptionHelper.ModifyExceptionWhenWrongCredentials(e));
                                }
                            }
                        }

                        var systemZewnESklep = (SystemZewnESklep)session[System];

                        TaskActions.DeleteSynchronizationTasks(systemZewnESklep, synchronizationTasks);

                        transaction.Commit();
                    }

                    session.Save();
                }
            }
            return result;
        }

        /// <summary>
        /// Reads the node type/guid under the document root and detaches it from its parent.
        /// Returns null when the node is absent. Example: for
        /// &lt;Product&gt;&lt;guid&gt;abc&lt;/guid&gt;&lt;name&gt;x&lt;/name&gt;&lt;/Product&gt; it
        /// returns "abc" and leaves &lt;Product&gt;&lt;name&gt;x&lt;/name&gt;&lt;/Product&gt;.
        /// </summary>
        static string GetGuidAndRemoveNode(string type, XmlDocument xmlDocumentRow)
        {
            var xmlNode = xmlDocumentRow.SelectSingleNode(type + "/guid");
            var attributeValue = xmlNode?.InnerText;
            xmlNode?.ParentNode?.RemoveChild(xmlNode);
            return attributeValue;
        }

        /// <summary>
        /// Reads the pending Delete tasks for Towary in this system through a condition, deletes
        /// each shop product by its external id and removes the tasks it handled. There is no
        /// repeat-data check, so the loop ends only on an empty page.
        /// </summary>
        internal ResultCounter DeleteProducts()
        {
            bool hasMoreData = true;

            ResultCounter result = new ResultCounter();
            var packCounter = 0;
            var lastId = 0;
            while (hasMoreData)
            {
                int progress = 0;
                packCounter = packCounter + 1;
                using (Session session = System.Session.Login.CreateSession())
                {
                    using (ITransaction transaction = session.Logout(true))
                    {
                        GetParams parameters = new GetParams
                        {
                            TableName = "ZadaniaZewnSynch",
                            SchemaName = "WooCommerce_Products_Delete",
                            Search = IntegratorSearch.Condition,
                            ExternalSystem = System.Symbol,
                            SchemaParam = System.Symbol,
                            ActionName = "Delete",
                            Condition = "Akcja = \"Delete\" && SystemZewn.Symbol = \"" + System.Symbol + "\" && ZapisTabela == \"Towary\"",
                            RowCount = 100,
                            LastId = lastId
                        };

                        string data = Integrator.Get(session, parameters);

                        XmlDocument document = XmlDocumentCreator.Create(data);

                        XmlHelper.CheckForErrors(document, IntegratorAction.Get);

                        var xmlProducts = document.SelectNodes("GetResult/Rows/Row/Xml")?.Cast<XmlNode>().ToList();

                        List<ZadanieSynchronizacji> synchronizationTasks = new List<ZadanieSynchronizacji>();

                        if (xmlProducts != null)
                        {
                            lastId = Convert.ToInt32(document.SelectSingleNode("GetResult/LastRow/Id").InnerText);
                            foreach (XmlNode xmlRow in xmlProducts)
                            {
                                try
                                {
                                    // A row with blank text is skipped and is counted neither as
                                    // completed nor as interrupted.
                                    if (String.IsNullOrWhiteSpace(xmlRow.InnerText))
                                    {
                                        continue;
                                    }

                                    global::System.Diagnostics.Trace.Write($"Przetwarzanie paczki {packCounter}.\nUsuwanie towarów: {++progress} z {xmlProducts.Count}.", "Progress");
                                    global::System.Threading.Thread.Sleep(50);


                                    var xmlProduct = XmlDocumentCreator.Create(xmlRow.FirstChild.InnerText);

                                    var deleteRequestModel = XmlHelper.Deserialize<DeleteProductRequestModel>(xmlProduct);
                                    try
                                    {
                                        productFactory.Delete(deleteRequestModel.ExternalId, Credentials.User, Credentials.Password);
                                    }
                                    catch (ResourceNotFoundException)
                                    {
                                        result.Logs.Add(Soneta.Tools.CoreTools.TranslateFormat("W e-sklepie WooCommerce nie znaleziono towaru z numerem ID: {0}.", deleteRequestModel.ExternalId));
                                        result.Interrupted++;
                                        continue;
                                    }

                                    // Only the shop id identifies this task, and Zapis is left
                                    // empty.
                                    synchronizationTasks.Add(new ZadanieSynchronizacji
                                    {
                                        Akcja = "Delete",
                                        SystemZewn = System.Symbol,
                                        Tabela = "Towary",
                                        ZapisZewn = deleteRequestModel.ExternalId.ToString(),
                                        Zapis = ""
                                    });
                                    result.Completed++;
                                }
                                catch (Exception e)
                                {
                                    result.Interrupted++;
                                    result.Logs.Add(ExceptionHelper.ModifyExceptionWhenWrongCredentials(e));
                                }
                            }
                        }

                        // The emptiness check comes after the rows here, but the effect matches
                        // Add: the empty page is still committed and then the loop stops.
                        if (xmlProducts == null || xmlProducts.Count == 0) hasMoreData = false;

                        var systemZewnESklep = (SystemZewnESklep)session[System];

                        TaskActions.DeleteSynchronizationTasks(systemZewnESklep, synchronizationTasks);

                        transaction.Commit();
                    }

                    session.Save();
                }
            }
            return result;
        }

        /// <summary>
        /// page and pageSize are passed straight to the factory together with the stored user and
        /// password.
        /// </summary>
        internal List<Product> GetAllProducts(int page, int pageSize)
        {
            return productFactory.GetAll(page, pageSize, Credentials.User, Credentials.Password);
        }

        /// <summary>
        /// If AddAttributes throws, DeleteAttributes does not run.
        /// </summary>
        internal void UpdateAttributes()
        {
            AddAttributes();
            DeleteAttributes();
        }

        /// <summary>
        /// Runs a single pass without RowCount or LastId, so it handles whatever one Get returns. A
        /// failed shop delete throws out of the loop, and the transaction is disposed without a
        /// commit, so no tasks from this pass are removed.
        /// </summary>
        void DeleteAttributes()
        {
            using (Session session = System.Session.Login.CreateSession())
            {
                using (ITransaction transaction = session.Logout(true))
                {
                    GetParams parameters = new GetParams
                    {
                        TableName = "ZadaniaZewnSynch",
                        SchemaName = "WooCommerce_AttributeDefs_Delete",
                        ExternalSystem = System.Symbol,
                        ActionName = "Delete",
                        Search = IntegratorSearch.Condition,
                        Condition = "Akcja == \"Delete\" && SystemZewn.Symbol == \"" + System.Symbol + "\" && ZapisTabela == \"FeatureDefs\""
                    };
                    string data = Integrator.Get(session, parameters);
                    XmlDocument document = XmlDocumentCreator.Create(data);
                    XmlHelper.CheckForErrors(document, IntegratorAction.Get);

                    var xmlAttributeDefs = document.SelectNodes("GetResult/Rows/Row/Xml");

                    List<ZadanieSynchronizacji> synchronizationTasks = new List<ZadanieSynchronizacji>();
                    // A row with blank text is skipped. The rest are deleted in the shop by their
                    // external id.
                    foreach (XmlNode xmlRow in xmlAttributeDefs)
                    {
                        if (String.IsNullOrWhiteSpace(xmlRow.InnerText))
                        {
                            continue;
                        }

                        var xmlAttributeDef = XmlDocumentCreator.Create(xmlRow.FirstChild.InnerText);

                        var deleteRequestModel = XmlHelper.Deserialize<Model.Products.DeleteAttributeRequestModel>(xmlAttributeDef);
                        productAttributeFactory.Delete(deleteRequestModel.ExternalId, Credentials.User, Credentials.Password);

                        synchronizationTasks.Add(new ZadanieSynchronizacji
                        {
                            Akcja = "Delete",
                            SystemZewn = System.Symbol,
                            Tabela = "FeatureDefs",
                            Zapis = "",
                            ZapisZewn = deleteRequestModel.ExternalId.ToString()
                        });
                    }

                    var systemZewnESklep = (SystemZewnESklep)session[System];
                    TaskActions.DeleteSynchronizationTasks(systemZewnESklep, synchronizationTasks);

                    transaction.Commit();
                }

                session.Save();
            }
        }

        /// <summary>
        /// Uploads every FeatureDefs row, since RowCount is int.MaxValue, as a shop attribute. Each
        /// of the attribute's terms is then posted to the attribute the shop created.
        /// </summary>
        void AddAttributes()
        {
            Exception error = null;
            using (Session session = System.Session.Login.CreateSession(false, true))
            {
                using (ITransaction transaction = session.Logout(true))
                {
                    GetParams parameters = new GetParams
                    {
                        TableName = "FeatureDefs",
                        SchemaName = "WooCommerce_AttributeDefs_Upload",
                        ExternalSystem = System.Symbol,
                        ActionName = "Add",
                        Search = IntegratorSearch.Options,
                        RowCount = int.MaxValue
                    };

                    string data = Integrator.Get(session, parameters);

                    XmlDocument document = XmlDocumentCreator.Create(data);
                    var systemZewnESklep = (SystemZewnESklep)session[System];
                    XmlHelper.CheckForErrors(document, IntegratorAction.Get);

                    var xmlAttributeDefs = document.SelectNodes("GetResult/Rows/Row/Xml");
                    List<ZadanieSynchronizacji> synchronizationTasks = new List<ZadanieSynchronizacji>();
                    // The first failure ends the pass; the attributes created before it are still
                    // linked and their tasks removed, and the failure is raised after the save.
                    try
                    {
                        foreach (XmlNode xmlRow in xmlAttributeDefs)
                        {
                            var xmlAttributeDef = XmlDocumentCreator.Create(xmlRow.FirstChild.InnerText);

                            // The row XML is written to a string and wrapped in a RestResponse
                            // because RestSharp's XmlDeserializer reads a response's Content. No
                            // request is made here.
                            RestSharp.RestResponse fakedRestSharpResponse;
                            using (var stringWriter = new global::System.IO.StringWriter())
                            {
                                using (var xmlTextWriter = global::System.Xml.XmlWriter.Create(stringWriter))
                                {
                                    xmlAttributeDef.WriteTo(xmlTextWriter);
                                    xmlTextWriter.Flush();
                                    fakedRestSharpResponse = new RestSharp.RestResponse{Content = stringWriter.GetStringBuilder().ToString()};
                                }
                            }
                            var deserializer = new RestSharp.Deserializers.XmlDeserializer();
                            var attrToPost = deserializer.Deserialize<Model.Products.ProductAttribute>(fakedRestSharpResponse);

                            var addedAttribute = productAttributeFactory.Post<Model.Products.ProductAttribute>(Credentials.User, Credentials.Password, attrToPost);

                            // Terms are posted to the id the shop returned for the new attribute.
                            // A null Terms list throws here and ends the pass as described above.
                            foreach (var term in attrToPost.Terms)
                            {
                                productAttributeTermFactory.Post(Credentials.User, Credentials.Password, addedAttribute.id.Value, term);
                            }

                            // Zapis is the local guid read from the row, and ZapisZewn is the id
                            // the shop assigned.
                            synchronizationTasks.Add(new ZadanieSynchronizacji
                            {
                                Akcja = "Add",
                                SystemZewn = System.Symbol,
                                Tabela = "FeatureDefs",
                                Zapis = attrToPost.Guid.ToString(),
                                ZapisZewn = addedAttribute.id.ToString()
                            });
                        }
                    }
                    catch (Exception e)
                    {
                        error = e;
                    }
                    TaskActions.DeleteSynchronizationTasks(systemZewnESklep, synchronizationTasks);

                    transaction.Commit();
                }

                session.Save();
            }
            if (error != null)
                throw error;
        }

        /// <summary>
        /// Fetches one shop product by numeric id, replaces each image's content with what
        /// GetImageAsBase64Url returns for its src, serializes the product and imports it into
        /// Towary through Integrator.Update. Returns the guid from the first result row. A
        /// non-numeric id such as "12a" makes int.Parse throw before anything is fetched.
        /// </summary>
        internal Guid AddProductToTellatro(string externalId)
        {
            var product = productFactory.GetSingle(int.Parse(externalId), Credentials.User, Credentials.Password);
            foreach(var productImage in product.images)
                productImage.content = wordPressMediaFactory.GetImageAsBase64Url(productImage.src);
            string toPost = XmlHelper.SerializeToXml(product);
            // Unlike the other methods, this one works in System.Session and commits the
            // transaction without calling Save on a session of its own.
            using (ITransaction transaction = System.Session.Logout(true))
            {
                UpdateParams updateParams = new UpdateParams()
                {
                    TableName = "Towary",
                    SchemaName = "WooCommerce_Products_Download",
                    SchemaParam = System.Symbol,
                    ExternalSystem = System.Symbol,
                    Data = XmlHelper.CreateUpdateParamsData(toPost)
                };

                var result = Integrator.Update(System.Session, updateParams);
                
                var document = XmlDocumentCreator.Create(result);
                // Errors are checked before the first row is read, so a failed update shows the
                // integrator's error.
                XmlHelper.CheckForErrors(document, IntegratorAction.Update);
                var rows = document.SelectNodes("UpdateResult/Rows/Row")?.Cast<XmlNode>().ToList();
                // First throws if the result has no Row, and Guid.Parse throws if the Guid text is
                // not a guid. In both cases the transaction is disposed without a commit.
                var xmlRow = rows.First();
                var guid = xmlRow.SelectSingleNode("Guid").InnerText;

                transaction.Commit();
                return Guid.Parse(guid);
            }

        }
    }
}
