/*
 * Pushes producers to the shop one integrator page at a time. A single access token and a single
 * snapshot of the shop's producer list are fetched first. Each page is handled in its own session
 * and transaction. In that transaction, producers without a shop id are added, and the new id is
 * saved on the matching external-system element. Shop producers whose ids have not yet been seen
 * are deleted, and the pending UpdateProducerList task is cleared. Errors in a row are counted and
 * logged, and the loop goes on.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Xml;
using tellatro.e_Sklepy.Shoper.Factories;
using tellatro.e_Sklepy.Shoper.Model.Producers;
using tellatro.Integrator;
using Soneta.Business;
using Soneta.Business.Db;
using Soneta.Core;

namespace tellatro.e_Sklepy.Shoper.Facades
{
    public class ProducerFacade : FacadeBase
    {
		private readonly AuthFactory _authFactory;
		private readonly ProducerFactory _producerFactory;

		public ProducerFacade(ICredentials credentials, SystemZewnESklep system): base(credentials, system)
		{
			_authFactory = new AuthFactory(Credentials.Server, credentials.User, credentials.Password, LogPath);
			_producerFactory = new ProducerFactory(Credentials.Server, LogPath);
		}

		internal ResultCounter UpdateProducers()
		{
			var run = true;
			var counter = new ResultCounter();
			var comparer = new ResultComparer();
			var iterationCounter = 0;
			// Paging cursor: it starts at 0 and is reset from each page's GetResult/LastRow/Id.
			var lastId = 0;

			var auth = _authFactory.GetAccessToken();
			var producers = _producerFactory.GetAllProducers(auth.AccessToken);
			// This list builds up across every page and row, so deletion decisions consider every
			// id gathered so far.
			var addedManufacturers = new List<string>();

			while (run)
			{
				var rowNumber = 0;
				iterationCounter++;

				using (var session = this.System.Session.Login.CreateSession())
				{
					using (var transaction = session.Logout(true))
					{
						var getParams = new GetParams
						{
							ActionName = "UpdateProducerList", 
							TableName = "SystemyZewn",
							SchemaName = "Shoper_Producers_Upload", 
							Search = IntegratorSearch.Options,
							ExternalSystem = this.System.Symbol, 
							SchemaParam = this.System.Symbol, 
							RowCount = 1,
							LastId = lastId
						};

						var xml = Integrator.Get(session, getParams);

						// If the comparer judges this response the same as an earlier one, the
						// method returns the current counts, and Commit and Save are not reached
						// for this page.
						if (comparer.IsTheSame(xml))
						{
							return counter;
						}

						var xmlDoc = XmlDocumentCreator.Create(xml);
						XmlHelper.CheckForErrors(xmlDoc, IntegratorAction.Get);
						var producerNodes = xmlDoc.SelectNodes("GetResult/Rows/Row/Xml")?.Cast<XmlNode>().ToList();

						// An empty page ends the loop after this pass, but the task deletion,
						// Commit and Save below still run once more.
						if (producerNodes == null || producerNodes.Count == 0) run = false;

						if (producerNodes != null)
						{
							lastId = Convert.ToInt32(xmlDoc.SelectSingleNode("GetResult/LastRow/Id").InnerText);

							foreach (var producerNode in producerNodes)
							{
								try
								{
									Trace.Write($"Przetwarzanie producenta {++rowNumber} z {producerNodes.Count}.", "Progress");
									global::System.Threading.Thread.Sleep(20);

									// The row's Xml node carries serialized text in its first
									// child, which is parsed as a second document.
									var producersDocument = XmlDocumentCreator.Create(producerNode.FirstChild.InnerText);
									var collection = XmlHelper.Deserialize<ProducersCollection>(producersDocument);

									foreach (var producer in collection.items)
									{
										// A blank producer_id marks a producer the shop does not
										// have yet.
										if (string.IsNullOrWhiteSpace(producer.producer_id))
										{
											var id = _producerFactory.Add(producer, auth.AccessToken);
											// First throws if no producer element has this
											// internal Id, and the catch below counts that as an
											// interruption.
											var element = this.System
												.ElementySysZewn.Where(e => e.Element is DictionaryItem &&
																			 e.Rodzaj == RodzajElementuESklepu
																				 .Producent &&
																			 e.ID == producer.Internal.Id).First();
											var producerElement = (ElemSysZewn) session[element];

											producerElement.ElementZewn = id.ToString();
											addedManufacturers.Add(id.ToString());
										}
										else
										{
											addedManufacturers.Add(producer.producer_id);
										}
									}

									// This runs after every row, so each pass checks the snapshot
									// only against the ids collected up to that row.
									var notUsedManufacturers = producers.Select(m => m.producer_id)
										.Where(x => addedManufacturers.All(a => !a.Equals(x))).ToList();

									foreach (var producerId in notUsedManufacturers) _producerFactory.Delete(int.Parse(producerId), auth.AccessToken);
								}
								catch (Exception ex)
								{
									// A failing row is counted and its message kept, and the next
									// row is still processed.
									counter.Interrupted++;
									counter.Logs.Add(ex.Message);
								}
							}
						}

						var system = (SystemZewnESklep) session[this.System];

						// Removes this system's queued UpdateProducerList task, matched by symbol,
						// table and the system's Guid.
						TaskActions.DeleteSynchronizationTasks(system,
							new List<ZadanieSynchronizacji>
							{
								new ZadanieSynchronizacji
								{
									Akcja = SynchronisationTaskAction.UpdateProducerList.ToString(), 
									SystemZewn =
										this.System.Symbol, Tabela = "SystemyZewn", Zapis = this.System.Guid.ToString()
								}
							});

						transaction.Commit();
					}
					session.Save();
				}
			}

			return counter;
		}
	}
}
