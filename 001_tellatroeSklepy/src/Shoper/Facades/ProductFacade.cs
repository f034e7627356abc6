/*
 * Sends product data from the ERP to a Shoper shop through its REST API, and imports single
 * products back. Each batch method repeats a cycle: it opens a fresh session, asks Integrator.Get
 * for up to 100 task rows after lastId, and parses the XML embedded in each row into a DTO. It
 * then calls a factory and records a ZadanieSynchronizacji for each row that succeeded. Those
 * tasks are removed through TaskActions.DeleteSynchronizationTasks before the transaction is
 * committed and the session saved, so a task leaves the queue only once the shop accepted its row.
 * The access token comes from AuthFactory once per call, and row failures go into the
 * ResultCounter's Interrupted and Logs. UpdateAttributes runs AddAttributes before
 * DeleteAttributes.
 */
using Newtonsoft.Json;
using tellatro.e_Sklepy.Exceptions;
using tellatro.e_Sklepy.Helpers;
using tellatro.e_Sklepy.PrestaShop.Model.Other;
using RestSharp;
using RestSharp.Deserializers;
using tellatro.e_Sklepy.Shoper.Factories;
using tellatro.e_Sklepy.Shoper.Model;
using tellatro.e_Sklepy.Shoper.Model.Categories;
using tellatro.e_Sklepy.Shoper.Model.Common;
using tellatro.e_Sklepy.Shoper.Model.Product;
using tellatro.Integrator;
using Soneta.Business;
using Soneta.Core;
using Soneta.Tools;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml;

namespace tellatro.e_Sklepy.Shoper.Facades
{
    /// <summary>
    /// Adds Shoper product, stock, image and attribute calls on top of FacadeBase, which supplies
    /// System, LogPath and Integrator. Paging state such as lastId and the ResultCounter is local
    /// to each method, so separate calls share only the factories below.
    /// </summary>
    public class ProductFacade : FacadeBase
    {
        /// <summary>
        /// Every factory is built in the constructor from the same server address and LogPath. None
        /// of them holds a token, so every call made through them passes the access token
        /// explicitly.
        /// </summary>
        private readonly ProductFactory _productFactory;
        private readonly ProductImagesFactory _productImagesFactory;

        private readonly AttributeGroupsFactory _attributeGroupsFactory;
        private readonly AttributesFactory _attributesFactory;

        private readonly AuthFactory _authFactory;

        private readonly CategoryFactory _categoryFactory;

        /// <summary>
        /// Name used when the configuration has no default attribute group. AddAttributes also
        /// writes it back into the configuration.
        /// </summary>
        private const string DefaultAttributeGroupName = "Podstawowy";

        /// <summary>
        /// Only AuthFactory receives the user and password. The other factories get just the
        /// server, so every token used in this class comes from _authFactory.
        /// </summary>
        public ProductFacade(ICredentials credentials, SystemZewnESklep system) : base(credentials, system)
        {
            _productFactory = new ProductFactory(credentials.Server, LogPath);
            _authFactory = new AuthFactory(credentials.Server, credentials.User, credentials.Password, LogPath);
            _productImagesFactory = new ProductImagesFactory(credentials.Server, LogPath);
            _attributeGroupsFactory = new AttributeGroupsFactory(credentials.Server, LogPath);
            _categoryFactory = new CategoryFactory(credentials.Server, LogPath);
            _attributesFactory = new AttributesFactory(credentials.Server, LogPath);
        }

        /// <summary>
        /// Sends stock levels for queued Towary tasks, package by package. The loop stops after a
        /// package that has no rows. For example, packages of 100, 100, 30 and then none make four
        /// passes. Products the shop does not know are logged and counted as Interrupted, and their
        /// tasks stay queued.
        /// </summary>
        internal ResultCounter UpdateStockInfo()
        {
            // One token is fetched before the loop and reused by every package of this run.
            var accessToken = _authFactory.GetAccessToken();
            var sentRows = 0;

            var repeat = true;
            var packageNumber = 0;
            var lastId = 0;
            var operationResult = new ResultCounter();
            while (repeat)
            {
                var rowNumber = 0;
                packageNumber++;
                // A new session per package means each package's task deletions are committed and
                // saved on their own. An exception in a later package does not undo earlier
                // packages.
                using (var session = System.Session.Login.CreateSession())
                {
                    using (var tx = session.Logout(true))
                    {
                        // LastId carries the last row id of the previous package, so each Get
                        // continues after it. The first call starts at 0.
                        var package = Integrator.Get(session, new GetParams
                        {
                            TableName = "Towary",
                            SchemaName = "Shoper_StockStatus_Upload",
                            Search = IntegratorSearch.Options,
                            SchemaParam = System.Symbol,
                            ExternalSystem = System.Symbol,
                            ActionName = "UpdateStockInfo",
                            RowCount = 100,
                            LastId = lastId
                        });
                        // The Integrator answers with an XML string. Each Rows/Row/Xml node holds
                        // one more serialized XML document for a single product.
                        var packageDocument = XmlDocumentCreator.Create(package);
                        // The null-conditional keeps xmlRows null when SelectNodes returns null.
                        // That case is handled below in the same way as an empty package.
                        var xmlRows = packageDocument.SelectNodes("GetResult/Rows/Row/Xml")?.Cast<XmlNode>().ToList();
                        XmlHelper.CheckForErrors(packageDocument, IntegratorAction.Get);
                        var listOfTasks = new List<ZadanieSynchronizacji>();

                        if (xmlRows != null)
                        {
                            // The id of the package's last row becomes the paging point for the
                            // next Get.
                            lastId = Convert.ToInt32(packageDocument.SelectSingleNode("GetResult/LastRow/Id").InnerText);
                            
                            foreach (var xmlRow in xmlRows)
                            {
                                // Rows with blank Xml are skipped without being counted, and their
                                // tasks are not deleted.
                                if (string.IsNullOrWhiteSpace(xmlRow.InnerText))
                                    continue;
                                // rowNumber counts only non-blank rows, while the total shown is
                                // all rows in the package. With 100 rows of which 2 are blank, the
                                // last message reads 98 of 100.
                                global::System.Diagnostics.Trace.Write($"Przetwarzanie paczki {packageNumber}.\nWysyłanie stanów magazynowych: {++rowNumber} z {xmlRows.Count}.",
                                    "Progress");
                                // 20 ms per row adds about two seconds to a full package of 100
                                // rows.
                                Thread.Sleep(20);
                                // The Xml node's first child carries the row document as text, so
                                // it is parsed a second time into its own XmlDocument.
                                var rowDocument = XmlDocumentCreator.Create(xmlRow.FirstChild.InnerText);

                                var data = XmlHelper.Deserialize<ProductStockForUpdateDto>(rowDocument);
                                // Only ResourceNotFoundException is handled here. Any other
                                // exception leaves the method, so this package's Commit and Save
                                // are skipped.
                                try
                                {
                                    _productFactory.UpdateStockInfo(data, accessToken.AccessToken);
                                }
                                catch (ResourceNotFoundException)
                                {
                                    // The task is left queued because nothing is added to
                                    // listOfTasks for this row, so the next run retries it.
                                    operationResult.Logs.Add(CoreTools.TranslateFormat("W e-sklepie Shoper nie znaleziono towaru z numerem ID: {0}.", data.product_id));
                                    operationResult.Interrupted++;
                                    continue;
                                }
                                // Zapis (the Guid, or an empty string when absent) and ZapisZewn
                                // (the shop product id) identify which queued task
                                // DeleteSynchronizationTasks removes.
                                listOfTasks.Add(new ZadanieSynchronizacji
                                {
                                    Akcja = "UpdateStockInfo",
                                    SystemZewn = System.Symbol,
                                    Tabela = "Towary",
                                    Zapis = !string.IsNullOrWhiteSpace(data.Guid) ? data.Guid : "",
                                    ZapisZewn = data.product_id.ToString()
                                });
                                sentRows++;
                                operationResult.Completed++;
                            }
                        }

                        // This is checked after the rows are handled, so the package that ends the
                        // loop still has its tasks deleted and committed.
                        if (xmlRows == null || xmlRows.Count == 0) repeat = false;
                        // Looks the system up through the package's own session, so the task
                        // deletions belong to that session's transaction.
                        var mySystem = (SystemZewnESklep)session[System];

                        // Only rows that reached listOfTasks, meaning successful ones, are removed
                        // from the queue.
                        TaskActions.DeleteSynchronizationTasks(mySystem, listOfTasks);
                        tx.Commit();
                    }
                    session.Save();
                }
            }

            return operationResult;
        }

        /// <summary>
        /// Imports one shop product into Towary. It loads the product by its shop id, attaches all
        /// its images, serializes it and passes it to Integrator.Update with the download schema,
        /// then returns the Guid of the resulting record. It works in System.Session rather than a
        /// new session.
        /// </summary>
        internal Guid AddProductToTellatro(string externalId)
        {
            var accessToken = _authFactory.GetAccessToken();
            // int.Parse throws FormatException when externalId is not a whole number, before any
            // shop call is made.
            var product = _productFactory.GetProduct(int.Parse(externalId), accessToken.AccessToken);
            // product_id.Value throws InvalidOperationException if the fetched product has no id.
            product.Images = _productImagesFactory.GetAllProductImages(accessToken.AccessToken, product.product_id.Value).ToList();

            var xmlRow = XmlHelper.SerializeToXml(product);
            using (var tx = System.Session.Logout(true))
            {
                var package = Integrator.Update(System.Session, new UpdateParams
                {
                    TableName = "Towary",
                    SchemaName = "Shoper_Products_Download",
                    SchemaParam = System.Symbol,
                    ExternalSystem = System.Symbol,
                    Data = XmlHelper.CreateUpdateParamsData(xmlRow)
                });
                var packageDocument = XmlDocumentCreator.Create(package);
                var xmlRows = packageDocument.SelectNodes("UpdateResult/Rows/Row")
                    ?.Cast<XmlNode>()
                    .ToList();

                // Errors are checked before the Guid is read, so a failed import reports the
                // Integrator's error message.
                XmlHelper.CheckForErrors(packageDocument, IntegratorAction.Update);
                var guid = xmlRows.First().SelectSingleNode("Guid").InnerText;
                tx.Commit();

                // Guid.Parse throws FormatException if the returned Guid text is not a valid Guid.
                // In that case the transaction has already been committed.
                return Guid.Parse(guid);
            }
        }

        /// <summary>
        /// Additions run before deletions, each in its own session and transaction.
        /// </summary>
        internal void UpdateAttributes()
        {
            AddAttributes();
            DeleteAttributes();
        }

        /// <summary>
        /// Removes shop attributes for queued Delete tasks on FeatureDefs of this system. The Get
        /// sets no RowCount or LastId, so this is a single pass with no package loop.
        /// </summary>
        private void DeleteAttributes()
        {
            using (var session = System.Session.Login.CreateSession())
            {
                using (var tx = session.Logout(true))
                {
                    // The Condition limits rows to Delete tasks on FeatureDefs whose system symbol
                    // matches this system.
                    var package = Integrator.Get(session, new GetParams
                    {
                        TableName = "ZadaniaZewnSynch",
                        SchemaName = "Shoper_AttributeDefs_Delete",
                        
                        ExternalSystem = System.Symbol,
                        ActionName = IntegratorAction.Delete.ToString(),
                        Search = IntegratorSearch.Condition,
                        Condition = "Akcja == \"Delete\" && SystemZewn.Symbol == \"" + System.Symbol + "\" && ZapisTabela == \"FeatureDefs\""
                    });

                    var packageDocument = XmlDocumentCreator.Create(package);
                    XmlHelper.CheckForErrors(packageDocument, IntegratorAction.Get);
                    var xmlRows = packageDocument.SelectNodes("GetResult/Rows/Row/Xml");
                    var listOfTasks = new List<ZadanieSynchronizacji>();

                    // The token is fetched after the Integrator call, only for this pass.
                    var token = _authFactory.GetAccessToken();

                    foreach (XmlNode xmlRow in xmlRows)
                    {
                        if (string.IsNullOrWhiteSpace(xmlRow.InnerText))
                            continue;

                        // Like the stock rows, each Xml node's first child holds a row document
                        // that is parsed again.
                        var rowDocument = XmlDocumentCreator.Create(xmlRow.FirstChild.InnerText);
                        var data = XmlHelper.Deserialize<DeleteAttributeRequestModel>(rowDocument);

                        // Errors from Delete are not caught. One failing attribute stops the pass,
                        // and none of this pass's task deletions are committed.
                        _attributesFactory.Delete((int)data.ExternalId, token.AccessToken);

                        // Zapis stays empty. The shop attribute id in ZapisZewn identifies the
                        // task.
                        listOfTasks.Add(new ZadanieSynchronizacji
                        {
                            Akcja = "Delete",
                            SystemZewn = System.Symbol,
                            Tabela = "FeatureDefs",
                            Zapis = "",
                            ZapisZewn = data.ExternalId.ToString()
                        });
                    }

                    var mySystem = (SystemZewnESklep)session[System];

                    TaskActions.DeleteSynchronizationTasks(mySystem, listOfTasks);
                    tx.Commit();
                }
                session.Save();
            }
        }

        /// <summary>
        /// Makes sure one attribute group in the shop covers every category, then adds each pending
        /// FeatureDefs definition to that group. Successful additions have their tasks removed and
        /// saved before any caught error is raised.
        /// </summary>
        private void AddAttributes()
        {
            // Holds only the most recent failure. If several attributes fail, the earlier
            // exceptions are overwritten and only the last is thrown at the end.
            Exception error = null;
            using (var session = System.Session.Login.CreateSession(false, true))
            {
                using (var tx = session.Logout(true))
                {
                    // RowCount int.MaxValue asks for every pending row at once, so there is no
                    // LastId paging.
                    var getParams = new GetParams
                    {
                        TableName = "FeatureDefs",
                        SchemaName = "Shoper_AttributeDefs_Upload",
                        ExternalSystem = System.Symbol,
                        ActionName = IntegratorAction.Add.ToString(),
                        Search = IntegratorSearch.Options,
                        RowCount = int.MaxValue
                    };
                    var token = _authFactory.GetAccessToken();
                    var package = Integrator.Get(session, getParams);
                    
                    var packageDocument = XmlDocumentCreator.Create(package);

                    var attributeGroupId = 0;
                    var mySystem = (SystemZewnESklep)session[System];
                    var categoriesIds = new List<int>();
                    // The shop's category trees are flattened into one id list. It becomes the
                    // group's Categories, so the group is linked to every category
                    // TraverseCategories yields.
                    var categoryTrees = _categoryFactory.GetCategoryTree(token.AccessToken);

                    categoryTrees.ForEach(t => categoriesIds.AddRange(CategoryFacade.TraverseCategories(t).Select(c => c.Id)));

                    // With a configured name, that group is looked up by name and refreshed or
                    // created. Without one, a group with the default name is created.
                    if (!string.IsNullOrWhiteSpace(System.Config.DomyslnyZestawCech))
                    {
                        var attributeGroup = _attributeGroupsFactory.GetAttributeGroupByName(token.AccessToken, System.Config.DomyslnyZestawCech);
                        if (attributeGroup != null)
                        {
                            // The group's category list is replaced, not merged, with the full
                            // list collected above.
                            attributeGroup.Categories = categoriesIds;
                            _attributeGroupsFactory.UpdateGroup(attributeGroup, token.AccessToken);
                        }

                        // If the configured group name is found in the shop, that group's id is
                        // used and its categories are refreshed first. Otherwise a new group is
                        // added under the configured name, so later runs find it.
                        attributeGroupId = attributeGroup?.AttributeGroupId ?? _attributeGroupsFactory.Add(new AttributeGroupForCreationDto()
                        {
                            Active = true,
                            LangId = 1,
                            Name = System.Config.DomyslnyZestawCech,
                            Categories = categoriesIds
                        }, token.AccessToken);
                    }
                    else
                    {
                        // The default name is stored in the session-bound configuration, which
                        // session.Save persists. A later run then takes the lookup branch and
                        // finds the group created here.
                        mySystem.Config.DomyslnyZestawCech = DefaultAttributeGroupName;
                        // The id returned by Add is the group every attribute below is assigned
                        // to.
                        attributeGroupId = _attributeGroupsFactory.Add(new AttributeGroupForCreationDto()
                        {
                            Active = true,
                            LangId = 1,
                            Name = DefaultAttributeGroupName,
                            Categories = categoriesIds
                        }, token.AccessToken);
                    }

                    XmlHelper.CheckForErrors(packageDocument, IntegratorAction.Get);
                    // A null result from SelectNodes is not guarded here, unlike the paged
                    // methods.
                    var xmlRows = packageDocument.SelectNodes("GetResult/Rows/Row/Xml");
                    var listOfTasks = new List<ZadanieSynchronizacji>();

                    foreach (XmlNode xmlRow in xmlRows)
                    {
                        // There is no blank-row check here. Every row must carry a document in its
                        // first child.
                        var rowDocument = XmlDocumentCreator.Create(xmlRow.FirstChild.InnerText);
                        string xmlContent;
                        // The task row is written back out as an XML string because RestSharp's
                        // XmlDeserializer reads from the Content property of a RestResponse.
                        using (var stringWriter = new StringWriter())
                        using (var xmlTextWriter = XmlWriter.Create(stringWriter))
                        {
                            rowDocument.WriteTo(xmlTextWriter);
                            xmlTextWriter.Flush();
                            xmlContent = stringWriter.GetStringBuilder().ToString();
                        }
                        
                        var response = new RestResponse{ Content = xmlContent };
                        var deserializer = new XmlDeserializer();

                        var data = deserializer.Deserialize<AttributeDto>(response);
                        // The group id from the task data is overridden, so every attribute lands
                        // in the group chosen above.
                        data.attribute_group_id = attributeGroupId;

                        int currentId;
                        try
                        {
                            // Add returns the shop's new attribute id, which is stored in
                            // ZapisZewn of the task.
                            currentId = _attributesFactory.Add(data, token.AccessToken);
                        }
                        catch (Exception e)
                        {
                            // A refused attribute keeps its task; the ones added are still
                            // recorded below, and the error is raised once they are saved.
                            error = e;
                            continue;
                        }

                        // Zapis is the Guid carried in the task data, so the matching FeatureDefs
                        // task is removed.
                        listOfTasks.Add(new ZadanieSynchronizacji
                        {
                            Akcja = "Add",
                            SystemZewn = System.Symbol,
                            Tabela = "FeatureDefs",
                            Zapis = data.Guid,
                            ZapisZewn = currentId.ToString()
                        });
                    }
                    // Deletions and the commit run before the rethrow below, so attributes already
                    // added are not re-sent on the next run.
                    TaskActions.DeleteSynchronizationTasks(mySystem, listOfTasks);
                    tx.Commit();
                }
                session.Save();
            }
            // Raised only after session.Save, so callers see the failure while the successful part
            // stays saved.
            if (error != null) throw error;
        }

        /// <summary>
        /// Replaces each queued product's shop images with the ones from the ERP. It deletes every
        /// existing image, uploads the new ones with the default image first, and points the
        /// product's stock.gfx_id at the default image. Paging works as in UpdateStockInfo, with an
        /// extra early exit through ResultComparer.
        /// </summary>
        internal ResultCounter UpdateImages()
        {
            var repeat = true;
            var operationResult = new ResultCounter();
            var accessToken = _authFactory.GetAccessToken();
            // One comparer for the whole run, so each package can be compared with earlier ones.
            var comparer = new ResultComparer();
            var packageNumber = 0;
            var lastId = 0;
            while (repeat)
            {
                var rowNumber = 0;
                packageNumber++;
                using (var session = System.Session.Login.CreateSession())
                {
                    using (var tx = session.Logout(true))
                    {
                        var package = Integrator.Get(session, new GetParams
                        {
                            TableName = "Towary",
                            SchemaName = "Shoper_Products_Upload",
                            Search = IntegratorSearch.Options,
                            SchemaParam = System.Symbol,
                            ExternalSystem = System.Symbol,
                            ActionName = "UpdateImages",
                            RowCount = 100,
                            LastId = lastId
                        });

                        // When IsTheSame returns true, the counts so far are returned at once.
                        // This package's transaction is disposed without Commit and its session is
                        // not saved.
                        if (comparer.IsTheSame(package))
                            return operationResult;
                        var packageDocument = XmlDocumentCreator.Create(package);
                        XmlHelper.CheckForErrors(packageDocument, IntegratorAction.Get);
                        var xmlRows = packageDocument.SelectNodes("GetResult/Rows/Row/Xml")
                            ?.Cast<XmlNode>().ToList();
                        var listOfTask = new List<ZadanieSynchronizacji>();
                        // Here the stop flag is set before the rows are handled. The package is
                        // still processed and committed in this pass.
                        if (xmlRows == null || xmlRows.Count == 0) repeat = false;

                        if (xmlRows != null)
                        {
                            lastId = Convert.ToInt32(packageDocument.SelectSingleNode("GetResult/LastRow/Id").InnerText);
                            

                            foreach (var xmlRow in xmlRows)
                            {
                                try
                                {
                                    // Each row has its own try, so one failing product is counted
                                    // as Interrupted and the rest of the package goes on.
                                    var currentTrace = StringHelper.TraceAction("UpdateImages");
                                    global::System.Diagnostics.Trace.Write($"Przetwarzanie paczki {packageNumber}." + $"\n{currentTrace}{++rowNumber} z {xmlRows.Count}.", "Progress");
                                    Thread.Sleep(20);
                                    var rowDocument = XmlDocumentCreator.Create(xmlRow.FirstChild.InnerText);
                                    // The Guid is read and removed before deserializing, so
                                    // ProductDto is built from the document without it. The Guid
                                    // then serves only as the task key.
                                    var key = GetGuidAndRemoveNode("ProductDto", rowDocument);
                                    var product = XmlHelper.Deserialize<ProductDto>(rowDocument);

                                    var productImages = _productImagesFactory.GetAllProductImages(accessToken.AccessToken, product.product_id.Value).ToList();

                                    // All current images are deleted before any upload. If an
                                    // upload later fails, the product keeps fewer images until the
                                    // task, which stays queued, is retried.
                                    productImages.ForEach(i => _productImagesFactory.Delete(i.gfx_id.Value, accessToken.AccessToken));

                                    // OrderByDescending on a bool puts true first. Images
                                    // a(false), b(true), c(false) upload as b, a, c, because LINQ
                                    // ordering is stable. A product without Images just has its
                                    // old images removed.
                                    foreach (var img in product.Images?.OrderByDescending(x => x.@default) ?? Enumerable.Empty<ImageRequestDto>())
                                    {
                                        img.product_id = product.product_id;
                                        var imageId = _productImagesFactory.Add(img, accessToken.AccessToken);
                                        // For a default image the product is loaded again, given
                                        // its id, has the new image id written into stock.gfx_id,
                                        // and is saved. If several images are marked default, each
                                        // one repeats this and the last one wins.
                                        if (!img.@default) continue;
                                        var prod = _productFactory.Get(product.product_id.Value, accessToken.AccessToken);
                                        ((ProductDto)prod).product_id = product.product_id;

                                        prod.stock.gfx_id = imageId.ToString();
                                        _productFactory.UpdateProduct(prod, accessToken.AccessToken);
                                    }

                                    listOfTask.Add(new ZadanieSynchronizacji
                                    {
                                        Akcja = "UpdateImages",
                                        SystemZewn = System.Symbol,
                                        Tabela = "Towary",
                                        Zapis = key,
                                        ZapisZewn = "0"
                                    });
                                    operationResult.Completed++;
                                }
                                catch (Exception e)
                                {
                                    operationResult.Interrupted++;
                                    operationResult.Logs.Add(e.Message);
                                }
                            }
                        }
                        var mySystem = (SystemZewnESklep)session[System];

                        TaskActions.DeleteSynchronizationTasks(mySystem, listOfTask);
                        tx.Commit();
                    }

                    session.Save();
                }
            }

            return operationResult;
        }

        /// <summary>
        /// Sends changed product data for queued Update tasks, package by package, with the same
        /// paging, early exit and per-row error handling as UpdateImages.
        /// </summary>
        internal ResultCounter UpdateProducts()
        {
            var operationResult = new ResultCounter();
            var comparer = new ResultComparer();
            var repeat = true;
            var packageNumber = 0;
            var lastId = 0;
            var token = _authFactory.GetAccessToken();
            while (repeat)
            {
                var rowNumber = 0;
                packageNumber++;
                using (var session = System.Session.Login.CreateSession())
                {
                    using (var tx = session.Logout(true))
                    {
                        var package = Integrator.Get(session, new GetParams
                        {
                            TableName = "Towary",
                            SchemaName = "Shoper_Products_Upload",
                            Search = IntegratorSearch.Options,
                            SchemaParam = System.Symbol,
                            ExternalSystem = System.Symbol,
                            ActionName = IntegratorAction.Update.ToString(),
                            RowCount = 100,
                            LastId = lastId
                        });

                        if (comparer.IsTheSame(package))
                            return operationResult;
                        var packageDocument = XmlDocumentCreator.Create(package);
                        XmlHelper.CheckForErrors(packageDocument, IntegratorAction.Get);

                        var xmlRows = packageDocument.SelectNodes("GetResult/Rows/Row/Xml")
                            ?.Cast<XmlNode>().ToList();
                        var listOfTask = new List<ZadanieSynchronizacji>();

                        if (xmlRows == null || xmlRows.Count == 0) repeat = false;

                        if (xmlRows != null)
                        {
                            lastId = Convert.ToInt32(packageDocument.SelectSingleNode("GetResult/LastRow/Id").InnerText);
                            foreach (var xmlRow in xmlRows)
                            {
                                try
                                {
                                    var currentTrace = StringHelper.TraceAction("Update");
                                    global::System.Diagnostics.Trace.Write($"Przetwarzanie paczki {packageNumber}." + $"\n{currentTrace}{++rowNumber} z {xmlRows.Count}.", "Progress");
                                    Thread.Sleep(20);
                                    var rowDocument = XmlDocumentCreator.Create(xmlRow.FirstChild.InnerText);
                                    var key = GetGuidAndRemoveNode("ProductDto", rowDocument);
                                    var product = XmlHelper.Deserialize<ProductDto>(rowDocument);
                                    // A row without a Guid is skipped after deserializing. It is
                                    // neither counted nor removed from the queue.
                                    if (string.IsNullOrEmpty(key))
                                    {
                                        continue;
                                    }
                                    try
                                    {
                                        _productFactory.UpdateProduct(product, token.AccessToken);
                                    }
                                    catch (ResourceNotFoundException)
                                    {
                                        // Converts a not-found answer into a message that names
                                        // the product id. The outer catch records it as
                                        // Interrupted.
                                        throw new Exception(string.Format("W e-sklepie Shoper nie znaleziono towaru z numerem ID: {0}.", product.product_id));
                                    }

                                    // ZapisZewn takes the product id from the row, since the
                                    // product already exists in the shop.
                                    listOfTask.Add(new ZadanieSynchronizacji
                                    {
                                        Akcja = "Update",
                                        SystemZewn = System.Symbol,
                                        Tabela = "Towary",
                                        Zapis = key,
                                        ZapisZewn = product.product_id.ToString()
                                    });
                                    operationResult.Completed++;
                                }
                                catch (Exception e)
                                {
                                    operationResult.Interrupted++;
                                    operationResult.Logs.Add(e.Message);
                                }
                            }
                        }

                        var mySystem = (SystemZewnESklep)session[System];

                        TaskActions.DeleteSynchronizationTasks(mySystem, listOfTask);
                        tx.Commit();
                    }

                    session.Save();
                }
            }

            return operationResult;
        }

        /// <summary>
        /// Creates queued products in the shop, package by package, then uploads their images. The
        /// paging, early exit and per-row counting are the same as in UpdateProducts.
        /// </summary>
        public ResultCounter Add()
        {
            var token = _authFactory.GetAccessToken();
            var repeat = true;
            var operationResult = new ResultCounter();
            var comparer = new ResultComparer();
            var packageNumber = 0;
            var lastId = 0;
            while (repeat)
            {
                var rowNumber = 0;
                packageNumber++;
                using (var session = System.Session.Login.CreateSession())
                {
                    using (var tx = session.Logout(true))
                    {
                        var package = Integrator.Get(session, new GetParams
                        {
                            TableName = "Towary",
                            SchemaName = "Shoper_Products_Upload",
                            Search = IntegratorSearch.Options,
                            SchemaParam = System.Symbol,
                            ExternalSystem = System.Symbol,
                            ActionName = IntegratorAction.Add.ToString(),
                            RowCount = 100,
                            LastId = lastId
                        });

                        if (comparer.IsTheSame(package))
                            return operationResult;
                        var packageDocument = XmlDocumentCreator.Create(package);
                        XmlHelper.CheckForErrors(packageDocument, IntegratorAction.Get);

                        var xmlRows = packageDocument.SelectNodes("GetResult/Rows/Row/Xml")
                            ?.Cast<XmlNode>().ToList();
                        var listOfTask = new List<ZadanieSynchronizacji>();

                        if (xmlRows == null || xmlRows.Count == 0) repeat = false;

                        if (xmlRows != null)
                        {
                            lastId = Convert.ToInt32(packageDocument.SelectSingleNode("GetResult/LastRow/Id").InnerText);
                            foreach (var xmlRow in xmlRows)
                            {
                                try
                                {
                                    var currentTrace = StringHelper.TraceAction("Add");
                                    global::System.Diagnostics.Trace.Write($"Przetwarzanie paczki {packageNumber}." + $"\n{currentTrace}{++rowNumber} z {xmlRows.Count}.", "Progress");
                                    Thread.Sleep(20);
                                    var rowDocument = XmlDocumentCreator.Create(xmlRow.FirstChild.InnerText);
                                    var key = GetGuidAndRemoveNode("ProductDto", rowDocument);
                                    var product = XmlHelper.Deserialize<ProductDto>(rowDocument);

                                    var id = 0;
                                    try
                                    {
                                        // id stays 0 only if Add throws, and in that case the row
                                        // never reaches the task list.
                                        id = _productFactory.Add(product, token.AccessToken);
                                    }
                                    catch (Exception e)
                                    {
                                        // The shop's error text is matched by substring. A message
                                        // naming 'categories' or 'code' becomes a readable one,
                                        // checked in that order, and anything else is rethrown
                                        // unchanged.
                                        if (e.Message.Contains("'categories'"))
                                        {
                                            throw new Exception(CoreTools.TranslateFormat("Wartość pola categories dla towaru {0} jest niepoprawna.", product.code));
                                        }

                                        if (e.Message.Contains("'code'"))
                                        {
                                            throw new Exception(CoreTools.TranslateFormat("Towar o nazwie {0} już znajduje się e-sklepie.", product.code));
                                        }

                                        // A bare throw keeps the original exception and its stack
                                        // for the outer catch.
                                        throw;
                                    }

                                    // The product exists in the shop now, so its task is done
                                    // even if an image upload below fails.
                                    listOfTask.Add(new ZadanieSynchronizacji
                                    {
                                        Akcja = "Add",
                                        SystemZewn = System.Symbol,
                                        Tabela = "Towary",
                                        Zapis = key,
                                        ZapisZewn = id.ToString()
                                    });

                                    // Images follow the same order and default-image handling as
                                    // UpdateImages, but use the id just returned by Add. No
                                    // earlier images need to be deleted.
                                    if (product.Images != null && product.Images.Any())
                                    {
                                        foreach (var img in product.Images.OrderByDescending(x => x.@default))
                                        {
                                            img.product_id = id;
                                            var imageId = _productImagesFactory.Add(img, token.AccessToken);
                                            if (!img.@default) continue;
                                            var prod = _productFactory.Get(id, token.AccessToken);
                                            ((ProductDto)prod).product_id = id;

                                            prod.stock.gfx_id = imageId.ToString();
                                            _productFactory.UpdateProduct(prod, token.AccessToken);
                                        }
                                    }

                                    // Completed is counted only after every image is uploaded. An
                                    // image failure counts the row as Interrupted, though its task
                                    // was already queued for deletion.
                                    operationResult.Completed++;
                                }
                                catch (Exception e)
                                {
                                    operationResult.Interrupted++;
                                    operationResult.Logs.Add(e.Message);
                                }
                            }
                        }

                        var mySystem = (SystemZewnESklep)session[System];

                        TaskActions.DeleteSynchronizationTasks(mySystem, listOfTask);
                        tx.Commit();
                    }

                    session.Save();
                }
            }

            return operationResult;
        }

        /// <summary>
        /// Deletes shop products for queued Delete tasks on Towary of this system. It pages through
        /// ZadaniaZewnSynch by LastId until a package comes back empty, and products the shop does
        /// not know are logged as Interrupted.
        /// </summary>
        internal ResultCounter DeleteProducts()
        {
            var repeat = true;
            var operationResult = new ResultCounter();
            var packageNumber = 0;
            var lastId = 0;
            var token = _authFactory.GetAccessToken();
            while (repeat)
            {
                var rowNumber = 0;
                packageNumber++;
                using (var session = System.Session.Login.CreateSession())
                {
                    using (var tx = session.Logout(true))
                    {
                        // RowCount and LastId page through the task table itself, 100 tasks per
                        // package.
                        var package = Integrator.Get(session, new GetParams
                        {
                            TableName = "ZadaniaZewnSynch",
                            SchemaName = "Shoper_Products_Delete",
                            Search = IntegratorSearch.Condition,
                            SchemaParam = System.Symbol,
                            ExternalSystem = System.Symbol,
                            ActionName = IntegratorAction.Delete.ToString(),
                            Condition = "Akcja = \"Delete\" && SystemZewn.Symbol = \"" + System.Symbol + "\" && ZapisTabela == \"Towary\"",
                            RowCount = 100,
                            LastId = lastId
                        });
                        var packageDocument = XmlDocumentCreator.Create(package);
                        XmlHelper.CheckForErrors(packageDocument, IntegratorAction.Get);
                        var xmlRows = packageDocument.SelectNodes("GetResult/Rows/Row/Xml")?.Cast<XmlNode>().ToList();
                        var listOfTasks = new List<ZadanieSynchronizacji>();

                        if (xmlRows != null)
                        {
                            lastId = Convert.ToInt32(packageDocument.SelectSingleNode("GetResult/LastRow/Id").InnerText);
                            foreach (var xmlRow in xmlRows)
                            {
                                try
                                {
                                    // The blank check sits inside the try. continue still moves to
                                    // the next row and counts nothing.
                                    if (string.IsNullOrWhiteSpace(xmlRow.InnerText))
                                        continue;

                                    global::System.Diagnostics.Trace.Write($"Przetwarzanie paczki {packageNumber}." + $"\nUsuwanie towarów: {++rowNumber} z {xmlRows.Count}.", "Progress");
                                    // 50 ms per row, so a full package of 100 waits five seconds
                                    // in total.
                                    Thread.Sleep(50);
                                    var rowDocument = XmlDocumentCreator.Create(xmlRow.FirstChild.InnerText);

                                    var data = XmlHelper.Deserialize<DeleteProductRequestModel>(rowDocument);
                                    try
                                    {
                                        // Convert.ToInt32 throws on an ExternalId that is not
                                        // numeric. The outer catch counts that as Interrupted.
                                        _productFactory.Delete(Convert.ToInt32(data.ExternalId), token.AccessToken);
                                    }
                                    catch (ResourceNotFoundException)
                                    {

                                        // A missing product is logged and its task kept, so the
                                        // next run tries the same id again.
                                        operationResult.Logs.Add(CoreTools.TranslateFormat("W e-sklepie Shoper nie znaleziono towaru z numerem ID: {0}.", data.ExternalId));
                                        operationResult.Interrupted++;
                                        continue;
                                    }

                                    listOfTasks.Add(new ZadanieSynchronizacji
                                    {
                                        Akcja = "Delete",
                                        SystemZewn = System.Symbol,
                                        Tabela = "Towary",
                                        ZapisZewn = data.ExternalId.ToString(),
                                        Zapis = ""
                                    });

                                    operationResult.Completed++;
                                }
                                catch (Exception e)
                                {
                                    operationResult.Interrupted++;
                                    operationResult.Logs.Add(e.Message);
                                }
                            }
                        }
                        // Set after processing, so the final empty package only ends the loop.
                        if (xmlRows == null || xmlRows.Count == 0) repeat = false;

                        var mySystem = (SystemZewnESklep)session[System];

                        TaskActions.DeleteSynchronizationTasks(mySystem, listOfTasks);

                        tx.Commit();
                    }

                    session.Save();
                }
            }

            return operationResult;
        }


        /// <summary>
        /// Returns one page of shop products for mapping. totalCount is filled by the factory, and
        /// each call fetches its own token.
        /// </summary>
        public List<ProductForMappingDto> GetAllProducts(int page, int pageSize, out int totalCount)
        {
            var accessToken = _authFactory.GetAccessToken();

            var products = _productFactory.GetAllProducts(page, pageSize, accessToken.AccessToken, out totalCount).ToList();

            return products;
        }

        /// <summary>
        /// Reads the text at type/Guid and removes that node from the row document, returning null
        /// and leaving the document unchanged when it is missing. With type "ProductDto" and a
        /// document holding a Guid node x and a code node, it returns "x" and leaves only the code
        /// node.
        /// </summary>
        static string GetGuidAndRemoveNode(string type, XmlDocument xmlDocumentRow)
        {
            var guidNode = xmlDocumentRow.SelectSingleNode(type + "/Guid");
            var guid = guidNode?.InnerText;
            guidNode?.ParentNode?.RemoveChild(guidNode);
            return guid;
        }
    }
}
