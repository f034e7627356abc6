/*
 * Carries out the shop operations of the SystemZewn base for Magento. Every public operation first
 * copies the store view name into the static Helper.DefaultView. The SOAP message inspector reads
 * that value when it rewrites the /soap/default path. Downloads (orders, or one product) are
 * serialized to XML and handed to Integrator.Update inside a committed transaction. Uploads page
 * through pending rows from Integrator.Get 100 at a time, using a LastId cursor, send each row to
 * Magento, and remove the matching synchronization tasks in a fresh session per batch.
 * ReceiveOrders finishes by running UpdateOrders, so one download also pushes pending shipment and
 * comment updates.
 */
using Soneta.Business;
using Soneta.Tools;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using System.Threading;
using tellatro.Integrator;
using Soneta.Core;
using Soneta.Kasa;
using System.Diagnostics;

namespace tellatro.e_Sklepy.Magento
{
    /// <summary>
    /// Integration with a Magento shop through its SOAP API; downloaded data goes into tellatro
    /// through the Integrator, and data waiting for upload is read back from it in pages.
    /// </summary>
    public class MagentoSystemZewn : SystemZewn
    {
        /// <summary>
        /// Supplies the log settings, the on/off flag and the file path, that are passed to every
        /// SOAP client made in the upload loops.
        /// </summary>
        protected readonly CoreModule coreModule;

        public MagentoSystemZewn(SystemZewnESklep system) : base(system)
        {
            // Credentials are built once from the configuration at construction; CheckConnection
            // builds its own from the current configuration instead.
            Credentials = new MagentoCredentials(system.Config.Serwer, system.Config.Login, system.Config.Haslo);

            coreModule = CoreModule.GetInstance(system);
        }

        /// <summary>
        /// Zaciąga formy płatności.
        /// </summary>
        public override List<PaymentMethod> GetPaymentMethods()
        {
            // Must run before the request is created, because the inspector rewrites endpoint
            // paths using Helper.DefaultView.
            SetDefaultView();

            var req = new PaymentMethodsRequest(this);
            // Each result entry becomes a PaymentMethod from its code and title.
            return req.ReceivePaymentMethods().result.Select(p => new PaymentMethod(p.code, p.title)).ToList();
        }

        /// <summary>
        /// Zaciąga metody dostawy.
        /// </summary>
        public override List<ShippingMethod> GetShippingMethods()
        {
            SetDefaultView();

            var req = new ShipmentMethodsRequest(this);
            return req.ReceiveShippingMethods().result.Select(s => new ShippingMethod(s.methodCode, s.methodTitle)).ToList();
        }

        /// <summary>
        /// Zaciąga zamówienia.
        /// </summary>
        public override void ReceiveOrders()
        {
            SetDefaultView();

            OrderRequest request = new OrderRequest(this);
            // Item1 is the order search result that gets serialized; Item2 supplies the system
            // whose symbol becomes both the schema parameter and the external system.
            var orders = request.ReceiveOrders();

            // A plain serializer, so the XML keeps its namespaces, unlike
            // SerializeToStringWithoutNamespaces.
            XmlSerializer serializer = new XmlSerializer(typeof(SalesDataOrderSearchResultInterface));

            string xml = "";
            using (var sw = new XmlHelper.Utf8StringWriter())
            {
                using (var writer = XmlWriter.Create(sw))
                {
                    serializer.Serialize(writer, orders.Item1);
                    xml = sw.ToString(); // Your XML
                }
            }

            // Wysyłam do Integratora dane.
            using (var transaction = System.Session.Logout(true))
            {
                // Logout(true) opens an editable transaction. Rows written by Integrator.Update
                // are kept only through the Commit below, which is reached only after
                // CheckForErrors returns.
                var par = new UpdateParams()
                {
                    Data = XmlHelper.CreateUpdateParamsData(xml),
                    TableName = "DokHandlowe",
                    SchemaName = "Magento_Orders_Download",
                    SchemaParam = orders.Item2.System.Symbol,
                    ExternalSystem = orders.Item2.System.Symbol
                };
                var data = Integrator.Update(System.Session, par);
                // Integrator.Update returns its result as XML text, which is parsed so that errors
                // can be checked.
                var resultDoc = XmlDocumentCreator.Create(data);
                XmlHelper.CheckForErrors(resultDoc, IntegratorAction.Update);
                transaction.Commit();
            }

            // Runs after the commit, so orders just imported are already in the database when
            // pending changes are read for upload.
            UpdateOrders();
        }

        /// <summary>
        /// Wysyła do Magento zmiany w zamówieniach.
        /// </summary>
        public override int UpdateOrders()
        {
            SetDefaultView();

            // Shipment numbers go first, then comments; both lists hold the ids of orders that
            // were sent.
            var retIds = UpdateShipmentInfo();
            retIds.AddRange(UpdateAllOrders());

            // An order sent in both steps counts once; ids [5, 7] and [7] give 2.
            return retIds.Distinct().Count();
        }

        /// <summary>
        /// Dodaje numery nadań do zamówień w Magento.
        /// </summary>
        /// <returns></returns>
        private List<string> UpdateShipmentInfo()
        {
            // next ends the loop, package numbers the batches for progress messages, and lastId is
            // the paging cursor, so each Get starts after the last row of the previous batch.
            bool next = true;
            var retIds = new List<string>();
            int package = 0;
            int lastId = 0;
            while (next)
            {
                // Each batch gets its own session that is committed and saved before the next one
                // starts, so task deletions for earlier batches stay saved even if a later batch
                // throws.
                using (var session = System.Login.CreateSession())
                {
                    using (var transaction = session.Logout(true))
                    {
                        // RowCount 100 sets the batch size; Search = Options together with LastId
                        // selects the next page.
                        var param = new GetParams()
                        {
                            SchemaName = "Magento_ShipmentStatus_Upload",
                            ExternalSystem = System.Symbol,
                            SchemaParam = System.Symbol,
                            ActionName = "UpdateShipmentInfo",
                            TableName = "DokHandlowe",
                            Search = IntegratorSearch.Options,
                            RowCount = 100,
                            LastId = lastId
                        };

                        int packageElementsCount = 0;
                        package++;
                        var data = Integrator.Get(session, param);
                        var resultDoc = XmlDocumentCreator.Create(data);

                        XmlHelper.CheckForErrors(resultDoc, IntegratorAction.Get);
                        // Each Row/Xml node holds one prepared shipment request.
                        var nodeList = resultDoc.SelectNodes("GetResult/Rows/Row/Xml")?.Cast<XmlNode>().ToList();
                        var tasks = new List<ZadanieSynchronizacji>();

                        // A new shipment client is made for each batch, with the stored
                        // credentials and the view name, which falls back to "default" when blank.
                        var client = ClientFactory<salesShipOrderV1PortTypeClient, salesShipOrderV1PortType>.Create(Credentials, string.IsNullOrWhiteSpace(System.Config.NazwaWidokuSklepu) ? "default" : System.Config.NazwaWidokuSklepu, coreModule.Config.SklepyInternetoweSettings.ZapisujLogi, coreModule.Config.SklepyInternetoweSettings.ŚcieżkaDoPlikuZLogami);


                        if (nodeList != null)
                        {
                            // The cursor is taken from LastRow/Id only when a node list exists; it
                            // becomes LastId for the next Get.
                            lastId = Convert.ToInt32(resultDoc.SelectSingleNode("GetResult/LastRow/Id").InnerText);
                            foreach (XmlNode node in nodeList)
                            {
                                // Progress line with the batch number and the item position, for
                                // example batch 2, item 3 of 100.
                                Trace.Write(string.Format("Przetwarzanie paczki {0}.\nAktualizacja listu przewozowego: {1} z {2}.", package, ++packageElementsCount, nodeList.Count), "Progress");
                                Thread.Sleep(20);
                                // The first child's text is itself an XML document; it is parsed
                                // and then deserialized into the SOAP request.
                                var inner = XmlDocumentCreator.Create(node.FirstChild.InnerText);

                                SalesShipOrderV1ExecuteRequest req = XmlHelper.Deserialize<SalesShipOrderV1ExecuteRequest>(inner);
                                SalesShipOrderV1ExecuteResponse response = client.salesShipOrderV1Execute(req);

                                // Every request that returns without an exception adds a task
                                // entry and its order id; the response is not examined.
                                tasks.Add(new ZadanieSynchronizacji()
                                {
                                    Akcja = "UpdateShipmentInfo",
                                    SystemZewn = System.Symbol,
                                    Tabela = "DokHandlowe",
                                    ZapisZewn = req.orderId.ToString(),
                                    Zapis = ""
                                });
                                retIds.Add(req.orderId.ToString());
                            }
                        }

                        // The loop stops only on a batch with no rows, so the final Get always
                        // returns nothing.
                        if (nodeList == null || nodeList.Count == 0)
                            next = false;

                        // The system row is taken from the batch session so that task deletion
                        // happens inside the transaction committed below.
                        var sessionSystem = (SystemZewnESklep)session[System];
                        TaskActions.DeleteSynchronizationTasks(sessionSystem, tasks);
                        transaction.Commit();
                    }
                    // Commit applies the transaction to the session; Save then writes the session
                    // out.
                    session.Save();
                }
            }

            return retIds;
        }

        /// <summary>
        /// Dodaje komentarze do zamówień w Magento.
        /// </summary>
        /// <returns></returns>
        private List<string> UpdateAllOrders()
        {
            // Same paging pattern as UpdateShipmentInfo, but with the Magento_Orders_Upload schema
            // and the UpdateStatus action.
            bool next = true;
            var retIds = new List<string>();
            int package = 0;
            int lastId = 0;
            while (next)
            {
                using (var session = System.Login.CreateSession())
                {
                    using (var transaction = session.Logout(true))
                    {
                        var param = new GetParams()
                        {
                            SchemaName = "Magento_Orders_Upload",
                            ActionName = "UpdateStatus",
                            ExternalSystem = System.Symbol,
                            SchemaParam = System.Symbol,
                            TableName = "DokHandlowe",
                            Search = IntegratorSearch.Options,
                            RowCount = 100,
                            LastId = lastId
                        };

                        int packageElementsCount = 0;
                        package++;
                        var data = Integrator.Get(session, param);
                        var resultDoc = XmlDocumentCreator.Create(data);

                        XmlHelper.CheckForErrors(resultDoc, IntegratorAction.Get);

                        var nodeList = resultDoc.SelectNodes("GetResult/Rows/Row/Xml")?.Cast<XmlNode>().ToList();
                        var client = ClientFactory<salesOrderManagementV1PortTypeClient, salesOrderManagementV1PortType>.Create(Credentials, string.IsNullOrWhiteSpace(System.Config.NazwaWidokuSklepu) ? "default" : System.Config.NazwaWidokuSklepu, coreModule.Config.SklepyInternetoweSettings.ZapisujLogi, coreModule.Config.SklepyInternetoweSettings.ŚcieżkaDoPlikuZLogami);
                        var tasks = new List<ZadanieSynchronizacji>();

                        if (nodeList != null)
                        {
                            // Advances the cursor to the last row of this batch before its rows
                            // are sent.
                            lastId = Convert.ToInt32(resultDoc.SelectSingleNode("GetResult/LastRow/Id").InnerText);
                            foreach (XmlNode node in nodeList)
                            {
                                Trace.Write(CoreTools.TranslateFormat("Przetwarzanie pakietu {0}.\nAktualizacja zamówień: {1} z {2}.", package, ++packageElementsCount, nodeList.Count), "Progress");
                                Thread.Sleep(20);
                                var inner = XmlDocumentCreator.Create(node.FirstChild.InnerText);

                                // Each row's inner XML becomes an add-comment request for the
                                // order whose id is in req.id.
                                var req = XmlHelper.Deserialize<SalesOrderManagementV1AddCommentRequest>(inner);
                                var response = client.salesOrderManagementV1AddComment(req);

                                // Only comments that Magento reports as added produce a task entry
                                // and a returned id; a false result leaves that order out of both.
                                if (response.result)
                                {
                                    tasks.Add(new ZadanieSynchronizacji()
                                    {
                                        Akcja = "UpdateStatus",
                                        SystemZewn = System.Symbol,
                                        Tabela = "DokHandlowe",
                                        ZapisZewn = req.id.ToString(),
                                        Zapis = ""
                                    });
                                    retIds.Add(req.id.ToString());
                                }
                            }
                        }

                        if (nodeList == null || nodeList.Count == 0)
                            next = false;

                        // Tasks for the comments that were accepted are removed inside the same
                        // batch transaction.
                        var sessionSystem = (SystemZewnESklep)session[System];
                        TaskActions.DeleteSynchronizationTasks(sessionSystem, tasks);
                        transaction.Commit();
                    }
                    session.Save();
                }
            }

            return retIds;
        }

        /// <summary>
        /// Metoda obsługuje wysyłanie produktów do Magento.
        /// </summary>
        /// <returns></returns>
        public override ResultCounter SendProducts()
        {
            SetDefaultView();

            // All three request objects share this system and its credentials.
            ProductRequest productReq = new ProductRequest(this);
            CategoryRequest catReq = new CategoryRequest(this);
            AttributeProductRequest attrReq = new AttributeProductRequest(this);

            ResultCounter summary = new ResultCounter();

            Trace.Write(CoreTools.Translate("Aktualizacja grup towarów..."), "Progress");

            Thread.Sleep(50);
            // Categories and then attributes are updated before any product step runs; these two
            // steps return no counts.
            catReq.UpdateCategories();

            Trace.Write(CoreTools.Translate("Aktualizacja listy cech..."), "Progress");

            Thread.Sleep(5);
            attrReq.UpdateAttributes();

            Trace.Write(CoreTools.Translate("Aktualizacja towarów..."), "Progress");

            Thread.Sleep(50);
            // Each product step returns a ResultCounter, and these are merged into summary in this
            // order: update, images, delete, add.
            summary.Update(productReq.UpdateProducts());

            Trace.Write(CoreTools.Translate("Aktualizacja zdjęć towarów..."), "Progress");

            Thread.Sleep(50);
            summary.Update(productReq.UpdateImages());

            Trace.Write(CoreTools.Translate("Usuwanie towarów..."), "Progress");

            Thread.Sleep(50);
            summary.Update(productReq.DeleteProducts());

            Trace.Write(CoreTools.Translate("Dodawanie towarów..."), "Progress");

            Thread.Sleep(50);
            summary.Update(productReq.AddProducts());

            return summary;
        }

        public override ResultCounter SendStockStatus()
        {
            SetDefaultView();

            //Przesyłam stan magazynowy.
            Trace.Write(CoreTools.Translate("Wysyłanie stanów magazynowych..."), "Progress");

            ProductRequest productReq = new ProductRequest(this);

            // Stock levels are sent in one call and its counter is returned as it is.
            return productReq.UpdateStockInfo();
        }

        public override bool CheckConnection()
        {
            try
            {
                SetDefaultView();

                // Credentials are built from the current configuration, so settings changed since
                // construction are the ones tested.
                var creds = new MagentoCredentials(System.Config.Serwer, System.Config.Login, System.Config.Haslo);

                // A token client is created with logging turned off and no log path.
                integrationAdminTokenServiceV1PortTypeClient client = ClientFactory<integrationAdminTokenServiceV1PortTypeClient, integrationAdminTokenServiceV1PortType>.Create(creds, string.IsNullOrWhiteSpace(System.Config.NazwaWidokuSklepu) ? "default" : System.Config.NazwaWidokuSklepu, false, "", false);

                // Requesting an admin token with the configured user and password is the
                // connection test; the inspector adds no bearer header to this request.
                var data = new IntegrationAdminTokenServiceV1CreateAdminAccessTokenRequest()
                {
                    username = creds.User,
                    password = creds.Password
                };
                var response = client.integrationAdminTokenServiceV1CreateAdminAccessToken(data);

                // A blank token, or any exception raised on the way, gives false.
                return !string.IsNullOrWhiteSpace(response.result);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// A blank or whitespace view name maps to "default"; the same rule is used for every SOAP
        /// client above.
        /// </summary>
        private void SetDefaultView() => Helper.DefaultView = string.IsNullOrWhiteSpace(System.Config.NazwaWidokuSklepu) ? "default" : System.Config.NazwaWidokuSklepu;

        public override List<ProductMap> GetProductsForMapping(int page, int pageSize, out int totalCount)
        {
            SetDefaultView();

            var req = new ProductRequest(this);
            // totalCount is filled in by the request; each product maps its sku to ExternalId and
            // its name to ExternalName.
            var products = req.GetProducts(page, pageSize, out totalCount);
            return products.Select(x => new ProductMap() { ExternalId = x.sku, ExternalName = x.name }).ToList();
        }

        /// <summary>
        /// The product is imported with the Magento_Products_Download schema and the Guid of the
        /// created tellatro row is returned.
        /// </summary>
        public override Guid AddProductToTellatro(string externalId)
        {
            SetDefaultView();

            var req = new ProductRequest(this);
            // The product is fetched by externalId and serialized in full, namespaces kept, for
            // the Magento_Products_Download schema.
            var product = req.GetProduct(externalId);
            XmlSerializer serializer = new XmlSerializer(typeof(CatalogDataProductInterface));

            string xml = "";
            using (var sw = new XmlHelper.Utf8StringWriter())
            {
                using (var writer = XmlWriter.Create(sw))
                {
                    serializer.Serialize(writer, product);
                    xml = sw.ToString(); // Your XML
                }
            }

            // Wysyłam do Integratora dane.
            using (var transaction = System.Session.Logout(true))
            {
                var par = new UpdateParams()
                {
                    Data = XmlHelper.CreateUpdateParamsData(xml),
                    TableName = "Towary",
                    SchemaName = "Magento_Products_Download",
                    SchemaParam = System.Symbol,
                    ExternalSystem = System.Symbol
                };
                var data = Integrator.Update(System.Session, par);
                var resultDoc = XmlDocumentCreator.Create(data);
                // Each Row in UpdateResult describes a tellatro row that the update touched.
                var nodeList = resultDoc.SelectNodes("UpdateResult/Rows/Row")?.Cast<XmlNode>().ToList();
                XmlHelper.CheckForErrors(resultDoc, IntegratorAction.Update);
                // The Guid comes from the first result row; First throws if the update returned no
                // rows.
                var guidOfProd = nodeList.First().SelectSingleNode("Guid").InnerText;

                transaction.Commit();
                // Guid.Parse runs after the commit, so a malformed Guid throws even though the
                // import is already committed.
                return Guid.Parse(guidOfProd);
            }

        }
    }
}
