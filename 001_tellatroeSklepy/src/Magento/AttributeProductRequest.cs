/*
 * Pushes product attribute definitions exported from the local database to a Magento shop through
 * its SOAP service clients, removes attributes queued for deletion, and clears the matching
 * synchronization tasks. UpdateAttributes runs the add pass and then the delete pass. Each pass
 * opens its own session and transaction, reads rows with Integrator.Get and calls the shop once
 * per row. It then passes the rows that succeeded to TaskActions.DeleteSynchronizationTasks before
 * committing and saving. The service clients are created lazily on first use and reused for the
 * life of the object, all with the same credentials, store view and logging settings. Delete is a
 * separate path that removes every user-defined attribute the shop lists.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using tellatro.Integrator;
using System.Linq;
using Soneta.Core;

namespace tellatro.e_Sklepy.Magento
{
    class AttributeProductRequest
    {
        private readonly Soneta.Business.Session _session;
        private readonly MagentoSystemZewn _magentoSystemZewn;
        /// <summary>
        /// Backing fields for the lazily created service clients at the end of the class; each
        /// stays null until its property is first read.
        /// </summary>
        private catalogProductAttributeRepositoryV1PortTypeClient _client;
        private catalogAttributeSetRepositoryV1PortTypeClient _attributeSetClient;
        private catalogAttributeSetManagementV1PortTypeClient _attributeSetManagementClient;
        private catalogProductAttributeManagementV1PortTypeClient _productAttributeManagementClient;
        private catalogProductAttributeGroupRepositoryV1PortTypeClient _productAttributeGroupClient;
        /// <summary>
        /// Store view name given to every client; the constructor falls back to "default" when the
        /// configured view name is blank.
        /// </summary>
        private readonly string _defaultView;
        private readonly CoreModule coreModule;
        /// <summary>
        /// Used both when no attribute set is configured and as the skeleton set that a newly
        /// created configured set is copied from.
        /// </summary>
        private const string DefaultAttributeSetName = "Default";

        internal AttributeProductRequest(MagentoSystemZewn magentoSystemZewn)
        {
            _magentoSystemZewn = magentoSystemZewn;
            _session = magentoSystemZewn.System.Session;
            _defaultView = string.IsNullOrWhiteSpace(_magentoSystemZewn.System.Config.NazwaWidokuSklepu) ? "default" : _magentoSystemZewn.System.Config.NazwaWidokuSklepu;
            // The core module supplies the logging flag and log file path passed to every client
            // factory call.
            coreModule = CoreModule.GetInstance(magentoSystemZewn.System);
        }

        /// <summary>
        /// Each pass commits and saves its own session, so an exception in the delete pass does not
        /// undo the tasks the add pass already cleared.
        /// </summary>
        internal void UpdateAttributes()
        {
            AddAttributes();
            DeleteAttributes();
        }

        private void AddAttributes()
        {
            // If any row throws, the using block ends without tr.Commit, so none of this pass's
            // task removals are committed.
            using (var mySession = _session.Login.CreateSession())
            {
                using (var tr = mySession.Logout(true))
                {
                    // RowCount int.MaxValue asks for all pending rows in one call instead of
                    // paging through them.
                    var getParams = new GetParams
                    {
                        TableName = "FeatureDefs",
                        SchemaName = "Magento_AttributeDefs_Upload",
                        ExternalSystem = _magentoSystemZewn.System.Symbol,
                        ActionName = "Add",
                        Search = IntegratorSearch.Options,
                        RowCount = int.MaxValue
                    };
                    var result = Integrator.Get(mySession, getParams);
                    var doc = XmlDocumentCreator.Create(result);

                    XmlHelper.CheckForErrors(doc, IntegratorAction.Get);

                    // The text of each matched Xml element is itself a serialized attribute
                    // document, parsed again per row below.
                    var nodes = doc.SelectNodes("GetResult/Rows/Row/Xml");
                    var tasks = new List<ZadanieSynchronizacji>();

                    // The attribute set name comes from the configuration, or falls back to
                    // DefaultAttributeSetName when the setting is blank.
                    var attributeSetName = string.IsNullOrWhiteSpace(_magentoSystemZewn.System.Config.DomyslnyZestawCech) ? DefaultAttributeSetName : _magentoSystemZewn.System.Config.DomyslnyZestawCech;
                    // Empty search criteria lists every attribute set; the wanted set is then
                    // matched by exact name.
                    var attributeSetResponse = AttributeSetClient.catalogAttributeSetRepositoryV1GetList(new CatalogAttributeSetRepositoryV1GetListRequest { searchCriteria = new FrameworkSearchCriteriaInterface() });

                    var attributeSet = attributeSetResponse.result.items.FirstOrDefault(i => i.attributeSetName == attributeSetName);
                    // A missing configured set is created from the shop's "Default" set as
                    // skeleton; First throws if the shop has no set with that name.
                    if (attributeSet == null)
                    {
                        var request = new CatalogAttributeSetManagementV1CreateRequest
                        {
                            attributeSet = new EavDataAttributeSetInterface
                            {
                                attributeSetName = attributeSetName,
                                extensionAttributes = new EavDataAttributeSetExtensionInterface()
                            },
                            skeletonId = attributeSetResponse.result.items.First(i => i.attributeSetName == DefaultAttributeSetName).attributeSetId
                        };
                        attributeSet = AttributeSetManagementClient.catalogAttributeSetManagementV1Create(request).result;
                    }

                    // Limits the group lookup to groups belonging to the chosen attribute set.
                    var searchCriteria = new FrameworkSearchCriteriaInterface
                    {
                        filterGroups = new[]
                        {
                            new FrameworkSearchFilterGroup
                            {
                                filters = new[]
                                {
                                    new FrameworkFilter
                                    {
                                        conditionType = "eq",
                                        field = "attribute_set_id",
                                        value = attributeSet?.attributeSetId.ToString()
                                    }
                                }
                            }
                        }
                    };


                    var groupResponse = ProductAttributeGroupClient.catalogProductAttributeGroupRepositoryV1GetList(new CatalogProductAttributeGroupRepositoryV1GetListRequest { searchCriteria = searchCriteria });
                    // Every uploaded attribute goes into a group named "Attributes" in that set,
                    // which is created when absent; its attributeGroupId is later parsed with
                    // int.Parse, so it must be numeric.
                    var attributesGroup = groupResponse.result.items.FirstOrDefault(i => i.attributeGroupName.Equals("Attributes"));
                    if (attributesGroup == null)
                    {
                        var attributeGroup = new EavDataAttributeGroupInterface
                        {
                            attributeSetId = attributeSet.attributeSetId,
                            attributeSetIdSpecified = true,
                            attributeGroupName = "Attributes"

                        };
                        var createGroupRequest = new CatalogProductAttributeGroupRepositoryV1SaveRequest
                        {
                            group = attributeGroup
                        };
                        attributesGroup = ProductAttributeGroupClient.catalogProductAttributeGroupRepositoryV1Save(createGroupRequest).result;
                    }


                    foreach (XmlNode node in nodes)
                    {
                        // The first child of each row node holds the attribute XML as text.
                        var xmlDocumentRow = XmlDocumentCreator.Create(node.FirstChild.InnerText);
                        // The guid identifies the local record for the task entry; it is removed
                        // so that the remaining document deserializes as the shop attribute type.
                        var guid = GetGuidAndRemoveNode(xmlDocumentRow);
                        var attribute = XmlHelper.Deserialize<CatalogDataProductAttributeInterface>(xmlDocumentRow);
                        // Every attribute is saved with global scope, whatever the exported row
                        // says.
                        attribute.scope = "global";
                        CatalogProductAttributeRepositoryV1SaveResponse response;

                        try
                        {
                            response = Client.catalogProductAttributeRepositoryV1Save(new CatalogProductAttributeRepositoryV1SaveRequest
                            {
                                attribute = attribute
                            });
                        }
                        catch (Exception e)
                        {

                            // Only an "already exists" error is tolerated; any other error
                            // rethrows and aborts the whole pass. For an existing attribute, the
                            // code is read back from the shop and wrapped in a minimal response,
                            // so the attribute is still assigned and its task still cleared.
                            if (!e.Message.Contains("already exists"))
                            {
                                throw;
                            }

                            response = new CatalogProductAttributeRepositoryV1SaveResponse
                            {
                                result = new CatalogDataProductAttributeInterface
                                {
                                    attributeCode = Client.catalogProductAttributeRepositoryV1Get(new CatalogProductAttributeRepositoryV1GetRequest { attributeCode = attribute.attributeCode }).result.attributeCode
                                }
                            };

                        }

                        // A save that returns no result is neither assigned nor recorded, so its
                        // task stays pending for the next run.
                        if (response.result != null)
                        {
                            if (attributeSet != null)
                            {
                                // Places the attribute in the chosen set and "Attributes" group;
                                // this also runs for attributes that already existed.
                                ProductAttributeManagementClient.catalogProductAttributeManagementV1Assign(
                                new CatalogProductAttributeManagementV1AssignRequest
                                {
                                    attributeCode = response.result.attributeCode,
                                    attributeSetId = attributeSet.attributeSetId,
                                    attributeGroupId = int.Parse(attributesGroup.attributeGroupId)
                                });
                            }

                            // Identifies the task to clear: Zapis is the local guid taken from the
                            // row and ZapisZewn the shop's attribute code.
                            tasks.Add(new ZadanieSynchronizacji
                            {
                                Akcja = "Add",
                                SystemZewn = _magentoSystemZewn.System.Symbol,
                                Tabela = "FeatureDefs",
                                Zapis = guid,
                                ZapisZewn = response.result.attributeCode
                            });
                        }
                    }
                    // The system record is re-read through the indexer of mySession so that task
                    // removal happens inside this transaction.
                    var systemZewn = (SystemZewnESklep)mySession[_magentoSystemZewn.System];
                    TaskActions.DeleteSynchronizationTasks(systemZewn, tasks);
                    tr.Commit();
                }
                mySession.Save();
            }
        }

        /// <summary>
        /// Returns the text of the guid element under the root, or null when there is none, and
        /// detaches that element from the document in place.
        /// </summary>
        private static string GetGuidAndRemoveNode(XmlDocument xmlDocumentRow)
        {
            var guidNode = xmlDocumentRow.SelectSingleNode("CatalogDataProductAttributeInterface/guid");
            var guid = guidNode?.InnerText;
            guidNode?.ParentNode?.RemoveChild(guidNode);
            return guid;
        }

        /// <summary>
        /// Deletes attributes named in pending "Delete" tasks for FeatureDefs and clears the tasks
        /// only where the shop reports success or no longer has the attribute.
        /// </summary>
        private void DeleteAttributes()
        {
            using (var mySession = _session.Login.CreateSession())
            {
                using (var tr = mySession.Logout(true))
                {
                    // The condition selects this system's "Delete" tasks for FeatureDefs; the
                    // system symbol is concatenated into a quoted string literal inside the
                    // condition.
                    var getParams = new GetParams
                    {
                        TableName = "ZadaniaZewnSynch",
                        SchemaName = "Magento_AttributeDefs_Delete",
                        ExternalSystem = _magentoSystemZewn.System.Symbol,
                        ActionName = "Delete",
                        Search = IntegratorSearch.Condition,
                        Condition = "Akcja == \"Delete\" && SystemZewn.Symbol == \"" + _magentoSystemZewn.System.Symbol + "\" && ZapisTabela == \"FeatureDefs\""

                    };
                    var result = Integrator.Get(mySession, getParams);
                    var doc = XmlDocumentCreator.Create(result);

                    XmlHelper.CheckForErrors(doc, IntegratorAction.Get);

                    var nodes = doc.SelectNodes("GetResult/Rows/Row/Xml");
                    var tasks = new List<ZadanieSynchronizacji>();
                    foreach (XmlNode node in nodes)
                    {
                        // Rows with no text are skipped before the inner document is parsed.
                        if (string.IsNullOrWhiteSpace(node.InnerText)) continue;
                        var xmlDocumentRow = XmlDocumentCreator.Create(node.FirstChild.InnerText);
                        // The row deserializes directly into the delete request, so it must carry
                        // the attributeCode to delete.
                        var attribute = XmlHelper.Deserialize<CatalogProductAttributeRepositoryV1DeleteByIdRequest>(xmlDocumentRow);
                        bool deleted;
                        try
                        {
                            var response = Client.catalogProductAttributeRepositoryV1DeleteById(attribute);
                            // When the shop answers false, the task is not added below and stays
                            // pending.
                            deleted = response.result;
                        }
                        catch (Exception e)
                        {

                            // An attribute that no longer exists in the shop is already deleted,
                            // so its task is cleared too.
                            if (!e.Message.Contains("exist"))
                            {
                                throw;
                            }
                            deleted = true;
                        }
                        if (deleted)
                            tasks.Add(new ZadanieSynchronizacji
                            {
                                Akcja = "Delete",
                                SystemZewn = _magentoSystemZewn.System.Symbol,
                                Tabela = "FeatureDefs",
                                Zapis = "",
                                ZapisZewn = attribute.attributeCode
                            });
                    }
                    var systemZewn = (SystemZewnESklep)mySession[_magentoSystemZewn.System];
                    TaskActions.DeleteSynchronizationTasks(systemZewn, tasks);
                    tr.Commit();

                }
                mySession.Save();
            }
        }

        /// <summary>
        /// Lists every shop attribute with empty criteria and deletes each user-defined one;
        /// attributes not marked user-defined are left alone, and no session or task is touched.
        /// </summary>
        internal void Delete()
        {
            var res = Client.catalogProductAttributeRepositoryV1GetList(new CatalogProductAttributeRepositoryV1GetListRequest { searchCriteria = new FrameworkSearchCriteriaInterface() });
            foreach (var attribute in res.result.items)
                if (attribute.isUserDefined)
                    Delete(attribute.attributeCode);
        }

        /// <summary>
        /// Deletes a single attribute by code; any service error propagates to the caller.
        /// </summary>
        private void Delete(string attrCode)
        {
            Client.catalogProductAttributeRepositoryV1DeleteById(new CatalogProductAttributeRepositoryV1DeleteByIdRequest { attributeCode = attrCode });
        }

        /// <summary>
        /// The ?? assignment creates the client on first access and returns the same instance
        /// afterwards; the other client properties below follow the same pattern.
        /// </summary>
        private catalogProductAttributeRepositoryV1PortTypeClient Client => _client ?? (_client = ClientFactory<catalogProductAttributeRepositoryV1PortTypeClient, catalogProductAttributeRepositoryV1PortType>.Create(
            _magentoSystemZewn.Credentials,
            _defaultView,
            coreModule.Config.SklepyInternetoweSettings.ZapisujLogi,
            coreModule.Config.SklepyInternetoweSettings.ŚcieżkaDoPlikuZLogami,
            true));

        private catalogAttributeSetRepositoryV1PortTypeClient AttributeSetClient => _attributeSetClient ?? (_attributeSetClient = ClientFactory<catalogAttributeSetRepositoryV1PortTypeClient, catalogAttributeSetRepositoryV1PortType>.Create(
            _magentoSystemZewn.Credentials,
            _defaultView,
            coreModule.Config.SklepyInternetoweSettings.ZapisujLogi,
            coreModule.Config.SklepyInternetoweSettings.ŚcieżkaDoPlikuZLogami,
            true));

        private catalogAttributeSetManagementV1PortTypeClient AttributeSetManagementClient => _attributeSetManagementClient ?? (_attributeSetManagementClient = ClientFactory<catalogAttributeSetManagementV1PortTypeClient, catalogAttributeSetManagementV1PortType>.Create(
            _magentoSystemZewn.Credentials,
            _defaultView,
            coreModule.Config.SklepyInternetoweSettings.ZapisujLogi,
            coreModule.Config.SklepyInternetoweSettings.ŚcieżkaDoPlikuZLogami,
            true));

        private catalogProductAttributeManagementV1PortTypeClient ProductAttributeManagementClient => _productAttributeManagementClient ?? (_productAttributeManagementClient = ClientFactory<catalogProductAttributeManagementV1PortTypeClient, catalogProductAttributeManagementV1PortType>.Create(
            _magentoSystemZewn.Credentials,
            _defaultView,
            coreModule.Config.SklepyInternetoweSettings.ZapisujLogi,
            coreModule.Config.SklepyInternetoweSettings.ŚcieżkaDoPlikuZLogami,
            true));

        private catalogProductAttributeGroupRepositoryV1PortTypeClient ProductAttributeGroupClient => _productAttributeGroupClient ?? (_productAttributeGroupClient = ClientFactory<catalogProductAttributeGroupRepositoryV1PortTypeClient, catalogProductAttributeGroupRepositoryV1PortType>.Create(
            _magentoSystemZewn.Credentials,
            _defaultView,
            coreModule.Config.SklepyInternetoweSettings.ZapisujLogi,
            coreModule.Config.SklepyInternetoweSettings.ŚcieżkaDoPlikuZLogami,
            true));
    }
}
