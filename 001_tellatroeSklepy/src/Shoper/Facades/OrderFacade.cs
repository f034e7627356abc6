/*
 * Moves orders between the Shoper shop and the DokHandlowe table through the Integrator.
 * ReceiveOrders pulls shop orders and their products for statuses marked for download and writes
 * them with one Update. UpdateShipmentInfo and UpdateOrders page through finalized records, push
 * each one to the shop, and then delete the synchronization tasks of the rows that went through.
 * Each public call first gets an access token from AuthFactory and reuses it for every shop
 * request in that call. The two upload methods open a fresh session for each page of up to 100
 * rows, and commit and save it before requesting the next page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Xml;
using tellatro.e_Sklepy.Helpers;
using tellatro.e_Sklepy.Shoper.Factories;
using tellatro.e_Sklepy.Shoper.Model;
using tellatro.e_Sklepy.Shoper.Model.Orders;
using tellatro.Integrator;
using Soneta.Business;
using Soneta.Core;
using Soneta.Tools;

namespace tellatro.e_Sklepy.Shoper.Facades
{
    public class OrderFacade : FacadeBase
    {
        private readonly AuthFactory _authFactory;
        private readonly OrderFactory _orderFactory;
        private readonly StatusFactory _statusFactory;
        private readonly ParcelFactory parcelFactory;

        /// <summary>
        /// Builds all four shop factories from the same server and the LogPath supplied by the base
        /// class. Only AuthFactory gets the user and password; the other factories receive its
        /// token on each call.
        /// </summary>
        public OrderFacade(ICredentials credentials, SystemZewnESklep system)
            : base(credentials, system)
        {
            _authFactory = new AuthFactory(credentials.Server, credentials.User, credentials.Password, LogPath);
            _orderFactory = new OrderFactory(credentials.Server, LogPath);
            _statusFactory = new StatusFactory(credentials.Server, LogPath);
            parcelFactory = new ParcelFactory(credentials.Server, LogPath);
        }

        /// <summary>
        /// Statuses with Pobieranie set decide which shop orders are fetched. Each fetched order
        /// then costs one extra products request.
        /// </summary>
        public void ReceiveOrders()
        {
            var accessToken = _authFactory.GetAccessToken();
            var shoperStatuses = System.SysZewnStatusy.Where(x => x.Pobieranie).ToList();
            var orders = _orderFactory.GetAllOrders(accessToken.AccessToken, shoperStatuses).ToList();
            var orderProducts = new List<OrderResponse>();
            foreach (var order in orders)
            {
                var products = _orderFactory.GetAllOrderProducts(accessToken.AccessToken, order.order_id.ToString());
                orderProducts.Add(new OrderResponse
                {
                    Order = order,
                    OrderProducts = products.ToList()
                });
            }
            // All orders with their products become one XML document, which CreateUpdateParamsData
            // wraps into the Data of a single Update.
            var xmlSerialized = XmlHelper.SerializeToXml(orderProducts);

            // The update runs in a transaction on the facade's own session. Commit is reached only
            // after CheckForErrors returns for the Update result.
            using (var tran = System.Session.Logout(true))
            {
                var updateParams = new UpdateParams
                {
                    TableName = "DokHandlowe",
                    SchemaName = "Shoper_Orders_Download",
                    SchemaParam = System.Symbol,
                    ExternalSystem = System.Symbol,
                    Data = XmlHelper.CreateUpdateParamsData(xmlSerialized)
                };
                var resultUpdate = Integrator.Update(System.Session, updateParams);

                var xmlResult = XmlDocumentCreator.Create(resultUpdate);
                XmlHelper.CheckForErrors(xmlResult, IntegratorAction.Update);

                tran.Commit();
            }
        }
        
        /// <summary>
        /// Returns the shop order ids whose parcel post succeeded, gathered across all pages.
        /// </summary>
        internal List<string> UpdateShipmentInfo()
        {
            var next = true;
            var processedOrdersList = new List<string>();
            var packageCounter = 0;
            var accessToken = _authFactory.GetAccessToken();
            var lastIdRow = 0;
            while (next)
            {
                // Each page gets a new session and transaction, which are committed and saved
                // before the loop issues the next Get.
                using (var session = System.Session.Login.CreateSession())
                {
                    using (var tran = session.Logout(true))
                    {
                        var counter = 0;

                        var getParams = new GetParams
                        {
                            SchemaName = "Shoper_ShipmentStatus_Upload",
                            ExternalSystem = System.Symbol,
                            ActionName = "UpdateShipmentInfo",
                            SchemaParam = System.Symbol,
                            TableName = "DokHandlowe",
                            Search = IntegratorSearch.StatusFinalized,
                            RowCount = 100,
                            LastId = lastIdRow
                        };
                        var resultGetResponse = Integrator.Get(session, getParams);

                        var resultGetXml = XmlDocumentCreator.Create(resultGetResponse);
                        XmlHelper.CheckForErrors(resultGetXml, IntegratorAction.Get);
                        // Each Row/Xml node carries XML as the text of its first child. That text
                        // is parsed a second time and deserialized into a Parcel.
                        var orders = resultGetXml.SelectNodes("GetResult/Rows/Row/Xml")?.Cast<XmlNode>().ToList();
                        var tasks = new List<ZadanieSynchronizacji>();
                        if (orders != null)
                        {
                            // lastIdRow is the paging cursor. It starts at 0, and after each page
                            // it takes the value of GetResult/LastRow/Id, for example 523, which
                            // the next Get sends as LastId.
                            lastIdRow = Convert.ToInt32(resultGetXml.SelectSingleNode("GetResult/LastRow/Id").InnerText);
                            foreach (var order in orders)
                            {
                                // global:: is needed because inside this class System names the
                                // inherited facade member, not the namespace. The progress text
                                // shows the package number and the row position within the page.
                                global::System.Diagnostics.Trace.Write(string.Format("Przetwarzanie paczki {0}.\nAktualizacja listu przewozowego: {1} z {2}.", packageCounter, ++counter, orders.Count), "Progress");
                                // Pauses 20 ms per row, which adds about 2 seconds to a full page
                                // of 100.
                                Thread.Sleep(20);
                                var xmlResult =
                                    XmlDocumentCreator.Create(order.FirstChild.InnerText);
                                var parcel = XmlHelper.Deserialize<Parcel>(xmlResult);
                                try
                                {
                                    // If the throw below fires, DeleteSynchronizationTasks and
                                    // Commit are never reached for this page, so the tasks of rows
                                    // already posted on it stay in place.
                                    parcelFactory.Post<int>(accessToken.AccessToken, parcel);
                                }
                                catch (Exception e)
                                {
                                    // Only the "already sent" message aborts the run, and it
                                    // aborts it with a readable error. Any other post failure
                                    // keeps its task for a later run.
                                    if (e.Message.Contains("All products has been already sent"))
                                        throw new Exception(CoreTools.TranslateFormat("Zamówienie o numerze id: {0} ma już przypisany numer listu przewozowego.", parcel.order_id));
                                    continue;
                                }
                                // Only rows whose post succeeded get a task entry. The entry names
                                // the action, system, table and shop order id for
                                // DeleteSynchronizationTasks, so skipped rows keep their tasks.
                                tasks.Add(new ZadanieSynchronizacji
                                {
                                    Akcja = "UpdateShipmentInfo",
                                    SystemZewn = System.Symbol,
                                    Tabela = "DokHandlowe",
                                    ZapisZewn = parcel.order_id.ToString(),
                                    Zapis = ""
                                });
                                processedOrdersList.Add(parcel.order_id.ToString());
                            }
                        }

                        // The loop ends only on a page with no rows, so the last pass is an empty
                        // Get that still commits and saves.
                        if (orders == null || orders.Count == 0)
                            next = false;

                        // The system is looked up through the page's session, because the tasks
                        // are deleted inside that session's transaction rather than the facade's.
                        var mySystem = ((SystemZewnESklep)session[System]);
                        TaskActions.DeleteSynchronizationTasks(mySystem, tasks);
                        tran.Commit();
                    }

                    session.Save();
                }
            }

            return processedOrdersList;
        }

        /// <summary>
        /// Uses the same paging as UpdateShipmentInfo. Here each row becomes an UpdateOrderDto sent
        /// through UpdateOrder, which reports failure through its bool result instead of an
        /// exception.
        /// </summary>
        public List<string> UpdateOrders()
        {
            var next = true;
            var processedOrderslist = new List<string>();
            var packageCounter = 0;
            var accessToken = _authFactory.GetAccessToken();
            var lastIdRow = 0;
            while (next)
            {
                using (var session = System.Session.Login.CreateSession())
                {
                    using (var tran = session.Logout(true))
                    {
                        var counter = 0;
                        // Counts pages from 1 for the progress message only.
                        packageCounter++;
                        var getParams = new GetParams
                        {
                            SchemaName = "Shoper_Orders_Upload",
                            ExternalSystem = System.Symbol,
                            ActionName = "UpdateStatus",
                            SchemaParam = System.Symbol,
                            TableName = "DokHandlowe",
                            Search = IntegratorSearch.StatusFinalized,
                            RowCount = 100,
                            LastId = lastIdRow
                        };
                        var resultGetResponse = Integrator.Get(session, getParams);

                        var resultGetXml = XmlDocumentCreator.Create(resultGetResponse);
                        XmlHelper.CheckForErrors(resultGetXml, IntegratorAction.Get);
                        var orders = resultGetXml.SelectNodes("GetResult/Rows/Row/Xml")?.Cast<XmlNode>().ToList();
                        var tasks = new List<ZadanieSynchronizacji>();
                        // The shop's opened status is requested once per page, even for an empty
                        // page. It is used below when a row carries no status_id.
                        var defaultStatusId = _statusFactory.GetOrderOpenedStatus(accessToken.AccessToken).StatusId;
                        if (orders != null)
                        {
                            lastIdRow = Convert.ToInt32(resultGetXml.SelectSingleNode("GetResult/LastRow/Id").InnerText);
                            foreach (var order in orders)
                            {
                                global::System.Diagnostics.Trace.Write(string.Format("Przetwarzanie paczki {0}.\nAktualizacja zamówień: {1} z {2}.", packageCounter, ++counter, orders.Count), "Progress");
                                Thread.Sleep(20);
                                var xmlResult =
                                    XmlDocumentCreator.Create(order.FirstChild.InnerText);
                                var updateOrderDto = XmlHelper.Deserialize<UpdateOrderDto>(xmlResult);
                                // A null status_id falls back to the opened status; a status that
                                // is already set is sent unchanged.
                                updateOrderDto.status_id = updateOrderDto.status_id ?? defaultStatusId;
                                var resultUpdate = _orderFactory.UpdateOrder(updateOrderDto, accessToken.AccessToken);
                                // A false result skips the row: no task is queued and its id is
                                // not returned, so the row's task remains for a later run.
                                if (!resultUpdate)
                                    continue;
                                tasks.Add(new ZadanieSynchronizacji
                                {
                                    Akcja = "UpdateStatus",
                                    SystemZewn = System.Symbol,
                                    Tabela = "DokHandlowe",
                                    ZapisZewn = updateOrderDto.order_id,
                                    Zapis = ""
                                });
                                processedOrderslist.Add(updateOrderDto.order_id);
                            }
                        }

                        if (orders == null || orders.Count == 0)
                            next = false;

                        var mySystem = ((SystemZewnESklep)session[System]);
                        TaskActions.DeleteSynchronizationTasks(mySystem, tasks);
                        tran.Commit();
                    }

                    session.Save();
                }
            }

            return processedOrderslist;
        }
    }
}
