/*
 * Pushes catalog changes from local records to a Magento shop through its SOAP services, and reads
 * products back from it. Each batch operation pages through the local Integrator in rows of 100,
 * carrying the last returned row Id into the next request until a batch comes back empty. Each
 * page runs in its own session and transaction. Rows the shop accepted become synchronization
 * tasks, which are deleted before the commit, so rows that failed or were skipped stay queued for
 * a later run. The five SOAP clients are built on first use and then reused by every batch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Xml;
using tellatro.e_Sklepy.Helpers;
using tellatro.e_Sklepy.Magento.MagentoObject;
using Soneta.Core;
using System.Diagnostics;
using tellatro.Integrator;
using System.ServiceModel;
using Soneta.Tools;
using System.IO;
using System.Reflection;
using CoreTools = Soneta.Tools.CoreTools;

namespace tellatro.e_Sklepy.Magento
{
	/// <summary>
	/// Holds one external-system configuration and the SOAP clients built from it; all batch
	/// methods run on the calling thread and report through a ResultCounter.
	/// </summary>
	class ProductRequest
	{
		private readonly MagentoSystemZewn _magentoSystemZewn;
		/// <summary>
		/// Base session whose Login opens a fresh session for each page of rows.
		/// </summary>
		private readonly Soneta.Business.Session _session;


		/// <summary>
		/// SOAP clients backing the lazy properties below; each stays null until its property is
		/// first read.
		/// </summary>
		private catalogInventoryStockRegistryV1PortTypeClient _catalogInventoryStockRegistryClient;
		private catalogProductRepositoryV1PortTypeClient _catalogProductRepositoryClient;
		private catalogProductAttributeRepositoryV1PortTypeClient _client;
		private catalogAttributeSetManagementV1PortTypeClient _attributeSetManagementClient;
		private catalogAttributeSetRepositoryV1PortTypeClient _attributeSetClient;

		/// <summary>
		/// Attribute set name used when the configuration leaves DomyslnyZestawCech blank.
		/// </summary>
		private const string DefaultAttributeSetName = "Default";

		/// <summary>
		/// Store view passed to every client; it is fixed in the constructor, so changing
		/// NazwaWidokuSklepu later has no effect on this instance.
		/// </summary>
		private string _defaultView;

		private readonly CoreModule coreModule;
		internal ProductRequest(MagentoSystemZewn magentoSystemZewn)
		{
			_magentoSystemZewn = magentoSystemZewn;
			_session = magentoSystemZewn.System.Session;

			// A null, empty or whitespace-only NazwaWidokuSklepu falls back to the view "default".
			_defaultView = string.IsNullOrWhiteSpace(_magentoSystemZewn.System.Config.NazwaWidokuSklepu) ? "default" : _magentoSystemZewn.System.Config.NazwaWidokuSklepu;
			coreModule = CoreModule.GetInstance(magentoSystemZewn.System);
		}
		#region Magento SOAP Services

		/// <summary>
		/// Each client property builds its client once, from the credentials, the store view and
		/// the logging settings, then returns the cached instance; the properties share no client
		/// between them.
		/// </summary>
		private catalogAttributeSetManagementV1PortTypeClient AttributeSetManagementClient =>
			_attributeSetManagementClient ??
			(_attributeSetManagementClient = ClientFactory<catalogAttributeSetManagementV1PortTypeClient,
				 catalogAttributeSetManagementV1PortType>.Create(_magentoSystemZewn.Credentials, _defaultView,
				coreModule.Config.SklepyInternetoweSettings.ZapisujLogi,
				coreModule.Config.SklepyInternetoweSettings.ŚcieżkaDoPlikuZLogami, true));
		private catalogProductAttributeRepositoryV1PortTypeClient CatalogProductAttributeRepositoryClient => _client ??
																											 (_client = ClientFactory<catalogProductAttributeRepositoryV1PortTypeClient,
																												  catalogProductAttributeRepositoryV1PortType>
																												  .Create(
																												   _magentoSystemZewn.Credentials, _defaultView,
																											coreModule.Config.SklepyInternetoweSettings.ZapisujLogi,
																											coreModule.Config.SklepyInternetoweSettings.ŚcieżkaDoPlikuZLogami, true));
		public catalogProductRepositoryV1PortTypeClient CatalogProductRepositoryClient =>
			_catalogProductRepositoryClient ??
			(_catalogProductRepositoryClient =
				 ClientFactory<catalogProductRepositoryV1PortTypeClient, catalogProductRepositoryV1PortType>.Create(
					_magentoSystemZewn.Credentials, _defaultView, coreModule.Config.SklepyInternetoweSettings.ZapisujLogi,
				coreModule.Config.SklepyInternetoweSettings.ŚcieżkaDoPlikuZLogami, true));
		public catalogInventoryStockRegistryV1PortTypeClient CatalogInventoryStockRegistryClient =>
			 _catalogInventoryStockRegistryClient ?? (_catalogInventoryStockRegistryClient = ClientFactory<catalogInventoryStockRegistryV1PortTypeClient, catalogInventoryStockRegistryV1PortType>.Create(_magentoSystemZewn.Credentials, _defaultView,
				coreModule.Config.SklepyInternetoweSettings.ZapisujLogi,
				coreModule.Config.SklepyInternetoweSettings.ŚcieżkaDoPlikuZLogami, true));
		private catalogAttributeSetRepositoryV1PortTypeClient AttributeSetClient => _attributeSetClient ?? (_attributeSetClient = ClientFactory<catalogAttributeSetRepositoryV1PortTypeClient, catalogAttributeSetRepositoryV1PortType>
																									   .Create(_magentoSystemZewn.Credentials, _defaultView,
																												coreModule.Config.SklepyInternetoweSettings.ZapisujLogi,
																												coreModule.Config.SklepyInternetoweSettings.ŚcieżkaDoPlikuZLogami, true));
		#endregion

		/// <summary>
		/// Dodaje towary w tellatro do e-sklepu Magento.
		/// </summary>
		internal ResultCounter AddProducts()
		{
			// Add, Update and UpdateImages share one loop; the action name selects both the rows
			// Integrator returns and the extra steps taken per row.
			return AddOrUpdateProducts("Add");
		}

		/// <summary>
		/// Edytuje towary w tellatro do e-sklepu Magento.
		/// </summary>
		internal ResultCounter UpdateProducts()
		{
			return AddOrUpdateProducts("Update");
		}
		/// <summary>
		/// Sends quantity and in-stock flag for each row in Magento_StockStatus_Upload, and returns
		/// how many items succeeded or were interrupted.
		/// </summary>
		internal ResultCounter UpdateStockInfo()
		{
			// Counted alongside Completed but never read afterwards.
			var stockStatusCounter = 0;
			var runAgain = true;
			var counter = 0;
			var lastId = 0;
			var resultCounter = new ResultCounter();
			// Runs one page per pass; the loop ends only after a page comes back with no rows.
			while (runAgain)
			{
				var packageCounter = 0;
				counter++;

				// A new session per page keeps each page's task deletions in a separate commit.
				using (var session = _session.Login.CreateSession())
				{
					using (var transaction = session.Logout(true))
					{
						// RowCount caps the page at 100 rows. LastId is 0 on the first pass and
						// afterwards the LastRow Id of the previous result; for example, a page
						// ending at Id 250 makes the next request start from 250.
						var getParams = new GetParams
						{
							TableName = "Towary",
							SchemaName = "Magento_StockStatus_Upload",
							Search = IntegratorSearch.Options,
							ExternalSystem = _magentoSystemZewn.System.Symbol,
							SchemaParam = _magentoSystemZewn.System.Symbol,
							ActionName = "UpdateStockInfo",
							RowCount = 100,
							LastId = lastId
						};
						var result = Integrator.Get(session, getParams);
						var resultDoc = XmlDocumentCreator.Create(result);
						var productsList = resultDoc.SelectNodes("GetResult/Rows/Row/Xml")?.Cast<XmlNode>().ToList();
						// Error nodes in the result raise an exception before any row is
						// processed.
						XmlHelper.CheckForErrors(resultDoc, IntegratorAction.Get);
						List<ZadanieSynchronizacji> tasks = new List<ZadanieSynchronizacji>();
						if (productsList != null)
						{
							// lastId moves past the whole page, including rows skipped below, so
							// skipped rows are not fetched again in this run.
							lastId = Convert.ToInt32(resultDoc.SelectSingleNode("GetResult/LastRow/Id").InnerText);
							foreach (var xmlNode in productsList)
							{
								// Rows with no text carry no request and are passed over without
								// counting.
								if (string.IsNullOrWhiteSpace(xmlNode.InnerText))
									continue;

								Trace.Write(string.Format("Przetwarzanie paczki {0}.\nWysyłanie stanów magazynowych: {1} z {2}.", counter,
									++packageCounter, productsList.Count), "Progress");
								Thread.Sleep(20);

								// The row's first child holds the request XML as escaped text, so
								// it is parsed into a second document before deserializing.
								var templateDoc = XmlDocumentCreator.Create(xmlNode.FirstChild.InnerText);
								var updateStockRequest = XmlHelper.Deserialize<CatalogInventoryStockRegistryV1UpdateStockItemBySkuRequest>(templateDoc);
								CatalogInventoryStockRegistryV1UpdateStockItemBySkuResponse updateResponse = null;
								try
								{
									// The current stock item is fetched first and only qty and
									// isInStock are replaced. The full item is then sent back, so
									// its other fields keep their shop values.
									var item =
										CatalogInventoryStockRegistryClient.catalogInventoryStockRegistryV1GetStockItemBySku(
											new CatalogInventoryStockRegistryV1GetStockItemBySkuRequest
											{
												productSku = updateStockRequest.productSku
											}).result;
									item.qty = updateStockRequest.stockItem.qty;
									item.isInStock = updateStockRequest.stockItem.isInStock;
									updateStockRequest.stockItem = item;
									updateResponse =
										CatalogInventoryStockRegistryClient.catalogInventoryStockRegistryV1UpdateStockItemBySku(
											updateStockRequest);
								}
								catch (ProtocolException pex)
								{
									// A fault mentioning SKU is treated as a product missing from
									// the shop: it is counted as interrupted and the run goes on.
									if (pex.Message.Contains("SKU"))
									{
										resultCounter.Interrupted++;
										resultCounter.Logs.Add(CoreTools.TranslateFormat("W e-sklepie Magento nie istnieje towar {0}.", updateStockRequest.productSku));
										continue;
									}
									// Any other protocol fault is wrapped and thrown out of the
									// method, so this page's transaction is never committed.
									throw new Exception(ExceptionHelper.ModifyExceptionWhenWrongCredentials(pex));
								}

								// A zero result leaves the task in place for a later run and is
								// counted neither way.
								if (updateResponse.result == 0)
								{
									continue;
								}

								// Only tasks for rows the shop accepted are collected for
								// deletion.
								tasks.Add(new ZadanieSynchronizacji { Akcja = "UpdateStockInfo", SystemZewn = _magentoSystemZewn.System.Symbol, Tabela = "Towary", Zapis = "", ZapisZewn = updateStockRequest.productSku });
								stockStatusCounter++;
								resultCounter.Completed++;
							}
						}
						if (productsList == null || productsList.Count == 0) runAgain = false;
						var sessionSystem = (SystemZewnESklep)session[_magentoSystemZewn.System];
						// Accepted tasks are deleted and the deletion committed before the session
						// is saved.
						TaskActions.DeleteSynchronizationTasks(sessionSystem, tasks);
						transaction.Commit();
					}
					session.Save();
				}
			}
			return resultCounter;
		}

		/// <summary>
		/// Usuwa towary użyte w tellatro do e-sklepu Magento.
		/// </summary>
		internal ResultCounter DeleteProducts()
		{
			// Removes from the shop each product queued as a Delete task for this system, paging
			// through ZadaniaZewnSynch the same way as the stock update.
			var runAgain = true;

			var resultCounter = new ResultCounter();
			var counter = 0;
			var lastId = 0;
			while (runAgain)
			{
				var packageCounter = 0;
				counter++;

				using (var session = _session.Login.CreateSession())
				{
					using (var transaction = session.Logout(true))
					{
						// Here Integrator filters by Condition: Delete tasks for this system's
						// symbol on the Towary table only.
						var getParams = new GetParams
						{
							TableName = "ZadaniaZewnSynch",
							SchemaName = "Magento_Products_Delete",
							Search = IntegratorSearch.Condition,
							ExternalSystem = _magentoSystemZewn.System.Symbol,
							SchemaParam = _magentoSystemZewn.System.Symbol,
							ActionName = "Delete",
							Condition = "Akcja = \"Delete\" && SystemZewn.Symbol = \"" + _magentoSystemZewn.System.Symbol + "\" && ZapisTabela == \"Towary\"",
							RowCount = 100,
							LastId = lastId
						};
						var result = Integrator.Get(session, getParams);
						var resultDoc = XmlDocumentCreator.Create(result);

						XmlHelper.CheckForErrors(resultDoc, IntegratorAction.Get);
						var productsList = resultDoc.SelectNodes("GetResult/Rows/Row/Xml")?.Cast<XmlNode>().ToList();

						List<ZadanieSynchronizacji> tasks = new List<ZadanieSynchronizacji>();
						if (productsList != null)
						{
							lastId = Convert.ToInt32(resultDoc.SelectSingleNode("GetResult/LastRow/Id").InnerText);
							foreach (var xmlNode in productsList)
							{
								// Any failure inside a row is counted as interrupted and logged by
								// message, so one bad row never stops the page.
								try
								{
									if (string.IsNullOrWhiteSpace(xmlNode.InnerText))
									{
										continue;
									}
									Trace.Write(string.Format("Przetwarzanie paczki {0}.\nUsuwanie towarów: {1} z {2}.", counter,
										++packageCounter, productsList.Count), "Progress");
									Thread.Sleep(50);

									var templateDoc = XmlDocumentCreator.Create(xmlNode.FirstChild.InnerText);
									var deleteRequest = XmlHelper.Deserialize<CatalogProductRepositoryV1DeleteByIdRequest>(templateDoc);

									CatalogProductRepositoryV1DeleteByIdResponse deleteResponse = null;
									try
									{
										deleteResponse = CatalogProductRepositoryClient.catalogProductRepositoryV1DeleteById(deleteRequest);
									}
									catch (ProtocolException)
									{
										// Every protocol fault on delete is reported as a missing
										// product, whatever its cause.
										throw new Exception(CoreTools.TranslateFormat("W e-sklepie Magento nie istnieje towar: {0}.", deleteRequest.sku));
									}

									// A false result leaves the task queued and counts nothing.
									if (!deleteResponse.result)
									{
										continue;
									}

									tasks.Add(new ZadanieSynchronizacji { Akcja = "Delete", SystemZewn = _magentoSystemZewn.System.Symbol, Tabela = "Towary", ZapisZewn = deleteRequest.sku, Zapis = "" });
									resultCounter.Completed++;
								}
								catch (Exception e)
								{
									resultCounter.Interrupted++;
									resultCounter.Logs.Add(e.Message);
								}
							}
						}
						if (productsList == null || productsList.Count == 0) runAgain = false;

						var sessionSystem = (SystemZewnESklep)session[_magentoSystemZewn.System];
						TaskActions.DeleteSynchronizationTasks(sessionSystem, tasks);
						transaction.Commit();
					}
					session.Save();
				}
			}
			return resultCounter;
		}

		/// <summary>
		/// Zwraca towar z e-sklepu Magento.
		/// </summary>
		public CatalogDataProductInterface GetProduct(string sku)
		{
			// Looks up one product by SKU; protocol faults reach the caller unchanged.
			CatalogProductRepositoryV1GetResponse result =
				   CatalogProductRepositoryClient.catalogProductRepositoryV1Get(new CatalogProductRepositoryV1GetRequest
				   {
					   sku = sku
				   });

			return result.result;
		}

		/// <summary>
		/// Zwraca wszystkie towary z e-sklepu Magento.
		/// </summary>
		public List<CatalogDataProductInterface> GetProducts(int page, int pageSize, out int totalCount)
		{
			// page and pageSize are passed through with their Specified flags set; totalCount is
			// the shop's full count, not the size of this page.
			var result =
				CatalogProductRepositoryClient.catalogProductRepositoryV1GetList(new CatalogProductRepositoryV1GetListRequest
				{
					searchCriteria = new FrameworkSearchCriteriaInterface
					{
						currentPage = page,
						currentPageSpecified = true,
						pageSize = pageSize,
						pageSizeSpecified = true
					}
				});
			totalCount = result.result.totalCount;
			return result.result.items.ToList();
		}


		/// <summary>
		/// Uploads product rows for the given action. Add and Update save each product whole, while
		/// Update first checks that the SKU already exists in the shop.
		/// </summary>
		private ResultCounter AddOrUpdateProducts(string actionName)
		{
			var runAgain = true;
			var resultCounter = new ResultCounter();
			var counter = 0;
			var lastId = 0;
			while (runAgain)
			{
				var packageCounter = 0;
				counter++;

				using (var session = _session.Login.CreateSession())
				{
					using (var transaction = session.Logout(true))
					{
						var getParams = new GetParams
						{
							TableName = "Towary",
							SchemaName = "Magento_Products_Upload",
							Search = IntegratorSearch.Options,
							ExternalSystem = _magentoSystemZewn.System.Symbol,
							SchemaParam = _magentoSystemZewn.System.Symbol,
							ActionName = actionName,
							RowCount = 100,
							LastId = lastId
						};
						var result = Integrator.Get(session, getParams);
						var resultDoc = XmlDocumentCreator.Create(result);
						XmlHelper.CheckForErrors(resultDoc, IntegratorAction.Get);
						var productsList = resultDoc.SelectNodes("GetResult/Rows/Row/Xml")?.Cast<XmlNode>().ToList();
						var tasks = new List<ZadanieSynchronizacji>();
						// Unlike the other loops, the stop flag is set before the rows are
						// processed; the effect is the same, since an empty page is still
						// processed and committed.
						if (productsList == null || productsList.Count == 0) runAgain = false;
						if (productsList != null)
						{
							lastId = Convert.ToInt32(resultDoc.SelectSingleNode("GetResult/LastRow/Id").InnerText);
							foreach (var xmlNode in productsList)
							{
								try
								{
									var traceAction = StringHelper.TraceAction(actionName);
									Trace.Write(string.Format("Przetwarzanie paczki {0}.\n{1}{2} z {3}.", counter, traceAction,
										++packageCounter, productsList.Count), "Progress");
									Thread.Sleep(20);

									var templateDoc = XmlDocumentCreator.Create(xmlNode.FirstChild.InnerText);
									var productRow = XmlHelper.Deserialize<CatalogDataProductInterface>(templateDoc);


									// For Update, a SKU fault on the stock lookup stops this row
									// with a missing-product message instead of letting the save
									// create it.
									if (actionName == "Update")
									{
										try
										{
											CatalogInventoryStockRegistryClient.catalogInventoryStockRegistryV1GetStockItemBySku(
												new CatalogInventoryStockRegistryV1GetStockItemBySkuRequest
												{
													productSku = productRow.sku
												});
										}
										catch (ProtocolException pex) when (pex.Message.Contains("SKU"))
										{
											throw new Exception(CoreTools.TranslateFormat("W e-sklepie Magento nie istnieje towar {0}.", productRow.sku));
										}
									}

									// The attribute set list is fetched again for every row with
									// empty search criteria. The set whose name matches the
									// configured name, or Default, provides attributeSetId.
									var setNamesResponse = AttributeSetClient.catalogAttributeSetRepositoryV1GetList(
										new CatalogAttributeSetRepositoryV1GetListRequest
										{
											searchCriteria = new FrameworkSearchCriteriaInterface()
										});
									var attributeSetName = string.IsNullOrWhiteSpace(_magentoSystemZewn.System.Config.DomyslnyZestawCech) ? DefaultAttributeSetName : _magentoSystemZewn.System.Config.DomyslnyZestawCech;
									var attributeSet = setNamesResponse.result.items.FirstOrDefault(i => i.attributeSetName == attributeSetName);
									productRow.attributeSetId = attributeSet.attributeSetId;

									// The guid comes from the row template, not from the
									// deserialized product, and it identifies the local record in
									// the task.
									var guid = GetGuid(templateDoc, nameof(CatalogDataProductInterface));
									// Rows without a guid are skipped and not counted, except
									// under UpdateImages.
									if (string.IsNullOrEmpty(guid) && actionName != "UpdateImages")
									{
										continue;
									}
									CatalogProductRepositoryV1SaveResponse saveResponse = null;

									try
									{
										saveResponse = CatalogProductRepositoryClient.catalogProductRepositoryV1Save(
											new CatalogProductRepositoryV1SaveRequest
											{
												product = productRow
											});
									}
									catch (ProtocolException pex) when (pex.Message.Contains("URL"))
									{
										throw new Exception(CoreTools.TranslateFormat("W e-sklepie Magento istnieje już towar o nazwie: {0}.", productRow.name));
									}
									if (saveResponse == null)
									{
										continue;
									}

									// Zapis links the local guid and ZapisZewn the SKU the shop
									// returned, which may differ from the SKU sent.
									tasks.Add(
										new ZadanieSynchronizacji
										{
											Akcja = actionName,
											SystemZewn = _magentoSystemZewn.System.Symbol,
											Tabela = "Towary",
											Zapis = guid,
											ZapisZewn = saveResponse.result.sku
										});
									resultCounter.Completed++;
								}
								catch (Exception e)
								{
									resultCounter.Interrupted++;
									resultCounter.Logs.Add(e.Message);
								}
							}
						}
						var sessionSystem = (SystemZewnESklep)session[_magentoSystemZewn.System];
						TaskActions.DeleteSynchronizationTasks(sessionSystem, tasks);
						transaction.Commit();
					}
					session.Save();
				}
			}

			return resultCounter;
		}

		/// <summary>
		/// Returns the text of rootElementName/guid, or null when the node is absent; an empty
		/// element yields an empty string, which the caller treats like null.
		/// </summary>
		private static string GetGuid(XmlDocument xmlDocumentRow, string rootElementName)
		{
			var guidNode = xmlDocumentRow.SelectSingleNode(rootElementName + "/guid");
			return guidNode != null ? guidNode.InnerText : null;
		}



		/// <summary>
		/// Builds a blank product from an embedded XML resource. The resourceName variable is
		/// reused to hold the resource text before it is deserialized.
		/// </summary>
		public static CatalogDataProductInterface GetTemplate()
		{
			var resourceName = "tellatro.e_Sklep.Magento.MagentoObject.CatalogDataProductInterface.xml";
			using (StreamReader reader = new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName)))
			{
				resourceName = reader.ReadToEnd();
			}
			var productTemplate = new CatalogDataProductInterface();
			var serializer = new System.Xml.Serialization.XmlSerializer(productTemplate.GetType());

			using (TextReader reader = new StringReader(resourceName))
			{
				productTemplate = serializer.Deserialize(reader) as CatalogDataProductInterface;
			}
			return productTemplate;
		}



		/// <summary>
		/// Runs the shared upload loop under the UpdateImages action, which also uploads rows that
		/// carry no guid.
		/// </summary>
		public ResultCounter UpdateImages()
		{
			return AddOrUpdateProducts("UpdateImages");
		}

	}
}
