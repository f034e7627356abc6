/*
 * Sends locally exported producers to the shop's manufacturer list and deletes shop manufacturers
 * that are not exported. UpdateManufacturers first reads all shop manufacturers once, then pages
 * through integrator rows one per pass. Each row's XML becomes manufacturer objects. Those without
 * an id are created, and their new id is stored on the matching external-system element. Ids seen
 * so far accumulate across the run, and after each row the snapshot entries missing from them are
 * deleted. Each pass has its own session and transaction, which also removes the pending
 * producer-list task.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml;
using tellatro.e_Sklepy.Helpers;
using tellatro.e_Sklepy.PrestaShop.Model;
using RestSharp;
using Soneta.Core;
using Soneta.Business.Db;
using Soneta.Business;
using tellatro.Integrator;
using tellatro.e_Sklepy.PrestaShop.Factories;
using RestSharp.Deserializers;

namespace tellatro.e_Sklepy.PrestaShop.Facades
{
    public class ManufacturerFacade : FacadeBase
    {
        private readonly ManufacturerFactory _manufacturerFactory;
        public ManufacturerFacade(ICredentials credentials, SystemZewnESklep system) : base(credentials, system)
        {
            _manufacturerFactory = new ManufacturerFactory(credentials.Server, credentials.ApiKey, credentials.Password, LogPath);
        }
        /// <summary>
        /// A failure reading the initial list aborts the method, while per-row failures are counted
        /// in Interrupted with their message logged. The method returns early when the comparer
        /// sees the same integrator output again.
        /// </summary>
        internal ResultCounter UpdateManufacturers()
        {         
            var keepReading = true;
            var result = new ResultCounter();
            var comparer = new ResultComparer();     
            var paramLastCount = 0;
            var lastId = 0;

            List<manufacturer> prestashopManufacturers;

            try
            {
                // The snapshot is taken once, so manufacturers created during the run are never
                // deletion candidates.
                prestashopManufacturers = _manufacturerFactory.GetAll();
            }
            catch (Exception e)
            {
                throw new Exception(ExceptionHelper.ModifyExceptionWhenWrongCredentials(e));
            }

            // Accumulates over every row and pass, so an id seen in an earlier row is kept by a
            // later row's cleanup.
            var addedManufacturers = new List<long>();

            while (keepReading)
            {
                var rowCount = 0;

                paramLastCount++;

                using (var session = System.Session.Login.CreateSession())
                {
                    using (var transaction = session.Logout(true))
                    {
                        var getParameters = new GetParams()
                        {
                            ActionName = SynchronisationTaskAction.UpdateProducerList.ToString(),
                            TableName = "SystemyZewn",
                            SchemaName = "Presta_Producers_Upload",
                            Search = IntegratorSearch.Options,
                            ExternalSystem = System.Symbol,
                            SchemaParam = System.Symbol,
                            RowCount = 1,
                            LastId = lastId
                        };
                        var resultXml = Integrator.Get(session, getParameters);
                        // Identical output returns before this pass's task deletion and commit
                        // run.
                        if (comparer.IsTheSame(resultXml)) return result;
                        var document = XmlDocumentCreator.Create(resultXml);
                        XmlHelper.CheckForErrors(document, IntegratorAction.Get);
                        var xmlNodeList = document.SelectNodes("GetResult/Rows/Row/Xml")?.Cast<XmlNode>().ToList();

                        // An empty page ends the outer loop, but the rest of this pass still runs.
                        if (xmlNodeList == null || xmlNodeList.Count == 0) keepReading = false;
                        if (xmlNodeList != null)
                        {
                            // Advances the cursor sent as LastId on the next pass.
                            lastId = Convert.ToInt32(document.SelectSingleNode("GetResult/LastRow/Id").InnerText);
                            foreach (var row in xmlNodeList)
                            {
                                try
                                {
                                    Trace.Write($"Przetwarzanie producenta {++rowCount} z {xmlNodeList.Count}.", "Progress");
                                    Thread.Sleep(20);
                                    // The first child of the row's Xml element holds a whole
                                    // manufacturers document as text.
                                    var manufacturerXmlDocument = XmlDocumentCreator.Create( row.FirstChild.InnerText );
                                    RestResponse response;
                                    // Wraps the re-serialized document in a RestResponse so
                                    // RestSharp's XmlDeserializer can read it.
                                    using (var writer = new StringWriter())
                                    {
                                        using (var xmlTextWriter = XmlWriter.Create(writer))
                                        {
                                            manufacturerXmlDocument.WriteTo(xmlTextWriter);
                                            xmlTextWriter.Flush();
                                            response = new RestResponse
                                            {
                                                Content = writer.GetStringBuilder().ToString()
                                            };
                                        }
                                    }
                                    var deserializer = new XmlDeserializer();
                                    var manufacturers = deserializer.Deserialize<List<manufacturer>>(response);
                                    foreach ( var manufacturer in manufacturers )
                                    {
                                        // A manufacturer without an id is new, so it is created in
                                        // the shop and linked. One with an id is only kept.
                                        if ( !manufacturer.id.HasValue )
                                        {
                                            var addedManufacturer = _manufacturerFactory.Add(manufacturer);
                                            // The element is matched by Internal.Id and the
                                            // producer kind. The new shop id is written through
                                            // the session so the transaction commits it.
                                            var sysElement = System.ElementySysZewn.FirstOrDefault(e =>
                                                e.Element is DictionaryItem
                                                && e.ID == manufacturer.Internal.Id
                                                && e.Rodzaj == RodzajElementuESklepu.ProducenciProduktow);
                                            var elem = (ElemSysZewn)session[sysElement];
                                            elem.ElementZewn = addedManufacturer.id.ToString();
                                            // Value throws if the shop returned no id, which fails
                                            // the row.
                                            addedManufacturers.Add( addedManufacturer.id.Value );
                                        }
                                        else
                                        {
                                            addedManufacturers.Add(manufacturer.id.Value);
                                        }
                                    }
                                    // Runs after each row. With snapshot ids {3, 5, 8} and kept
                                    // ids {3, 8}, manufacturer 5 is deleted.
                                    var toRemoveExternalIds = prestashopManufacturers.Select(m => m.id.Value).Where(x => addedManufacturers.All(a => a != x)).ToList();

                                    foreach(var id in toRemoveExternalIds)
                                        _manufacturerFactory.Delete(id);
                                }
                                catch (Exception e)
                                {
                                    result.Interrupted++;
                                    result.Logs.Add(ExceptionHelper.ModifyExceptionWhenWrongCredentials(e));
                                }
                            }
                        }

                        var sessionSystem = (SystemZewnESklep) session[System];

                        // Removes the pending producer-list task for this system, keyed by the
                        // system Guid, even when rows failed.
                        TaskActions.DeleteSynchronizationTasks(sessionSystem, new List<ZadanieSynchronizacji>
                        {
                            new ZadanieSynchronizacji
                            {
                                Akcja = SynchronisationTaskAction.UpdateProducerList.ToString(),
                                SystemZewn = System.Symbol,
                                Tabela = "SystemyZewn",
                                Zapis = System.Guid.ToString()
                            }
                        });

                        // Commit runs before Save, and both run once per pass.
                        transaction.Commit();
                    }

                    session.Save();
                }
            }
            return result;
        }
    }
}
