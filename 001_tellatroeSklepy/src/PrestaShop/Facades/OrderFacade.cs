/*
 * Moves order data in both directions between a PrestaShop shop's web API and the tellatro
 * Integrator. ReceiveOrders reads the shop's orders and keeps those whose current state is among
 * the configured download states. It enriches each with addresses, customer and parcel locker
 * point, then sends all of them to the Integrator as one XML update. UpdateOrders and
 * UpdateShipmentInfo page through finalized Integrator records 100 at a time, write each one to
 * the shop through the factories, and delete the matching synchronization tasks. Each batch is
 * committed in its own session. All factories are built once in the constructor from the same
 * credentials and log path, and the state list is fixed there too.
 */
using tellatro.e_Sklepy.Helpers;
using tellatro.e_Sklepy.PrestaShop.Factories;
using tellatro.e_Sklepy.PrestaShop.Model;
using tellatro.e_Sklepy.PrestaShop.Model.Other;
using tellatro.Integrator;
using Soneta.Business;
using Soneta.Core;
using Soneta.Handel;
using Soneta.Tools;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;

namespace tellatro.e_Sklepy.PrestaShop.Facades
{
	/// <summary>
	/// Klasa odpowiedzialna za obsługę zamówień ze sklepu PrestaShop.
	/// </summary>
	public class OrderFacade : FacadeBase
	{
		#region Fields

		/// <summary>
		/// Each shop API factory gets the same server, API key, password and log path from the
		/// constructor.
		/// </summary>
		private readonly AddressFactory _addressFactory;
		private readonly CustomerFactory _customerFactory;
		private readonly OrderDetailFactory _orderDetailFactory;
		private readonly OrderFactory _orderFactory;
		private readonly OrderHistoryFactory _orderHistoryFactory;
		private readonly OrderInvoiceFactory _orderInvoiceFactory;
		private readonly OrderPaymentFactory _orderPaymentFactory;

		/// <summary>
		/// Filled once in the constructor; when it is empty, ReceiveOrders refuses to run.
		/// </summary>
		private readonly List<long?> _searchCriteria;

		/// <summary>
		/// Used only by UpdateShipmentInfo to read and rewrite the shop's order carrier records.
		/// </summary>
		private readonly OrderCarrierFactory orderCarrierFactory;
		/// <summary>
		/// Used only by GetPaczkomatPoint; unlike the other factories it gets the communication
		/// token and no log path.
		/// </summary>
		private readonly InpostSensbitFactory inpostSensbitFactory;

		#endregion Fields

		#region Constructors

		public OrderFacade(ICredentials credentials, SystemZewnESklep system) : base(credentials, system)
		{
			_orderFactory = new OrderFactory(credentials.Server, credentials.ApiKey, credentials.Password, this.LogPath);
			_orderHistoryFactory = new OrderHistoryFactory(credentials.Server, credentials.ApiKey, credentials.Password, this.LogPath);
			_addressFactory = new AddressFactory(credentials.Server, credentials.ApiKey, credentials.Password, this.LogPath);
			_customerFactory = new CustomerFactory(this.Credentials.Server, credentials.ApiKey, credentials.Password, this.LogPath);
			_orderDetailFactory = new OrderDetailFactory(this.Credentials.Server, credentials.ApiKey, credentials.Password, this.LogPath);
			_orderInvoiceFactory = new OrderInvoiceFactory(this.Credentials.Server, credentials.ApiKey, credentials.Password, this.LogPath);
			_orderPaymentFactory = new OrderPaymentFactory(this.Credentials.Server, credentials.ApiKey, credentials.Password, this.LogPath);

			orderCarrierFactory = new OrderCarrierFactory(this.Credentials.Server, credentials.ApiKey, credentials.Password, this.LogPath);

			// A missing token becomes an empty string, so the factory is still created.
			var tokenObject = this.System.KomunikacjaConfig.Token;
			var token = tokenObject != null ? tokenObject.ToString() : String.Empty;
			// Every "/api/" segment is removed from the server value, so this factory is given the
			// address without that part.
			inpostSensbitFactory = new InpostSensbitFactory(this.Credentials.Server.Replace("/api/", String.Empty), token, String.Empty, String.Empty);

			// StatusPrzed of each status marked for download is the shop's state id; one that is not
			// a number matches no order.
			if (!system.SysZewnStatusy.Any(x => x.Pobieranie))
				_searchCriteria = new List<long?>();
			else
				_searchCriteria = system.SysZewnStatusy.Where(x => x.Pobieranie).Select(x => Int64.TryParse(x.StatusPrzed, out var state) ? state : (long?)null).ToList();
		}

		#endregion Constructors

		#region Public methods

		/// <summary>
		/// Pobiera zamówienia z systemu PrestaShop.
		/// </summary>
		/// <exception cref="System.Exception">W konfiguracji e-sklepu nie określono statusów zamówień, które mają być pobierane.</exception>
		public void ReceiveOrders()
		{
            // Nothing can be matched without configured states, so the method stops before any API
            // call.
            if (!this._searchCriteria.Any())
                throw new Exception(CoreTools.Translate("W konfiguracji e-sklepu nie określono statusów zamówień, które mają być pobierane."));

			List<order> orders;
			List<DownloadOrderRequestModel> models;
			string xml;
			try
			{
				// Every order is fetched and then filtered here in memory. On failure only the
				// message adjusted by the credentials helper is kept, and the original exception
				// is not attached.
				orders = _orderFactory.GetAll()
					.Where(o => _searchCriteria.Contains(o.current_state))
					.ToList();
			}
			catch (Exception e)
			{
				throw new Exception(ExceptionHelper.ModifyExceptionWhenWrongCredentials(e));
			}

            // Each order costs four further requests: invoice address, customer, delivery address
            // and parcel locker. A missing address or customer id throws ArgumentNullException,
            // which is not caught and stops the whole download. A failed locker lookup only leaves
            // ParcelLocker null.
            models = orders.Select(item => new { item, invoiceAddress = GetAddress(item.id_address_invoice) })
				.Select(withInvoice => new { withInvoice, customer = GetCustomer(withInvoice.item.id_customer) })
				.Select(withCustomer => new { withCustomer, deliveryAddress = GetAddress(withCustomer.withInvoice.item.id_address_delivery) })
				.Select(withDelivery => new { withDelivery, paczkomatPoint = GetPaczkomatPoint(withDelivery.withCustomer.withInvoice.item.id) })
				.Select(withPoint => new DownloadOrderRequestModel
				{
					DeliveryAddress = withPoint.withDelivery.deliveryAddress,
					Customer = withPoint.withDelivery.withCustomer.customer,
					CustomerIsGuest = withPoint.withDelivery.withCustomer.customer.is_guest == 1,
					InvoiceAddress = withPoint.withDelivery.withCustomer.withInvoice.invoiceAddress,
					Order = withPoint.withDelivery.withCustomer.withInvoice.item,
					ParcelLocker = withPoint.paczkomatPoint
				}).ToList();

			// serializacja
			xml = string.Empty;
			// The whole list goes into one XML document, so all matching orders reach the
			// Integrator in a single call.
			xml = XmlHelper.SerializeToStringWithoutNamespaces(models);

			// wysłanie do Integratora
			using (var t = this.System.Session.Logout(true))
			{
				// The system symbol serves both as the schema parameter and as the external system
				// name for the Presta_Orders_Download schema.
				var updateParams = new UpdateParams { Data = XmlHelper.CreateUpdateParamsData(xml), TableName = "DokHandlowe", SchemaName = "Presta_Orders_Download", SchemaParam = this.System.Symbol, ExternalSystem = this.System.Symbol };
				var result = Integrator.Update(this.System.Session, updateParams);
                var resultXml = XmlDocumentCreator.Create(result);
                // Commit is reached only if the result check passes; when it throws, the
                // transaction is disposed uncommitted.
                XmlHelper.CheckForErrors(resultXml, IntegratorAction.Update);
				t.Commit();
			}
		}

		/// <summary>
		/// Aktualizuje zamówienia w systemie tellatro.
		/// </summary>
		public List<string> UpdateOrders()
		{
			// Detail updates run to completion before status updates start. The ids are simply
			// concatenated, so one order id can appear in both parts.
			var ids = new List<string>();
			ids.AddRange(this.UpdateOrdersDetails());
			ids.AddRange(this.UpdateOrdersStatus());
			return ids;
		}

		/// <summary>
		/// Aktualizuje informacje z przewoźnikach zamówień.
		/// </summary>
		internal List<string> UpdateShipmentInfo()
		{
			// Batches are read until the Integrator returns an empty one, so a run always ends
			// with one request that yields no rows.
			var moreRecords = true;

			var updatedOrderIds = new List<string>();

			var packageCount = 0;
			var lastId = 0;
			while (moreRecords)
			{
				// Every batch gets a fresh session from the same login. Its transaction is
				// committed first, and then the session is saved.
				using (var session = this.System.Session.Login.CreateSession())
				{
					using (var t = session.Logout(true))
					{
						// w randze informacji wyświetl numer przetwarzanej paczki danych z systemu Presta
						var i = 0;

						// struktura do synchronizacji w tellatro
						packageCount++;

						// Asks for at most 100 finalized rows after lastId; lastId is 0 for the
						// first batch.
						var getParams = new GetParams
						{
							SchemaName = "Presta_ShipmentStatus_Upload",
							ExternalSystem = this.System.Symbol,
							SchemaParam = this.System.Symbol,
							ActionName = "UpdateShipmentInfo",
							TableName = "DokHandlowe",
							Search = IntegratorSearch.StatusFinalized,
							RowCount = 100,
							LastId = lastId
						};

						var result = Integrator.Get(session, getParams);
                        var resultXml = XmlDocumentCreator.Create(result);

                        XmlHelper.CheckForErrors(resultXml, IntegratorAction.Get);

						// The null check covers a missing node list. An empty list still reaches
						// the LastRow read below and then ends the loop.
						var nodesResult = resultXml.SelectNodes("GetResult/Rows/Row/Xml")?.Cast<XmlNode>().ToList();
						var synchronizationTasks = new List<ZadanieSynchronizacji>();

						if (nodesResult != null)
						{
							// pobierz identyfikator, od którego należy pobrać kolejną paczkę
							lastId = Convert.ToInt32(resultXml.SelectSingleNode("GetResult/LastRow/Id").InnerText);

							// lastId has just been set from GetResult/LastRow/Id, so the next
							// request continues after the last row of this batch.
							foreach (var xmlNode in nodesResult)
							{
								// The progress trace plus a 20 ms pause per record adds about 2
								// seconds to a full batch of 100.
								Trace.Write($"Przetwarzanie paczki {packageCount}.\nAktualizacja listu przewozowego: {++i} z {nodesResult.Count}.", "Progress");
								Thread.Sleep(20);

								// The row's first child holds the order_carrier XML as text; it is
								// parsed here and then rewritten to a string below.
								var doc = XmlDocumentCreator.Create(xmlNode.FirstChild.InnerText);
								order_carrier deserializedCarrier;

								// procedura aktualizacji zamówienia, w dalszej części scala rekordy
								using (StringWriter sw = new StringWriter())
								using (XmlWriter writer = XmlWriter.Create(sw))
								{
									// Flushing before reading the StringWriter makes sure the
									// whole document is in the buffer.
									doc.WriteTo(writer);

									// Make sure to write all writer content
									writer.Flush();
									// RestSharp's XmlDeserializer reads from a response object, so
									// the string is wrapped in a RestResponse.
									var response = new RestSharp.RestResponse { Content = sw.GetStringBuilder().ToString() };

									var deserializer = new RestSharp.Deserializers.XmlDeserializer();
									deserializedCarrier = deserializer.Deserialize<order_carrier>(response);
								}

								// The shop carrier record is looked up by order id. First throws
								// when none exists, which ends the run.
								var filter = new Dictionary<string, string> { { "id_order", deserializedCarrier.id_order } };
								var orderCarrier = orderCarrierFactory.GetByFilter(filter).First();
								// Only tracking number, weight and carrier id are copied; every
								// other field keeps the shop's value.
								orderCarrier.tracking_number = deserializedCarrier.tracking_number;
								orderCarrier.weight = deserializedCarrier.weight;
								orderCarrier.id_carrier = deserializedCarrier.id_carrier;

								try
								{
									// A failed update is rethrown with the original as inner
									// exception, so the current batch is never committed.
									orderCarrierFactory.Update(orderCarrier);
								}
								catch (Exception e)
								{
									throw new Exception(ExceptionHelper.ModifyExceptionWhenWrongCredentials(e), e);
								}

								// The task is keyed by the shop order id; collecting it here lets
								// it be deleted after the batch.
								synchronizationTasks.Add(new ZadanieSynchronizacji
								{
									Akcja = "UpdateShipmentInfo",
									SystemZewn = this.System.Symbol,
									Tabela = "DokHandlowe",
									ZapisZewn = orderCarrier.id_order.ToString(),
									Zapis = ""
								});
								updatedOrderIds.Add(orderCarrier.id_order.ToString());
							}
						}

						// Only an empty or missing row list ends the loop; a short but non-empty
						// batch still triggers one more request.
						if (nodesResult == null || nodesResult.Count == 0)
							moreRecords = false;

						// The system is fetched through the batch session, so deleting the tasks
						// is part of this batch's transaction.
						var systemySesji = (SystemZewnESklep)session[this.System];
						TaskActions.DeleteSynchronizationTasks(systemySesji, synchronizationTasks);

						t.Commit();
					}
					session.Save();
				}
			}

			return updatedOrderIds;
		}
		#endregion Public methods

		#region Private methods
        /// <summary>
        /// Builds the Presta_Orders_Upload request. detailsUpdate selects the UpdateOrder action
        /// and otherwise UpdateStatus; paging and filters match those in UpdateShipmentInfo.
        /// </summary>
        private GetParams CreateParams(bool detailsUpdate, int lastId)
        {
			return new GetParams
			{
				SchemaName = "Presta_Orders_Upload",
				ExternalSystem = this.System.Symbol,
				SchemaParam = this.System.Symbol,
				TableName = "DokHandlowe",
				ActionName = detailsUpdate ? "UpdateOrder" : "UpdateStatus",
				Search = IntegratorSearch.StatusFinalized,
				RowCount = 100,
				LastId = lastId
			};
        }
		/// <summary>
		/// Shape of a status row read from the Integrator; UpdateOrdersStatus copies it into the
		/// model type of the same name before calling the API.
		/// </summary>
		public class order_history
		{
			public string date_add;
			public long id_order;
			public long id_order_state;
		}

		/// <summary>
		/// Detail rows use the same order_history root, with the lines under order_rows as
		/// order_row elements.
		/// </summary>
		[XmlRoot("order_history")]
		public class order_history_proxy : order_history
		{
			[XmlArray("order_rows")]
			[XmlArrayItem("order_row")]
			public order_row_proxy[] order_rows { get; set; }
		}

		/// <summary>
		/// Quantities arrive as text and are parsed later with the invariant culture; empty return
		/// and refund values are left unchanged.
		/// </summary>
		public class order_row_proxy
		{
			public string product_attribute_id { get; set; }
			public string product_id { get; set; }
			public string product_quantity { get; set; }
			public string product_quantity_refunded { get; set; }
			public string product_quantity_return { get; set; }
		}



		/// <summary>
		/// Any failure, including an order id too large for Convert.ToInt32, returns null, so a
		/// missing point never blocks an order download.
		/// </summary>
		private ParcelLocker GetPaczkomatPoint(long? orderId)
		{
			try
			{
				if (orderId != null)
				{
					var point = inpostSensbitFactory.GetPointByOrder(Convert.ToInt32(orderId));
					return point?.point;
				}
				return null;
			}
			catch (Exception)
			{
				return null;
			}
		}

		/// <summary>
		/// A null id throws instead of returning null, so an order without an address stops
		/// ReceiveOrders.
		/// </summary>
		private address GetAddress(long? deliveryId)
		{
			if (deliveryId.HasValue)
				return _addressFactory.Get(deliveryId.Value);
			throw new ArgumentNullException(nameof(deliveryId));
		}

		/// <summary>
		/// Same rule as GetAddress: a null customer id throws.
		/// </summary>
		private customer GetCustomer(long? customerId)
		{
			if (customerId.HasValue)
				return _customerFactory.Get(customerId.Value);
			throw new ArgumentNullException(nameof(customerId));
		}

		/// <summary>
		/// Uses the same paging as UpdateShipmentInfo. For each record it updates the order lines,
		/// recomputes the order and invoice totals from them and aligns the payment amount.
		/// </summary>
		private List<string> UpdateOrdersDetails()
		{
			var moreRecords = true;

			var updatedOrderIds = new List<string>();

			var packageCount = 0;
			var lastId = 0;
			while (moreRecords)
			{
				using (var session = this.System.Session.Login.CreateSession())
				{
					using(var t = session.Logout(true))
					{
						// w randze informacji wyświetl numer przetwarzanej paczki danych z systemu Presta
						var i = 0;

						// struktura do synchronizacji w tellatro
						packageCount++;

						var getParams = CreateParams(true, lastId);

						var result = Integrator.Get(session, getParams);
						var resultXml = XmlDocumentCreator.Create(result);

						XmlHelper.CheckForErrors(resultXml, IntegratorAction.Get);

						var nodesResult = resultXml.SelectNodes("GetResult/Rows/Row/Xml")?.Cast<XmlNode>().ToList();
						var synchronizationTasks = new List<ZadanieSynchronizacji>();

						if (nodesResult != null)
						{
							// pobierz identyfikator, od którego należy pobrać kolejną paczkę
							lastId = Convert.ToInt32(resultXml.SelectSingleNode("GetResult/LastRow/Id").InnerText);

							foreach (var xmlNode in nodesResult)
							{
								// Any failure for one record escapes the loop and ends the whole
								// method, leaving the current batch uncommitted.
								try
								{
									Trace.Write($"Przetwarzanie paczki {packageCount}.\nAktualizacja zamówień: {++i} z {nodesResult.Count}.", "Progress");
									Thread.Sleep(20);

									var doc = XmlDocumentCreator.Create(xmlNode.FirstChild.InnerText);
									var deserialized = XmlHelper.Deserialize<order_history_proxy>(doc);

									// The invoice is read before the lines change; First throws
									// when the order has no invoice.
									order order = _orderFactory.Get(deserialized.id_order);
									var orderInvoice = _orderInvoiceFactory.GetByFilter(new Dictionary<string, string> { { "id_order", deserialized.id_order.ToString() } }).First();

									foreach (var detail in deserialized.order_rows)
									{
										long productId;
										// A product id that is not a number skips that line, with
										// no error.
										if (!long.TryParse(detail.product_id, out productId)) continue;

										var filter = new Dictionary<string, string> { { "id_order", order.id.ToString() }, { "product_id", productId.ToString() } };

										// The attribute id narrows the match to one product
										// combination when the row carries one.
										if (!String.IsNullOrWhiteSpace(detail.product_attribute_id)) filter.Add("product_attribute_id", detail.product_attribute_id);

										// When several lines match, only the first one is updated.
										var orderDetail = _orderDetailFactory.GetByFilter(filter).First();
										// The quantity is read with a dot as the decimal separator.
										// The int cast then drops any fraction, so "2.75" becomes 2.
										orderDetail.product_quantity = (int) double.Parse(detail.product_quantity, CultureInfo.InvariantCulture);

										// Gdy zamówiony produkt jest zwrócony i masz chcesz zmienić jego status na produkt skasowany
										if (!String.IsNullOrWhiteSpace(detail.product_quantity_return))
											orderDetail.product_quantity_return = (int) double.Parse(detail.product_quantity_return, CultureInfo.InvariantCulture);

										// Gdy zamówiony produkt jest zwrócony i masz chcesz zmienić jego status na produkt do wymiany
										if (!String.IsNullOrWhiteSpace(detail.product_quantity_refunded))
											orderDetail.product_quantity_refunded = (int) double.Parse(detail.product_quantity_refunded, CultureInfo.InvariantCulture);

										// Line totals are recomputed from the stored unit prices:
										// a unit price of 10.00 net and a quantity of 3 gives
										// 30.00.
										orderDetail.total_price_tax_excl = orderDetail.unit_price_tax_excl * orderDetail.product_quantity;
										orderDetail.total_price_tax_incl = orderDetail.unit_price_tax_incl * orderDetail.product_quantity;

										_orderDetailFactory.Update(orderDetail);
									}

									// Po edycji tabeli order_detail wartości w orderach są nieaktualne
									order = _orderFactory.Get(deserialized.id_order);

									// Wyliczam ze wszystkich detali
                                    order.total_products = order.associations.order_rows.Sum(x => x.product_quantity * x.unit_price_tax_excl);
                                    // The order has been reloaded, so both product sums use the
                                    // updated quantities of all its lines.
                                    order.total_products_wt = order.associations.order_rows.Sum(x => x.product_quantity * x.unit_price_tax_incl);

									// A z tym robie trochę inaczej zrobione bo nie ma daty modyfikacji
									order.total_paid_tax_excl = order.total_products + order.total_shipping_tax_excl;
									// Paid totals are product totals plus the order's shipping:
									// 30.00 + 12.30 gives 42.30.
									order.total_paid_tax_incl = order.total_products_wt + order.total_shipping_tax_incl;

									// The invoice gets the same four totals, so it matches the
									// recomputed order.
									orderInvoice.total_products = order.total_products;
									orderInvoice.total_products_wt = order.total_products_wt;
									orderInvoice.total_paid_tax_excl = order.total_paid_tax_excl;
									orderInvoice.total_paid_tax_incl = order.total_paid_tax_incl;

									// Every payment is fetched and the first one with the order's
									// reference is taken; First throws when there is none.
									var orderPayment = _orderPaymentFactory.GetAll().First(x => x.order_reference == order.reference);

									// Only a positive amount is replaced, so a zero payment stays
									// zero.
									if (orderPayment.amount > 0)
										orderPayment.amount = orderInvoice.total_paid_tax_incl;

									// Order, invoice and payment are written in that order; a
									// failure in a later write leaves the earlier ones already
									// changed in the shop.
									_orderFactory.Update(order);
									_orderInvoiceFactory.Update(orderInvoice);
									_orderPaymentFactory.Update(orderPayment);

									synchronizationTasks.Add(new ZadanieSynchronizacji
									{
										Akcja = "UpdateOrder",
										SystemZewn = this.System.Symbol,
										Tabela = "DokHandlowe",
										ZapisZewn = order.id.ToString(),
										Zapis = ""
									});
									updatedOrderIds.Add(order.id.ToString());
								}
								catch(Exception e)
								{
									// Validation errors naming one of the two return or refund
									// fields get a translated message; every other error goes
									// through the credentials helper, and the original exception
									// is not attached.
									if (e.Message.Contains("Validation error"))
									{
										if		(e.Message.Contains("product_quantity_return"))		throw new Exception(CoreTools.TranslateFormat("Właściwość {0} nie jest prawidłowa.", "product_quantity_return"));
										else if (e.Message.Contains("product_quantity_refunded"))	throw new Exception(CoreTools.TranslateFormat("Właściwość {0} nie jest prawidłowa.", "product_quantity_refunded"));
									}

									throw new Exception(ExceptionHelper.ModifyExceptionWhenWrongCredentials(e));
								}
							}
						}

						// The empty batch that ends the loop still deletes no tasks and still
						// commits.
						if (nodesResult == null || nodesResult.Count == 0) moreRecords = false;

						SystemZewnESklep systemySesji = (SystemZewnESklep)session[this.System];
						TaskActions.DeleteSynchronizationTasks(systemySesji, synchronizationTasks);

						t.Commit();
					}
					session.Save();
				}
			}

			return updatedOrderIds;
		}

		/// <summary>
		/// Aktualizuje statusy zamówień.
		/// </summary>
		private List<string> UpdateOrdersStatus()
		{
			// aktualizacja statusu zamówienia
			var moreRecords = true;
			// A status row is sent as a new order history entry, one request per record, with the
			// same batching and task deletion as the detail updates.
			var updatedOrderIds = new List<string>();

			var packageCount = 0;
			int lastId = 0;
			while (moreRecords)
			{
				using (var session = this.System.Session.Login.CreateSession())
				{
					using(var t = session.Logout(true))
					{
						// w randze informacji wyświetl numer przetwarzanej paczki danych z systemu Presta
						var i = 0;

						// struktura do synchronizacji w tellatro
						packageCount++;

						var getParams = CreateParams(false, lastId);

						var result = Integrator.Get(session, getParams);
						var resultXml = XmlDocumentCreator.Create(result);

						XmlHelper.CheckForErrors(resultXml, IntegratorAction.Get);

						var nodesResult = resultXml.SelectNodes("GetResult/Rows/Row/Xml")?.Cast<XmlNode>().ToList();
						var synchronizationTasks = new List<ZadanieSynchronizacji>();

						if (nodesResult != null)
						{
							// pobierz identyfikator, od którego należy pobrać kolejną paczkę
							lastId = Convert.ToInt32(resultXml.SelectSingleNode("GetResult/LastRow/Id").InnerText);

                            foreach (var xmlNode in nodesResult)
							{
								Trace.Write($"Przetwarzanie paczki {packageCount}.\nAktualizacja zamówień: {++i} z {nodesResult.Count}.", "Progress");
								Thread.Sleep(20);

								// procedura aktualizacji zamówienia, w dalszej części scala rekordy
								var doc = XmlDocumentCreator.Create(xmlNode.FirstChild.InnerText);
								// The nested type reads the row; its three fields are copied into
								// the model type that the factory sends.
								var deserialized = XmlHelper.Deserialize<order_history>(doc);
								var orderHistory = new Model.order_history
								{
									date_add = deserialized.date_add,
									id_order = deserialized.id_order,
									id_order_state = deserialized.id_order_state
								};


								Model.order_history addedOrderHistory;
								try
								{
									// Add failures are rethrown with the original as inner
									// exception and stop the run with the batch uncommitted.
									addedOrderHistory = _orderHistoryFactory.Add(orderHistory);
								}
								catch (Exception e)
								{
									throw new Exception(ExceptionHelper.ModifyExceptionWhenWrongCredentials(e), e);
								}
								// A null result adds no task, so DeleteSynchronizationTasks leaves
								// that record's task in place.
								if (addedOrderHistory == null)
								{
									continue;
								}
								synchronizationTasks.Add(new ZadanieSynchronizacji
								{
									Akcja = "UpdateStatus",
									SystemZewn = this.System.Symbol,
									Tabela = "DokHandlowe",
									ZapisZewn = addedOrderHistory.id_order.ToString(),
									Zapis = ""
								});
								// The id comes from the entry the shop returned, not from the
								// Integrator row.
								updatedOrderIds.Add(addedOrderHistory.id_order.ToString());
							}
						}

						if (nodesResult == null || nodesResult.Count == 0) moreRecords = false;

						SystemZewnESklep systemySesji = (SystemZewnESklep)session[this.System];
						TaskActions.DeleteSynchronizationTasks(systemySesji, synchronizationTasks);

						t.Commit();
					}
					session.Save();
				}
			}

			// Ids are collected across all batches in the order they were processed.
			return updatedOrderIds;
		}

		#endregion Private methods
	}
}
