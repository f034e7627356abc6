/*
 * Moves orders in both directions between a WooCommerce store and DokHandlowe records through the
 * Integrator. ReceiveOrders fetches the store's orders whose status is marked for download,
 * serializes them to XML and passes them to Integrator.Update inside one transaction. UpdateOrders
 * pages through finalized DokHandlowe records with Integrator.Get, writes each order back to the
 * store with a PUT, and removes the synchronization tasks of the orders the store accepted. Both
 * methods rethrow any failure as a new Exception whose message is built by
 * ExceptionHelper.ModifyExceptionWhenWrongCredentials.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using tellatro.e_Sklepy.WooCommerce.Factories;
using tellatro.e_Sklepy.WooCommerce.Model.Orders;
using Soneta.Business;
using tellatro.Integrator;
using System.Diagnostics;
using Soneta.Core;
using System.Xml;
using tellatro.e_Sklepy.Helpers;

namespace tellatro.e_Sklepy.WooCommerce.Facades
{
    public class OrderFacade : FacadeBase
    {
        /// <summary>
        /// Makes the store calls for both methods; it is built from the credentials' server address
        /// and LogPath.
        /// </summary>
        private readonly OrderFactory orderFactory;

        public OrderFacade(ICredentials credentials, SystemZewnESklep system) : base(credentials, system)
        {
            orderFactory = new OrderFactory(credentials.Server, LogPath);
        }

        public void ReceiveOrders()
        {
            try
            {
                // The store is queried only for the StatusPrzed values of external statuses
                // flagged with Pobieranie, sent as a single "status" parameter that carries the
                // whole list.
                var statusyZewn = System.SysZewnStatusy.Where(x => x.Pobieranie).Select(x => x.StatusPrzed).ToList();
                var query = new Dictionary<string, List<string>> { { "status", statusyZewn } };

                var orders = orderFactory.GetAll(Credentials.User, Credentials.Password, query).ToList();
                var xmlOrders = XmlHelper.SerializeToXml(orders);
                // Commit runs only after CheckForErrors, so an error reported in the Integrator
                // result throws and leaves the transaction uncommitted.
                using (ITransaction t = this.System.Session.Logout(true))
                {
                    UpdateParams updateParams = new UpdateParams()
                    {
                        TableName = "DokHandlowe",
                        SchemaName = "WooCommerce_Orders_Download",
                        SchemaParam = System.Symbol,
                        ExternalSystem = System.Symbol,
                        Data = XmlHelper.CreateUpdateParamsData(xmlOrders)
                    };

                    var result = Integrator.Update(this.System.Session, updateParams);
                    var doc = XmlDocumentCreator.Create(result);
                    XmlHelper.CheckForErrors(doc, IntegratorAction.Update);

                    t.Commit();
                }
            }
            catch (Exception e)
            {
                throw new Exception(ExceptionHelper.ModifyExceptionWhenWrongCredentials(e));
            }
        }

        public int UpdateOrders()
        {
            try
            {
                // lastId is the paging cursor carried between packages, and counter numbers the
                // packages in the progress messages.
                var isPackageAvailable = true;
                var ordersReturned = 0;
                var counter = 0;
                var lastId = 0;

                while(isPackageAvailable)
                {

                    // Each package of up to 100 records gets its own session, which is committed
                    // and saved before the next Get.
                    using (Session session = this.System.Session.Login.CreateSession())
                    {
                        using (ITransaction t = session.Logout(true))
                        {
                            var part = 0;
                            counter++;
                            var getParams = new GetParams
                            {
                                SchemaName = "WooCommerce_Orders_Upload",
                                ExternalSystem = System.Symbol,
                                SchemaParam = System.Symbol,
                                ActionName = "UpdateStatus",
                                TableName = "DokHandlowe",
                                Search = IntegratorSearch.StatusFinalized,
                                RowCount = 100,
                                LastId = lastId
                            };

                            var result = Integrator.Get(session, getParams);
                            var doc = XmlDocumentCreator.Create(result);
                            XmlHelper.CheckForErrors(doc, IntegratorAction.Get);

                            var rows = doc.SelectNodes("GetResult/Rows/Row/Xml")?.Cast<XmlNode>().ToList();

                            var synchronizationTasks = new List<ZadanieSynchronizacji>();

                            if (rows != null)
                            {
                                // The next Get starts after the Id of this package's last row.
                                lastId = Convert.ToInt32(doc.SelectSingleNode("GetResult/LastRow/Id").InnerText);

                                foreach (var node in rows)
                                {
                                    Trace.Write($"Przetwarzanie paczki {counter}.\nAktualizacja zamówień: {++part} z {rows.Count}.", "Progress");
                                    Thread.Sleep(20);
                                    // The Xml node's first child holds the serialized order as
                                    // text, which is parsed into its own document before it is
                                    // deserialized.
                                    var documentNode = XmlDocumentCreator.Create(node.FirstChild.InnerText);
                                    var order = XmlHelper.Deserialize<Order>(documentNode);

                                    // These collections are cleared so the PUT body does not carry
                                    // the order's items, lines, meta data or refunds.
                                    order.meta_data = null;
                                    order.line_items = null;
                                    order.tax_lines = null;
                                    order.shipping_lines = null;
                                    order.fee_lines = null;
                                    order.coupon_lines = null;
                                    order.refunds = null;

                                    var updatedOrder = orderFactory.Put<Order>(Credentials.User, Credentials.Password, order.id, order);
                                    // When the store returns nothing, no task is listed and the
                                    // order is not counted, so its synchronization task stays in
                                    // place.
                                    if (updatedOrder == null) continue;

                                    // ZapisZewn holds the store's order id; the listed tasks are
                                    // deleted once the package has been processed.
                                    synchronizationTasks.Add(new ZadanieSynchronizacji
                                    {
                                        Akcja = "UpdateStatus",
                                        SystemZewn = System.Symbol,
                                        Tabela = "DokHandlowe",
                                        ZapisZewn = order.id,
                                        Zapis = ""
                                    });
                                    ordersReturned++;
                                }
                            }
                            // The loop stops at the first package with no rows, so the final pass
                            // always makes one Get that returns nothing.
                            if (rows == null || rows.Count == 0) isPackageAvailable = false;

                            // The system object is fetched again within this package's session
                            // before its tasks are deleted.
                            var sysZewn = (SystemZewnESklep)session[this.System];
                            TaskActions.DeleteSynchronizationTasks(sysZewn, synchronizationTasks);

                            t.Commit();
                        }
                        session.Save();
                    }
                }
                // Counts the orders the store accepted across all packages, for example 100 in the
                // first package plus 37 in the second gives 137.
                return ordersReturned;
            }
            catch (Exception e)
            {
                throw new Exception(ExceptionHelper.ModifyExceptionWhenWrongCredentials(e));
            }
        }
    }
}
