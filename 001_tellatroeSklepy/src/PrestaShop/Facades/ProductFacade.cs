/*
 * Moves product data between the Soneta database, read and written through Integrator schemas, and
 * a PrestaShop shop reached through REST factories. The paged methods share one loop. For each
 * package they open a fresh session and transaction, ask Integrator for up to 100 rows after
 * lastId, turn each row's XML into a PrestaShop model, call a factory, and collect a
 * ZadanieSynchronizacji entry for each item that went through. Those entries go to
 * TaskActions.DeleteSynchronizationTasks before the transaction is committed and the session
 * saved, and most per-item failures are tallied in a ResultCounter rather than stopping the
 * package. Feature definitions and feature values are loaded lazily and kept for the life of the
 * facade, so updateFeatures reuses them across packages and methods.
 */
#region

using tellatro.e_Sklepy.Helpers;
using tellatro.e_Sklepy.PrestaShop.Factories;
using tellatro.e_Sklepy.PrestaShop.Model;
using tellatro.e_Sklepy.PrestaShop.Model.AuxEntities;
using tellatro.e_Sklepy.PrestaShop.Model.Other;
using RestSharp;
using RestSharp.Deserializers;
using tellatro.e_Sklepy.Services;
using tellatro.Integrator;
using Soneta.Business;
using Soneta.Tools;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Xml;
using product_feature = tellatro.e_Sklepy.PrestaShop.Model.product_feature;
using Trace = System.Diagnostics.Trace;

#endregion



namespace tellatro.e_Sklepy.PrestaShop.Facades
{
    /// <summary>
    /// Most operations open their own sessions per call. AddProductToTellatro instead works in
    /// System.Session and commits without saving it, and GetAllProducts only forwards to the
    /// product factory.
    /// </summary>
    public class ProductFacade : FacadeBase
    {
        /// <summary>
        /// The five factories are created once in the constructor with the same server, key,
        /// password and log path, and every method below reuses them.
        /// </summary>
        private readonly ProductFactory _productFactory;
        private readonly ImageFactory _imageFactory;
        private readonly StockAvailableFactory _stockAvailableFactory;
        private readonly ProductFeatureFactory _productFeatureFactory;
        private readonly ProductFeatureValueFactory _productFeatureValueFactory;
        /// <summary>
        /// Backing field for FeatureDictionary; it stays null until the first feature value is
        /// resolved.
        /// </summary>
        private FeateresDictionary featureDictionary;
        /// <summary>
        /// Backing field for ProductFeatureList; it stays null until the first lookup of a feature
        /// by name.
        /// </summary>
        private List<product_feature> productFeatureList;

        /// <summary>
        /// Created on first access and kept afterwards, so values resolved for one product are
        /// available to later products in any method of this instance.
        /// </summary>
        private FeateresDictionary FeatureDictionary => featureDictionary ??= new FeateresDictionary(_productFeatureFactory, _productFeatureValueFactory);
        /// <summary>
        /// Fetched with GetAll on first access and never reloaded. Feature definitions that
        /// AddAttributes creates through this instance after the list was loaded are therefore not
        /// in it.
        /// </summary>
        private List<product_feature> ProductFeatureList => productFeatureList ??= _productFeatureFactory.GetAll();

        /// <summary>
        /// All factories share the credentials' Server, ApiKey and Password and the same LogPath.
        /// </summary>
        public ProductFacade(ICredentials credentials, Soneta.Core.SystemZewnESklep system)
            : base(credentials, system)
        {
            _productFactory = new ProductFactory(credentials.Server, credentials.ApiKey, credentials.Password, LogPath);
            _imageFactory = new ImageFactory(credentials.Server, credentials.ApiKey, credentials.Password, LogPath);
            _stockAvailableFactory = new StockAvailableFactory(credentials.Server, credentials.ApiKey, credentials.Password, LogPath);
            _productFeatureFactory = new ProductFeatureFactory(credentials.Server, credentials.ApiKey, credentials.Password, LogPath);
            _productFeatureValueFactory = new ProductFeatureValueFactory(credentials.Server, credentials.ApiKey, credentials.Password, LogPath);
        }

        #region Add

        /// <summary>
        /// Uploads products marked for adding, package by package, until Integrator returns an
        /// empty package or the comparer stops the loop. It returns the number of created products
        /// and of failed items with their messages. Rows without a guid, or whose Add returns null,
        /// count as neither.
        /// </summary>
        public ResultCounter Add()
        {
            var listIsNotEmpty = true;
            ResultCounter result = new();
            ResultComparer resultComparer = new ResultComparer();
            // Counts packages only for the progress text; for example, the third pass of the loop
            // prints package 3.
            var packageToBeDownload = 0;
            // Paging cursor: 0 asks for the first rows, and after each package it holds
            // GetResult/LastRow/Id so the next request continues after that row.
            var lastId = 0;

            // Ends once a package comes back empty; that empty package is still committed, with an
            // empty task list.
            while (listIsNotEmpty)
            {
                var itemNumber = 0;
                packageToBeDownload++;
                
                // A new session per package keeps each package's commit and save separate, so an
                // exception in a later package does not undo packages already saved.
                using (Session session = System.Session.Login.CreateSession())
                {
                    using (ITransaction transaction = session.Logout(true))
                    {
                        // Requests at most 100 Towary rows after lastId, shaped by the
                        // Presta_Products_Upload schema for the Add action of this shop system.
                        GetParams getParams = new GetParams()
                        {
                            TableName = "Towary",
                            SchemaName = "Presta_Products_Upload",
                            Search = IntegratorSearch.Options,
                            ExternalSystem = System.Symbol,
                            SchemaParam = System.Symbol,
                            ActionName = "Add",
                            RowCount = 100,
                            LastId = lastId,
                        };
                        string resultData = Integrator.Get(session, getParams);
                        // When the comparer reports this result as the same, the method returns at
                        // once. The using blocks then dispose the transaction without Commit and
                        // the session without Save.
                        if(resultComparer.IsTheSame(resultData)) return result;
                        XmlDocument xmlDocument = XmlDocumentCreator.Create(resultData);

                        // Errors reported by Integrator are checked on the whole package before
                        // any row is read.
                        XmlHelper.CheckForErrors(xmlDocument, IntegratorAction.Get);
                        var nodes = xmlDocument.SelectNodes("GetResult/Rows/Row/Xml")?.Cast<XmlNode>().ToList();
                        List<ZadanieSynchronizacji> synchronizationTasks = new List<ZadanieSynchronizacji>();

                        // A null node list and an empty one both end the loop after this package.
                        if(nodes == null || nodes.Count == 0) listIsNotEmpty = false;

                        if (nodes is not null)
                        {
                            // The cursor moves before the items are processed, so a failing item
                            // cannot make the same package be requested again.
                            lastId = Convert.ToInt32(xmlDocument.SelectSingleNode("GetResult/LastRow/Id").InnerText);
                            
                            foreach (var node in nodes)
                            {
                                try
                                {
                                    // Progress is reported per item as its position in the
                                    // package, for example 3 of 100, followed by a 20 ms pause.
                                    Trace.Write($"Przetwarzanie paczki {packageToBeDownload}.\n{StringHelper.TraceAction("Add")}{++itemNumber} z {nodes.Count}.", "Progress");
                                    Thread.Sleep(20);

                                    // Each Row/Xml node's first child carries the product XML as
                                    // text, so it is parsed into its own document.
                                    XmlDocument xmlDocumentRow = XmlDocumentCreator.Create(node.FirstChild.InnerText);
                                    // The guid identifies the local record, not the PrestaShop
                                    // product. It is taken out before the XML is deserialized and
                                    // kept for the sync task.
                                    var guid = GetGuidAndRemoveNode("product", xmlDocumentRow);

                                    // RestSharp's XmlDeserializer reads from a RestResponse, so
                                    // the edited row document is written back to a string and
                                    // wrapped in one.
                                    RestResponse response;
                                    using (var sw = new StringWriter())
                                    {
                                        using (var xw = XmlWriter.Create(sw))
                                        {
                                            xmlDocumentRow.WriteTo(xw);
                                            xw.Flush();
                                            response = new RestResponse { Content = sw.GetStringBuilder().ToString() };
                                        }
                                    }

                                    var deserializer = new XmlDeserializer();
                                    product product = deserializer.Deserialize<product>(response);                                     

                                    // The first associated category becomes the default one. A
                                    // product with no categories makes First throw, and the catch
                                    // below counts that as interrupted.
                                    product.id_category_default = product.associations.categories.First().id;

                                    // Rows without a guid are skipped after deserialization and
                                    // appear in neither Completed nor Interrupted.
                                    if (string.IsNullOrEmpty(guid))
                                    {
                                        continue;
                                    }

                                    // The row describes features by name and value (see
                                    // GetFeaturesNode), so they are dropped before Add and
                                    // resolved by updateFeatures once the product has an id. State
                                    // is set to 1 before the product is created.
                                    product.associations.product_features.Clear();
                                    product.state = "1";
                                    // Add returns the created product, whose id the following
                                    // calls use; a null result skips the row uncounted.
                                    product = _productFactory.Add(product);

                                    if (product is null)
                                    {
                                        continue;
                                    }

                                    // Features are applied before images, and each helper ends
                                    // with its own Update. A new product is therefore written up
                                    // to three times: Add, then features if the row has any, then
                                    // images.
                                    updateFeatures(xmlDocumentRow, product);
                                    updateImages(xmlDocumentRow, product);
                                    
                                    // Pairs the local guid with the new PrestaShop id; only rows
                                    // that reach this point are passed on to
                                    // DeleteSynchronizationTasks.
                                    synchronizationTasks.Add(new ZadanieSynchronizacji()
                                    {
                                        Akcja = "Add",
                                        SystemZewn = System.Symbol,
                                        Tabela = "Towary",
                                        Zapis = guid,
                                        ZapisZewn = product.id.ToString()
                                    });

                                    result.Completed++;
                                }
                                catch (global::System.Exception e)
                                {
                                    result.Interrupted++;
                                    result.Logs.Add(ExceptionHelper.ModifyExceptionWhenWrongCredentials(e));
                                }
                            }
                        }

                        // The shop system is resolved in this package's session, so the task
                        // removal belongs to the same transaction that is committed next.
                        Soneta.Core.SystemZewnESklep synchroSystem = (Soneta.Core.SystemZewnESklep)session[System];
                        TaskActions.DeleteSynchronizationTasks(synchroSystem, synchronizationTasks);
                        transaction.Commit();
                    }
                    session.Save();
                }
            }

            return result;
        }

        /// <summary>
        /// Copies one PrestaShop product into the local database. The product is read by id,
        /// serialized without namespaces and sent through the Presta_Products_Download schema, and
        /// the Guid of the first returned row is parsed and returned. It works in System.Session
        /// and commits the transaction without saving that session. externalId must parse as a
        /// long, otherwise long.Parse throws.
        /// </summary>
        internal Guid AddProductToTellatro(string externalId)
        {

            var external = _productFactory.Get(long.Parse(externalId));

            var externalString = XmlHelper.SerializeToStringWithoutNamespaces(external);


            using (ITransaction transaction = System.Session.Logout(true))
            {
                UpdateParams updateParams = new UpdateParams()
                {
                    TableName = "Towary",
                    SchemaName = "Presta_Products_Download",
                    SchemaParam = System.Symbol,
                    ExternalSystem = System.Symbol,
                    Data = XmlHelper.CreateUpdateParamsData(externalString)
                };

                var result = Integrator.Update(System.Session, updateParams);
                var xmlDoc = XmlDocumentCreator.Create(result);
                var nodeList = xmlDoc.SelectNodes("UpdateResult/Rows/Row")?.Cast<XmlNode>().ToList();
                // Only the first returned row is read, and its Guid text must be valid for
                // Guid.Parse at the end.
                string guid = nodeList.First().SelectSingleNode("Guid").InnerText;

                XmlHelper.CheckForErrors(xmlDoc, IntegratorAction.Update);
                transaction.Commit();
                return Guid.Parse(guid);
            }
        }

        /// <summary>
        /// Replaces all images of a product with those listed in the row. Each existing image with
        /// a positive id is deleted in PrestaShop, the list is cleared, each row image is uploaded
        /// and appended, and the product is saved with Update. Example: existing images 5 and 7 and
        /// two row images, the second marked default, give two deletions, two uploads, and
        /// id_default_image set to the second upload's id.
        /// </summary>
        private void updateImages(XmlDocument xmlDocumentRow, product product)
        {
            // Decoded before anything is deleted, so a malformed image throws while the product
            // still has its current images.
            List<(byte[] imageBytes, bool isDefault)> imagesNodes = GetImagesNode(xmlDocumentRow);

            if (product.associations.images != null)
            {
                // Entries with an id of 0 or less are not deleted remotely but are still cleared
                // from the list.
                foreach (Image item in product.associations.images)
                    if (item.id > 0)
                        _imageFactory.DeleteProductImage(product.id.GetValueOrDefault(), item.id);
                product.associations.images.Clear();
            }
            
            // If several row images are marked default, the last one wins; if none is,
            // id_default_image keeps its previous value.
            foreach (var img in imagesNodes)
            {
                long imgId = _imageFactory.AddProductImage(product.id.GetValueOrDefault(), img.imageBytes);
                product.associations.images.Add(new Image() { id = imgId });
                if (img.isDefault)
                    product.id_default_image = imgId;
            }
            
            // Update runs even when the row has no images, which leaves the product with an empty
            // image list after the deletions above.
            _productFactory.Update(product);
        }

        /// <summary>
        /// Collects each image as decoded bytes plus its Default flag, then removes the images
        /// element from the row document. Both child nodes are needed: a missing Base64EncodedData
        /// or Default makes Convert.FromBase64String or bool.Parse throw, and Default must read
        /// true or false. An empty Base64EncodedData decodes to zero bytes and is skipped.
        /// </summary>
        private List<(byte[] imageBytes , bool isDefault)> GetImagesNode(XmlDocument xmlDocumentRow)
        {
            List<(byte[] imageBytes,bool isDefault)> collection= new List<(byte[],bool)>();
            XmlNode images = xmlDocumentRow.SelectSingleNode("product/associations/images");

            if (images != null)
            {
                XmlNodeList imagesNodes = xmlDocumentRow.SelectNodes("product/associations/images/image");
                foreach (XmlNode image in imagesNodes)
                {
                    string bytesString = image.SelectSingleNode("Base64EncodedData")?.InnerText;
                    string isDefaultString = image.SelectSingleNode("Default")?.InnerText;
                    
                    byte[] bytes = Convert.FromBase64String(bytesString);
                    if (bytes.Length != 0)
                    {
                        collection.Add((bytes, bool.Parse(isDefaultString)));
                    }
                }
                images.ParentNode.RemoveChild(images);
            }

            return collection;
        }

        /// <summary>
        /// Sets product feature values from the row's name/value pairs. Each name is matched
        /// case-insensitively to a feature definition, the value is resolved through
        /// FeatureDictionary, and the product's association for that feature is updated or added.
        /// Names with no matching definition are ignored. The product is written back whenever the
        /// row had at least one pair, even if none matched.
        /// </summary>
        private void updateFeatures(XmlDocument xmlDocumentRow, product product)
        {
            Dictionary<string, string> featuresNodes = GetFeaturesNode(xmlDocumentRow);
            foreach (KeyValuePair<string,string> featureToUpdate in featuresNodes)
            {
                // Only the first localized entry of each definition's name is compared; a row name
                // Color matches a definition whose first name is color.
                product_feature featureDef = ProductFeatureList.FirstOrDefault(pf => pf.name[0].Value.ToLower() == featureToUpdate.Key.ToLower());
                if (featureDef != null)
                {
                    product_feature_value featureValue = FeatureDictionary.Get(featureDef, featureToUpdate.Value);
                    // At most one association per feature id is kept: an existing one gets the new
                    // value id instead of a second entry being added.
                    Model.AuxEntities.product_feature productFeature = product.associations.product_features.FirstOrDefault(f => f.id == featureDef.id);
                    if (productFeature == null)
                    {
                        product.associations.product_features.Add(new Model.AuxEntities.product_feature()
                            {id = featureDef.id.GetValueOrDefault(), id_feature_value = featureValue.id.GetValueOrDefault()});
                    }
                    else
                    {
                        productFeature.id_feature_value = featureValue.id.GetValueOrDefault();
                    }
                }
            }
            
            if (featuresNodes.Count > 0)
                _productFactory.Update(product);
        }

        #endregion

        #region Delete

        /// <summary>
        /// Deletes PrestaShop products listed in pending Delete tasks for Towary of this system,
        /// paging by lastId like Add. A product PrestaShop reports as not found becomes an
        /// interrupted item with a readable message, and its task is not put on the list for
        /// DeleteSynchronizationTasks.
        /// </summary>
        internal ResultCounter DeleteProducts()
        {
            var listIsNotEmpty = true;
            ResultCounter result = new();
            var packageToBeDownload = 0;
            var lastId = 0;

            while (listIsNotEmpty)
            {
                var itemNumber = 0;
                packageToBeDownload++;

                using (Session session = System.Session.Login.CreateSession())
                {
                    using (ITransaction transaction = session.Logout(true))
                    {
                        // Reads the task table itself, filtered by the condition below and shaped
                        // by the Presta_Products_Delete schema; the system symbol is placed inside
                        // the condition's quotes.
                        GetParams getParams = new GetParams()
                        {
                            TableName = "ZadaniaZewnSynch",
                            SchemaName = "Presta_Products_Delete",
                            Search = IntegratorSearch.Condition,
                            ExternalSystem = System.Symbol,
                            SchemaParam = System.Symbol,
                            ActionName = "Delete",
                            Condition = $"Akcja = \"Delete\" && SystemZewn.Symbol = \"{System.Symbol}\" && ZapisTabela == \"Towary\"",
                            RowCount = 100,
                            LastId = lastId
                        };
                        string resultData = Integrator.Get(session, getParams);
                        XmlDocument xmlDocument = XmlDocumentCreator.Create(resultData);
                        XmlHelper.CheckForErrors(xmlDocument, IntegratorAction.Get);
                        var nodes = xmlDocument.SelectNodes("GetResult/Rows/Row/Xml")?.Cast<XmlNode>().ToList();
                        List<ZadanieSynchronizacji> synchronizationTasks = new List<ZadanieSynchronizacji>();

                        if (nodes is not null)
                        {
                            lastId = Convert.ToInt32(xmlDocument.SelectSingleNode("GetResult/LastRow/Id").InnerText);
                            foreach (var node in nodes)
                            {
                                try
                                {
                                    // Rows with blank content are skipped without counting and
                                    // without advancing the progress number.
                                    if (string.IsNullOrWhiteSpace(node.InnerText))
                                    {
                                        continue;
                                    }

                                    Trace.Write($"Przetwarzanie paczki {packageToBeDownload}.\nUsuwanie towarów: {++itemNumber} z {nodes.Count}.", "Progress");

                                    Thread.Sleep(50);

                                    XmlDocument xmlDocumentRow = XmlDocumentCreator.Create(node.FirstChild.InnerText);
                                    // The row yields the PrestaShop id of the product to delete as
                                    // ExternalId.
                                    DeleteProductRequestModel deleteProductModel = XmlHelper.Deserialize<DeleteProductRequestModel>(xmlDocumentRow);
                                    try
                                    {
                                        _productFactory.Delete(deleteProductModel.ExternalId);
                                    }
                                    catch (PrestaClientException e) when (e.ResponseHttpStatusCode == HttpStatusCode.NotFound)
                                    {
                                        // A 404 is rethrown as a message naming the id, which the
                                        // outer catch counts. Other errors from Delete reach the
                                        // outer catch unchanged.
                                        throw new global::System.Exception($"W e-sklepie PrestaShop nie znaleziono towaru z numerem ID: {deleteProductModel.ExternalId}.");
                                    }

                                    // The task is identified by the external id only; Zapis is
                                    // left empty.
                                    synchronizationTasks.Add(new ZadanieSynchronizacji()
                                    {
                                        Akcja = "Delete",
                                        SystemZewn = System.Symbol,
                                        Tabela = "Towary",
                                        ZapisZewn = deleteProductModel.ExternalId.ToString(),
                                        Zapis = ""
                                    });

                                    result.Completed++;
                                }
                                catch (global::System.Exception e)
                                {
                                    result.Interrupted++;
                                    result.Logs.Add(ExceptionHelper.ModifyExceptionWhenWrongCredentials(e));
                                }
                            }
                        }

                        // Here the end-of-data test runs after the items, unlike in Add; either
                        // order stops after the first empty package.
                        if (nodes == null || nodes.Count == 0) listIsNotEmpty = false;

                        Soneta.Core.SystemZewnESklep synchroSystem = (Soneta.Core.SystemZewnESklep)session[System];
                        TaskActions.DeleteSynchronizationTasks(synchroSystem, synchronizationTasks);
                        transaction.Commit();
                    }
                    session.Save();
                }
            }

            return result;
        }
        #endregion

        #region Images update

        /// <summary>
        /// Re-sends images for products queued with the UpdateImages action. It pages like Add and
        /// stops the same way when the comparer reports a repeated result. Each row must hold
        /// product/id and product/guid; the product is read from PrestaShop and its images are
        /// replaced by updateImages.
        /// </summary>
        public ResultCounter UpdateImages()
        {
            var listIsNotEmpty = true;
            ResultCounter result = new();
            ResultComparer resultComparer = new ResultComparer();
            var packageToBeDownload = 0;
            var lastId = 0;

            while (listIsNotEmpty)
            {
                var itemNumber = 0;
                packageToBeDownload++;

                using (Session session = System.Session.Login.CreateSession())
                {
                    using (ITransaction transaction = session.Logout(true))
                    {
                        GetParams getParams = new GetParams()
                        {
                            TableName = "Towary",
                            SchemaName = "Presta_Products_Upload",
                            Search = IntegratorSearch.Options,
                            ExternalSystem = System.Symbol,
                            SchemaParam = System.Symbol,
                            ActionName = "UpdateImages",
                            RowCount = 100,
                            LastId = lastId
                        };
                        string resultData = Integrator.Get(session, getParams);
                        if (resultComparer.IsTheSame(resultData)) return result;
                        XmlDocument xmlDocument = XmlDocumentCreator.Create(resultData);

                        XmlHelper.CheckForErrors(xmlDocument, IntegratorAction.Get);
                        var nodes = xmlDocument.SelectNodes("GetResult/Rows/Row/Xml")?.Cast<XmlNode>().ToList();
                        List<ZadanieSynchronizacji> synchronizationTasks = new List<ZadanieSynchronizacji>();

                        if (nodes == null || nodes.Count == 0) listIsNotEmpty = false;

                        if (nodes is not null)
                        {
                            lastId = Convert.ToInt32(xmlDocument.SelectSingleNode("GetResult/LastRow/Id").InnerText);

                            foreach (var node in nodes)
                            {
                                try
                                {
                                    Trace.Write($"Przetwarzanie paczki {packageToBeDownload}.\n{StringHelper.TraceAction("UpdateImages")}{++itemNumber} z {nodes.Count}.", "Progress");
                                    Thread.Sleep(20);



                                    XmlDocument xmlDocumentRow = XmlDocumentCreator.Create(node.FirstChild.InnerText);

                                    var idNode = xmlDocumentRow.SelectSingleNode("product/id");
                                    // int.Parse needs the id text; a missing node or non-numeric
                                    // text throws, and the item is counted as interrupted.
                                    int id = int.Parse(xmlDocumentRow.SelectSingleNode("product/id").InnerText);

                                    var guid = xmlDocumentRow.SelectSingleNode("product/guid").InnerText;

                                    // The shop's current copy of the product is what updateImages
                                    // edits and sends with Update.
                                    var product = _productFactory.Get(id);

                                    updateImages(xmlDocumentRow, product);

                                    // ZapisZewn is fixed at 0 here; the task is tied to the local
                                    // record through the guid.
                                    synchronizationTasks.Add(new ZadanieSynchronizacji()
                                    {
                                        Akcja = "UpdateImages",
                                        SystemZewn = System.Symbol,
                                        Tabela = "Towary",
                                        Zapis = guid,
                                        ZapisZewn = "0"
                                    });

                                    result.Completed++;
                                }
                                catch (global::System.Exception e)
                                {
                                    result.Interrupted++;
                                    result.Logs.Add(ExceptionHelper.ModifyExceptionWhenWrongCredentials(e));
                                }
                            }
                        }

                        Soneta.Core.SystemZewnESklep synchroSystem = (Soneta.Core.SystemZewnESklep)session[System];
                        TaskActions.DeleteSynchronizationTasks(synchroSystem, synchronizationTasks);
                        transaction.Commit();
                    }
                    session.Save();
                }
            }

            return result;
        }
        #endregion

        #region Stock info
        /// <summary>
        /// Sends stock levels, paging like the other methods but without the comparer check. For
        /// each row it reads the parent product, picks the matching stock_available record and
        /// copies depends_on_stock, out_of_stock and quantity onto it before Update. A missing
        /// product or a failed stock update counts as interrupted. Unauthorized, and any exception
        /// without a catch here, leaves the method and the current package uncommitted.
        /// </summary>
        internal ResultCounter UpdateStockInfo()
        {
            int completed = 0;
            var listIsNotEmpty = true;
            var packageToBeDownload = 0;
            var lastId = 0;

            ResultCounter result = new ResultCounter();

            while (listIsNotEmpty)
            {
                var itemNumber = 0;
                packageToBeDownload++;

                using (Session session = System.Session.Login.CreateSession())
                {
                    using (ITransaction transaction = session.Logout(true))
                    {
                        GetParams getParams = new GetParams()
                        {
                            TableName = "Towary",
                            SchemaName = "Presta_StockStatus_Upload",
                            Search = IntegratorSearch.Options,
                            ExternalSystem = System.Symbol,
                            SchemaParam = System.Symbol,
                            ActionName = "UpdateStockInfo",
                            RowCount = 100,
                            LastId = lastId
                        };

                        string resultData = Integrator.Get(session, getParams);
                        XmlDocument xmlDocument = XmlDocumentCreator.Create(resultData);
                        var nodes = xmlDocument.SelectNodes("GetResult/Rows/Row/Xml")?.Cast<XmlNode>().ToList();
                        XmlHelper.CheckForErrors(xmlDocument, IntegratorAction.Get);
                        List<ZadanieSynchronizacji> synchronizationTasks = new List<ZadanieSynchronizacji>();

                        if (nodes is not null)
                        {
                            lastId = Convert.ToInt32(xmlDocument.SelectSingleNode("GetResult/LastRow/Id").InnerText);
                            foreach (var node in nodes)
                            {
                                if (string.IsNullOrWhiteSpace(node.InnerText))
                                {
                                    continue;
                                }

                                Trace.Write($"Przetwarzanie paczki {packageToBeDownload}.\nWysyłanie stanów magazynowych: {++itemNumber} z {nodes.Count}.", "Progress");

                                Thread.Sleep(20);

                                XmlDocument xmlDocumentRow = XmlDocumentCreator.Create(node.FirstChild.InnerText);
                                // The row describes one stock entry: id_product,
                                // id_product_attribute and the three values to copy.
                                stock_available_proxy stockAvailable = XmlHelper.Deserialize<stock_available_proxy>(xmlDocumentRow);

                                product parentProduct = null;
                                try
                                {
                                    // Fetched first, so a product missing in PrestaShop is
                                    // reported by id before any stock lookup.
                                    parentProduct = _productFactory.Get(stockAvailable.id_product);
                                }
                                catch (PrestaClientException e) when (e.ResponseHttpStatusCode == HttpStatusCode.NotFound)
                                {
                                    result.Logs.Add(CoreTools.TranslateFormat("W e-sklepie PrestaShop nie znaleziono towaru z numerem ID: {0}.", stockAvailable.id_product));
                                    result.Interrupted++;
                                    continue;
                                }
                                catch (PrestaClientException e) when (e.ResponseHttpStatusCode == HttpStatusCode.Unauthorized)
                                {
                                    // Unlike NotFound, Unauthorized is not counted: it is rethrown
                                    // with the adjusted message and leaves the method.
                                    throw new global::System.Exception(ExceptionHelper.ModifyExceptionWhenWrongCredentials(e));
                                }
                                // All stock records of the product are loaded with a filter on
                                // id_product.
                                List<stock_available> stockAvailableList = _stockAvailableFactory.GetByFilter(new Dictionary<string, string>() {{ "id_product", parentProduct.id.ToString() } }, string.Empty, string.Empty);
                                // A non-zero id_product_attribute selects that combination's
                                // record, and 0 selects the product's own record. Example:
                                // id_product 12 with id_product_attribute 0 picks the record of
                                // product 12 whose attribute is 0. First throws when no such
                                // record exists.
                                stock_available stockAvailableOnList = stockAvailable.id_product_attribute != 0 ? stockAvailableList.First(x => x.id_product_attribute == stockAvailable.id_product_attribute) : stockAvailableList.First(x => x.id_product_attribute == 0);
                                stockAvailableOnList.depends_on_stock = stockAvailable.depends_on_stock;
                                stockAvailableOnList.out_of_stock = stockAvailable.out_of_stock;
                                stockAvailableOnList.quantity = stockAvailable.quantity;
                                try
                                {
                                    // Only a PrestaClientException from Update is counted here;
                                    // the item is then left off the task list.
                                    _stockAvailableFactory.Update(stockAvailableOnList);
                                }
                                catch (PrestaClientException e)
                                {
                                    result.Interrupted++;
                                    result.Logs.Add(ExceptionHelper.ModifyExceptionWhenWrongCredentials(e));
                                    continue;
                                }

                                // ZapisZewn carries the parent product id, so several combinations
                                // of one product produce entries with the same value.
                                synchronizationTasks.Add(new ZadanieSynchronizacji()
                                {
                                    Akcja = "UpdateStockInfo",
                                    SystemZewn = System.Symbol,
                                    Tabela = "Towary",
                                    Zapis = "",
                                    ZapisZewn = parentProduct.id.ToString()
                                });

                                completed += 1;
                                result.Completed += 1;
                            }
                        }

                        if (nodes == null || nodes.Count == 0) listIsNotEmpty = false;

                        Soneta.Core.SystemZewnESklep synchroSystem = (Soneta.Core.SystemZewnESklep)session[System];
                        TaskActions.DeleteSynchronizationTasks(synchroSystem, synchronizationTasks);
                        
                        transaction.Commit();
                    }
                    session.Save();
                }
            }
            return result;
        }
        #endregion

        /// <summary>
        /// Returns the text of {type}/guid and removes that element; for type product it reads
        /// product/guid. A missing node gives null and leaves the document unchanged.
        /// </summary>
        private static string GetGuidAndRemoveNode(string type, XmlDocument xmlDocumentRow)
        {
            XmlNode guidNode = xmlDocumentRow.SelectSingleNode($"{type}/guid");
            string guid = guidNode?.InnerText;

            guidNode?.ParentNode?.RemoveChild(guidNode);

            return guid;
        }

        /// <summary>
        /// Builds a name-to-value map from product/associations/product_features, skipping pairs
        /// whose name or value is empty, and removes the product_features element from the row
        /// document. A name repeated in the row makes Dictionary.Add throw ArgumentException, which
        /// the calling loop counts as an interrupted item.
        /// </summary>
        private Dictionary<string, string> GetFeaturesNode(XmlDocument xmlDocumentRow)
        {
            Dictionary<string, string> collection = new Dictionary<string, string>();
            XmlNode features = xmlDocumentRow.SelectSingleNode("product/associations/product_features");

            if (features != null)
            {
                XmlNodeList featureNodes = xmlDocumentRow.SelectNodes("product/associations/product_features/product_feature");
                foreach (XmlNode featureNode in featureNodes)
                {
                    string name = featureNode.SelectSingleNode("name")?.InnerText;
                    string value = featureNode.SelectSingleNode("value")?.InnerText;
                    if (!string.IsNullOrEmpty(name) && !string.IsNullOrEmpty(value))
                        collection.Add(name, value);
                }
                features.ParentNode.RemoveChild(features);
            }

            return collection;
        }

        /// <summary>
        /// Updates existing PrestaShop products from rows queued with the Update action, paging
        /// like Add. Each row is deserialized into modifiedProduct and the shop's current product
        /// is fetched by the same id. Both are passed to ObjectHelper.CopyNotNullProperties, and
        /// product is then sent with Update.
        /// </summary>
        public ResultCounter UpdateProducts()
        {
            ResultCounter result = new ResultCounter();
            ResultComparer resultComparer = new ResultComparer();
            var listIsNotEmpty = true;
            var packageToBeDownload = 0;
            var lastId = 0;

            while (listIsNotEmpty)
            {
                var itemNumber = 0;
                packageToBeDownload++;

                using (Session session = System.Session.Login.CreateSession())
                {
                    using (ITransaction transaction = session.Logout(true))
                    {
                        GetParams getParams = new GetParams()
                        {
                            TableName = "Towary",
                            SchemaName = "Presta_Products_Upload",
                            Search = IntegratorSearch.Options,
                            ExternalSystem = System.Symbol,
                            SchemaParam = System.Symbol,
                            ActionName = "Update",
                            RowCount = 100,
                            LastId = lastId
                        };
                        string resultData = Integrator.Get(session, getParams);
                        if (resultComparer.IsTheSame(resultData)) return result;
                        XmlDocument xmlDocument = XmlDocumentCreator.Create(resultData);
                        XmlHelper.CheckForErrors(xmlDocument, IntegratorAction.Get);
                        var nodes = xmlDocument.SelectNodes("GetResult/Rows/Row/Xml")?.Cast<XmlNode>().ToList();
                        List<ZadanieSynchronizacji> synchronizationTasks = new List<ZadanieSynchronizacji>();

                        if (nodes == null || nodes.Count == 0) listIsNotEmpty = false;

                        if (nodes is not null)
                        {
                            lastId = Convert.ToInt32(xmlDocument.SelectSingleNode("GetResult/LastRow/Id").InnerText);

                            foreach (var node in nodes)
                            {
                                try
                                {
                                    Trace.Write($"Przetwarzanie paczki {packageToBeDownload}.\n{StringHelper.TraceAction("Update")}{++itemNumber} z {nodes.Count}.", "Progress");
                                    Thread.Sleep(20);

                                    XmlDocument xmlDocumentRow = XmlDocumentCreator.Create(node.FirstChild.InnerText);
                                    var guid = GetGuidAndRemoveNode("product", xmlDocumentRow);

                                    RestResponse response;
                                    using (var sw = new StringWriter())
                                    {
                                        using (var xw = XmlWriter.Create(sw))
                                        {
                                            xmlDocumentRow.WriteTo(xw);
                                            xw.Flush();
                                            response = new RestResponse { Content = sw.GetStringBuilder().ToString() };
                                        }
                                    }

                                    var deserializer = new XmlDeserializer();
                                    product modifiedProduct = deserializer.Deserialize<product>(response);

                                    product product;
                                    try
                                    {
                                        // modifiedProduct.id must be set, because Value throws
                                        // when it is null; a 404 becomes a message naming the id.
                                        product = _productFactory.Get(modifiedProduct.id.Value);
                                    }
                                    catch (PrestaClientException e) when (e.ResponseHttpStatusCode == HttpStatusCode.NotFound)
                                    {
                                        throw new global::System.Exception($"W e-sklepie PrestaShop nie znaleziono towaru z numerem ID: {modifiedProduct.id}.");
                                    }
                                    // Accessories and combinations are taken from the shop's copy
                                    // into modifiedProduct before the properties are copied.
                                    modifiedProduct.associations.accessories = product.associations.accessories;
                                    modifiedProduct.associations.combinations = product.associations.combinations;
                                    ObjectHelper.CopyNotNullProperties(modifiedProduct, product);
                                    
                                    // As in Add, a row without a guid is skipped uncounted, but
                                    // only after the shop product has been fetched.
                                    if (string.IsNullOrEmpty(guid))
                                    {
                                        continue;
                                    }
                                    // When the row has features, updateFeatures itself sends
                                    // modifiedProduct with Update before product is sent on the
                                    // next line.
                                    updateFeatures(xmlDocumentRow, modifiedProduct);
                                    _productFactory.Update(product);
                                    synchronizationTasks.Add(new ZadanieSynchronizacji()
                                    {
                                        Akcja = "Update",
                                        SystemZewn = System.Symbol,
                                        Tabela = "Towary",
                                        Zapis = guid,
                                        ZapisZewn = modifiedProduct.id.Value.ToString()
                                    });
                                    result.Completed++;
                                }
                                catch (global::System.Exception e)
                                {
                                    result.Interrupted++;
                                    result.Logs.Add(ExceptionHelper.ModifyExceptionWhenWrongCredentials(e));
                                }
                            }
                        }

                        Soneta.Core.SystemZewnESklep synchroSystem = (Soneta.Core.SystemZewnESklep)session[System];
                        TaskActions.DeleteSynchronizationTasks(synchroSystem, synchronizationTasks);
                        transaction.Commit();
                    }
                    session.Save();
                }
            }

            return result;
        }

        /// <summary>
        /// Adds new feature definitions before deleting removed ones. The two steps commit in
        /// separate sessions, so a failure during deletion does not undo the additions.
        /// </summary>
        public void UpdateAttributes()
        {
            AddAttributes();
            DeleteAttributes();
        }

        /// <summary>
        /// Deletes PrestaShop feature definitions named in pending Delete tasks for FeatureDefs of
        /// this system, in a single request with no RowCount or LastId set. There is no per-item
        /// catch: an exception from any row leaves the method before Commit, so no task from this
        /// call is removed.
        /// </summary>
        private void DeleteAttributes()
        {
            using (var session = System.Session.Login.CreateSession())
            {
                using (var transaction = session.Logout(true))
                {
                    GetParams getParams = new GetParams()
                    {
                        TableName = "ZadaniaZewnSynch",
                        SchemaName = "Presta_AttributeDefs_Delete",
                        ExternalSystem = System.Symbol,
                        ActionName = "Delete",
                        Search = IntegratorSearch.Condition,
                        Condition = $"Akcja == \"Delete\" && SystemZewn.Symbol == \"{System.Symbol}\" && ZapisTabela == \"FeatureDefs\""
                    };
                    var result = Integrator.Get(session, getParams);
                    var xmlDocument = XmlDocumentCreator.Create(result);
                    XmlHelper.CheckForErrors(xmlDocument, IntegratorAction.Get);
                    var nodes = xmlDocument.SelectNodes("GetResult/Rows/Row/Xml")?.Cast<XmlNode>().ToList();
                    List<ZadanieSynchronizacji> synchronizationTasks = new List<ZadanieSynchronizacji>();
                    foreach (var node in nodes)
                    {
                        if (string.IsNullOrWhiteSpace(node.InnerText))
                        {
                            continue;
                        }

                        XmlDocument xmlDocumentRow = XmlDocumentCreator.Create(node.FirstChild.InnerText);
                        DeleteAttributeRequestModel deleteAttributeModel = XmlHelper.Deserialize<DeleteAttributeRequestModel>(xmlDocumentRow);
                        _productFeatureFactory.Delete(deleteAttributeModel.ExternalId);
                        synchronizationTasks.Add(new ZadanieSynchronizacji()
                        {
                            Akcja = "Delete",
                            SystemZewn = System.Symbol,
                            Tabela = "FeatureDefs",
                            Zapis = "",
                            ZapisZewn = deleteAttributeModel.ExternalId.ToString()
                        });
                    }

                    var synchroSystem = (Soneta.Core.SystemZewnESklep)session[System];
                    TaskActions.DeleteSynchronizationTasks(synchroSystem, synchronizationTasks);
                    transaction.Commit();
                }
                session.Save();
            }
        }

        /// <summary>
        /// Creates PrestaShop feature definitions for FeatureDefs rows queued with the Add action.
        /// RowCount is Int32.MaxValue, so all rows come in one request with no paging loop. A task
        /// is recorded only when Add returns a feature, and an exception in any row leaves before
        /// Commit.
        /// </summary>
        private void AddAttributes()
        {
            using (var session = System.Session.Login.CreateSession())
            {
                using (var transaction = session.Logout(true))
                {
                    GetParams getParams = new GetParams()
                    {
                        TableName = "FeatureDefs",
                        SchemaName = "Presta_AttributeDefs_Upload",
                        ExternalSystem = System.Symbol,
                        ActionName = "Add",
                        Search = IntegratorSearch.Options,
                        RowCount = Int32.MaxValue
                    };
                    var result = Integrator.Get(session, getParams);
                    var xmlDocument = XmlDocumentCreator.Create(result);
                    XmlHelper.CheckForErrors(xmlDocument, IntegratorAction.Get);
                    var nodes = xmlDocument.SelectNodes("GetResult/Rows/Row/Xml")?.Cast<XmlNode>().ToList();
                    List<ZadanieSynchronizacji> synchronizationTasks = new List<ZadanieSynchronizacji>();
                    foreach (var node in nodes)
                    {
                        XmlDocument xmlDocumentRow = XmlDocumentCreator.Create(node.FirstChild.InnerText);
                        var guid = GetGuidAndRemoveNode("product_feature", xmlDocumentRow);

                        RestResponse response;
                        using (var sw = new StringWriter())
                        {
                            using (var xw = XmlWriter.Create(sw))
                            {
                                xmlDocumentRow.WriteTo(xw);
                                xw.Flush();
                                response = new RestResponse { Content = sw.GetStringBuilder().ToString() };
                            }
                        }

                        var deserializer = new XmlDeserializer();
                        // Same RestResponse wrapping as in Add, here producing a product_feature
                        // whose guid was removed beforehand.
                        product_feature productFeature = deserializer.Deserialize<product_feature>(response);
                        var addedProductFeature = _productFeatureFactory.Add(productFeature);
                        if (addedProductFeature is not null)
                            synchronizationTasks.Add(new ZadanieSynchronizacji()
                            {
                                Akcja = "Add",
                                SystemZewn = System.Symbol,
                                Tabela = "FeatureDefs",
                                Zapis = guid,
                                ZapisZewn = addedProductFeature.id.ToString()
                            });
                    }

                    var synchroSystem = (Soneta.Core.SystemZewnESklep)session[System];
                    TaskActions.DeleteSynchronizationTasks(synchroSystem, synchronizationTasks);
                    transaction.Commit();
                }
                session.Save();
            }
        }

        /// <summary>
        /// Forwards paging straight to the product factory, which interprets page and pageSize.
        /// </summary>
        public List<product> GetAllProducts(int page, int pageSize) => _productFactory.GetAll(page, pageSize);
    }
}
