/*
 * Mirrors the local product category tree into a Magento shop and links each local category
 * element to its shop category id. UpdateCategories fetches one export row per call with
 * Integrator.Get, paging by LastId, until a call returns no rows or returns the same result as
 * before. Each row holds a flat category list. The shop tree is loaded into CategoryProxy objects,
 * and each category is either kept by id, matched by path, or created under its parent. The local
 * element then gets the shop id, and shop categories left unlinked are deleted. CategoryProxy.Root
 * is static, so it is shared by all callers and replaced on every Create.
 */
using RestSharp;
using RestSharp.Deserializers;
using tellatro.Integrator;
using Soneta.Core;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml;

namespace tellatro.e_Sklepy.Magento
{
    /// <summary>
    /// Deserialized from an export row: Id holds the shop id when the category is already linked,
    /// Internal carries the local id, parent id and path, and Level and Children are filled in by
    /// FillRecursive.
    /// </summary>
    public class CategoryForCreationDto
    {
        public string Id { get; set; }
        public PrestaShop.Model.Internal Internal { get; set; }
        public bool IncludeInMenu { get; set; }
        public bool IncludeInMenuSpecified { get; set; }
        public bool IsActive { get; set; }
        public bool IsActiveSpecified { get; set; }
        public string Name { get; set; }
        public string ParentId { get; set; }
        public bool ParentIdSpecified { get; set; }
        public int Level { get; set; }
        public List<CategoryForCreationDto> Children { get; set; }

    }
    class CategoryRequest
    {
        private readonly Soneta.Business.Session _session;
        private readonly MagentoSystemZewn _magentoSystemZewn;
        private readonly CoreModule coreModule;
        private catalogCategoryRepositoryV1PortTypeClient _client;

        internal CategoryRequest(MagentoSystemZewn magentoSystemZewn)
        {
            _magentoSystemZewn = magentoSystemZewn;
            _session = magentoSystemZewn.System.Session;
            coreModule = CoreModule.GetInstance(_session);
        }

        /// <summary>
        /// RowCount 1 with LastId makes each call return the next single row after lastId, so each
        /// loop iteration processes one row.
        /// </summary>
        private static GetParams GetIntegratorParams(MagentoSystemZewn magentoSystemZewn, int lastId)
        {
            return new GetParams
            {
                TableName = "SystemyZewn",
                SchemaName = "Magento_Categories_Upload",
                Search = IntegratorSearch.Options,
                ExternalSystem = magentoSystemZewn.System.Symbol,
                ActionName = "UpdateProductGroups",
                SchemaParam = magentoSystemZewn.System.Symbol,
                RowCount = 1,
                LastId = lastId
            };
        }

        /// <summary>
        /// Per-row errors are caught, counted in Interrupted and their messages stored in Logs, so
        /// processing continues with the next row or page.
        /// </summary>
        internal ResultCounter UpdateCategories()
        {
            bool process = true;
            var counter = new ResultCounter();
            int index = 0;
            int lastId = 0;
            int i;
            var comparer = new ResultComparer();
            while (process)
            {
                i = 0;
                index++;
                using (var mySession = _magentoSystemZewn.System.Session.Login.CreateSession())
                {
                    using (var tr = mySession.Logout(true))
                    {
                        var getParams = GetIntegratorParams(_magentoSystemZewn, lastId);
                        var result = Integrator.Get(mySession, getParams);
                        // Stops when the integrator repeats its previous result; returning inside
                        // the using block leaves this iteration's transaction uncommitted.
                        if (comparer.IsTheSame(result)) { return counter; }
                        var doc = XmlDocumentCreator.Create(result);

                        XmlHelper.CheckForErrors(doc, IntegratorAction.Get);

                        var nodes = doc.SelectNodes("GetResult/Rows/Row/Xml")?.Cast<XmlNode>().ToList();
                        // With no rows, this iteration still clears the task and commits, and the
                        // loop then ends.
                        if (nodes == null || nodes.Count == 0) process = false;
                        if (nodes != null)
                        {
                            // The last row's Id becomes the paging key for the next call.
                            lastId = Convert.ToInt32(doc.SelectSingleNode("GetResult/LastRow/Id").InnerText);
                            foreach (var node in nodes)
                            {
                                try
                                {
                                    Trace.Write($"Przetwarzanie kategorii {++i} z {nodes.Count}.", "Progress");
                                    Thread.Sleep(20);
                                    RestResponse response;
                                    // The inner XML is written back out to a string and wrapped in
                                    // a RestResponse, because the RestSharp XmlDeserializer reads
                                    // its input from a response.
                                    using (var writer = new StringWriter())
                                    {
                                        using (var xmlWriter = XmlWriter.Create(writer))
                                        {
                                            var tempDoc = XmlDocumentCreator.Create(node.FirstChild.InnerText);
                                            tempDoc.WriteTo(xmlWriter);
                                            xmlWriter.Flush();
                                            response = new RestResponse { Content = writer.GetStringBuilder().ToString() };
                                        }
                                    }
                                    var xmlDeserializer = new XmlDeserializer();
                                    var flatObjects = xmlDeserializer.Deserialize<List<CategoryForCreationDto>>(response);
                                    // The shop tree is fetched fresh for each row, so categories
                                    // created for earlier rows are found by path.
                                    var treeFromServer = GetCategoryTree();
                                    var category = CategoryProxy.Create(treeFromServer);
                                    // Collects the shop ids to keep; anything missing from it at
                                    // the end is deleted. The list starts with the root id.
                                    var elemIdent = new List<int> { treeFromServer.id };
                                    // FillRecursive assigns Level on the same DTO objects, and the
                                    // ordering below depends on it.
                                    var treeFromClient = FillRecursive(flatObjects);
                                    // Lower levels come first so that parents exist before their
                                    // children. For example, with "A" at level 0 and "A\B" at
                                    // level 1, A is created under Root and added to the proxy
                                    // tree, and then SearchParent("A\B") finds it.
                                    foreach (var proxy in flatObjects.OrderBy(c => c.Level))
                                    {
                                        // A category with a numeric shop Id is already linked and
                                        // is only kept, without any path lookup.
                                        if (!string.IsNullOrEmpty(proxy.Id) && int.TryParse(proxy.Id, out int linkedId))
                                        {
                                            elemIdent.Add(linkedId);
                                            continue;
                                        }
                                        var found = category.Search(proxy.Internal.Path);
                                        // A category found by path is not created again: it is
                                        // kept and linked to the local element below.
                                        if (found == null)
                                        {
                                            // If no parent is found by path, the category is
                                            // neither created nor kept.
                                            var parent = category.SearchParent(proxy.Internal.Path);
                                            if (parent != null)
                                            {
                                                var saveResponse = CreateCategoryRequest(proxy, parent.Id);
                                                parent.AddChild(saveResponse.result.id, saveResponse.result.name);
                                                // Finds the local element of kind KategoriaArtykułów
                                                // whose ID equals Internal.Id; First throws when
                                                // none exists, and the row counts as interrupted.
                                                var actual = _magentoSystemZewn.System.ElementySysZewn.Where(e => e.Element is Soneta.Business.Db.DictionaryItem && e.Rodzaj == RodzajElementuESklepu.KategoriaArtykułów && e.ID == int.Parse(proxy.Internal.Id)).First();
                                                var element = (ElemSysZewn)mySession[actual];
                                                // The shop id is written through the copy of the
                                                // element in mySession, so it is saved together with
                                                // this transaction.
                                                element.ElementZewn = saveResponse.result.id.ToString();
                                                elemIdent.Add(saveResponse.result.id);
                                            }
                                        }
                                        else
                                        {
                                            var actual = _magentoSystemZewn.System.ElementySysZewn.Where(e => e.Element is Soneta.Business.Db.DictionaryItem && e.Rodzaj == RodzajElementuESklepu.KategoriaArtykułów && e.ID == int.Parse(proxy.Internal.Id)).First();
                                            ((ElemSysZewn)mySession[actual]).ElementZewn = found.Id.ToString();
                                            elemIdent.Add(found.Id);
                                        }
                                    }
                                    // Removes every shop category not listed in elemIdent.
                                    Delete(category, elemIdent);
                                }
                                catch (Exception ex)
                                {
                                    counter.Interrupted++;
                                    counter.Logs.Add(ex.Message);
                                }
                            }
                        }
                        var systemZewn = (SystemZewnESklep)mySession[_magentoSystemZewn.System];
                        // The UpdateProductGroups task for this system, keyed by its guid, is
                        // cleared after every page, even when rows on it failed.
                        TaskActions.DeleteSynchronizationTasks(systemZewn, new List<ZadanieSynchronizacji>
                        {
                            new ZadanieSynchronizacji
                            {
                                Akcja = "UpdateProductGroups",
                                SystemZewn = _magentoSystemZewn.System.Symbol,
                                Tabela = "SystemyZewn",
                                Zapis = _magentoSystemZewn.System.Guid.ToString()
                            }
                        });
                        tr.Commit();
                    }
                    mySession.Save();
                }
            }
            return counter;
        }


        /// <summary>
        /// Builds the tree by matching Internal.ParentId strings: items whose parent is "0" become
        /// roots at level 0, their children get level 1, and so on. Items whose parent chain never
        /// reaches "0" get no Level assigned.
        /// </summary>
        private static List<CategoryForCreationDto> FillRecursive(
            List<CategoryForCreationDto> flatObjects, string parentId = "0", int level = 0)
        {
            return flatObjects.Where(x => x.Internal.ParentId.Equals(parentId))
                        .Select(item =>
                        {
                            item.Level = level;
                            item.Children = FillRecursive(flatObjects, item.Internal.Id, level + 1);
                            return item;
                        }).ToList();
        }


        /// <summary>
        /// Deletes each top-level category under the shop root and clears ElementZewn on every
        /// dictionary-item element, changing the elements directly rather than in a new session.
        /// </summary>
        internal void DeleteAll()
        {
            var tree = GetCategoryTree();
            foreach (var element in tree.childrenData)
            {
                Delete(element.id);
            }
            foreach (var item in _magentoSystemZewn.System.ElementySysZewn.Where(e => e.Element is Soneta.Business.Db.DictionaryItem))
            {
                item.ElementZewn = "";
            }
        }

        /// <summary>
        /// Rekurencyjnie usuwa ze sklepu kategorie, których ID nie ma na liście elemIdent.
        /// </summary>
        /// <param name="category">Wszystkie kategorie ze sklepu</param>
        /// <param name="elemIdent">W tym miejscu wszystkie ID kategorii powinny się znaleźć, w celu pozostawienia istniejących i powiązanie ich z localem</param>
        private void Delete(CategoryProxy category, List<int> elemIdent)
        {
            // Depth-first: the descendants of a child are handled before the child itself. For a
            // shop tree A→B where only A's id is kept, B is deleted and A stays.
            category.Children.ForEach(c =>
            {
                Delete(c, elemIdent);
                if (!elemIdent.Contains(c.Id))
                {
                    Delete(c.Id);
                }
            });
        }

        private void Delete(int id)
        {
            Client.catalogCategoryRepositoryV1DeleteByIdentifier(new CatalogCategoryRepositoryV1DeleteByIdentifierRequest
            {
                categoryId = id
            });
        }

        /// <summary>
        /// Created on first use with the configured store view, or with "default" when none is set.
        /// </summary>
        private catalogCategoryRepositoryV1PortTypeClient Client => _client ?? (_client = ClientFactory<catalogCategoryRepositoryV1PortTypeClient, catalogCategoryRepositoryV1PortType>.Create(
            _magentoSystemZewn.Credentials,
            string.IsNullOrWhiteSpace(_magentoSystemZewn.System.Config.NazwaWidokuSklepu) ? "default" : _magentoSystemZewn.System.Config.NazwaWidokuSklepu,
            coreModule.Config.SklepyInternetoweSettings.ZapisujLogi,
            coreModule.Config.SklepyInternetoweSettings.ŚcieżkaDoPlikuZLogami,
            true));

        /// <summary>
        /// A new management client is created on each call; the request carries no parameters and
        /// returns the whole tree.
        /// </summary>
        private CatalogDataCategoryTreeInterface GetCategoryTree()
        {
            var client = ClientFactory<catalogCategoryManagementV1PortTypeClient, catalogCategoryManagementV1PortType>.Create(
            _magentoSystemZewn.Credentials,
             string.IsNullOrWhiteSpace(_magentoSystemZewn.System.Config.NazwaWidokuSklepu) ? "default" : _magentoSystemZewn.System.Config.NazwaWidokuSklepu,
            coreModule.Config.SklepyInternetoweSettings.ZapisujLogi,
            coreModule.Config.SklepyInternetoweSettings.ŚcieżkaDoPlikuZLogami,
             true);
            var tree = client.catalogCategoryManagementV1GetTree(new CatalogCategoryManagementV1GetTreeRequest());
            return tree.result;
        }

        /// <summary>
        /// The parent id comes from the proxy found in the shop tree, not from the DTO's own
        /// ParentId.
        /// </summary>
        private CatalogCategoryRepositoryV1SaveResponse CreateCategoryRequest(CategoryForCreationDto dto, int parentId)
        {
            var request = new CatalogCategoryRepositoryV1SaveRequest
            {
                category = new CatalogDataCategoryInterface
                {
                    includeInMenu = dto.IncludeInMenu,
                    includeInMenuSpecified = dto.IncludeInMenuSpecified,
                    isActive = dto.IsActive,
                    isActiveSpecified = dto.IsActiveSpecified,
                    name = dto.Name,
                    parentId = parentId,
                    parentIdSpecified = dto.ParentIdSpecified
                }
            };
            return Client.catalogCategoryRepositoryV1Save(request);
        }

        /// <summary>
        /// An in-memory copy of the shop tree in which each node's Path joins the names from the
        /// top level down with backslashes.
        /// </summary>
        private class CategoryProxy
        {
            /// <summary>
            /// Set by Create and returned by SearchParent for top-level paths.
            /// </summary>
            public static CategoryProxy Root;

            public CategoryProxy(CategoryProxy parent = null)
            {
                Parent = parent;
            }

            public List<CategoryProxy> Children = new List<CategoryProxy>();

            public CategoryProxy Parent { get; }

            public int Id { get; set; }

            public string Name { get; set; }

            public string Path { get; set; }

            internal CategoryProxy AddChild(int id, string name)
            {
                var child = new CategoryProxy(this)
                {
                    Id = id,
                    Name = name
                };
                child.Path = ChildPath(name);
                Children.Add(child);
                return child;
            }

            internal void AddChildren(CatalogDataCategoryTreeInterface[] tree)
            {
                foreach (var child in tree)
                {
                    var addedChild = AddChild(child.id, child.name);
                    addedChild.AddChildren(child.childrenData);
                }
            }

            /// <summary>
            /// Depth-first search of the descendants only, returning the first whose Path matches
            /// exactly; the node itself is never compared.
            /// </summary>
            internal CategoryProxy Search(string path)
            {
                CategoryProxy category = null;
                if (category == null)
                {
                    foreach (CategoryProxy item in Children)
                    {
                        if (category != null)
                        {
                            break;
                        }
                        if (item.Path == path)
                        {
                            category = item;
                            break;
                        }
                        else
                        {
                            category = item.Search(path);
                        }
                    }
                }
                return category;
            }

            /// <summary>
            /// A path without a backslash belongs directly under Root; otherwise the last segment
            /// is dropped and searched, for example "A\B\C" looks up "A\B".
            /// </summary>
            internal CategoryProxy SearchParent(string path)
            {
                if (path == "" || !path.Contains("\\"))
                {
                    return Root;
                }
                else
                {
                    var lastIndex = path.LastIndexOf('\\');
                    var newPath = path.Substring(0, lastIndex);
                    return Search(newPath);
                }
            }

            /// <summary>
            /// Replaces the shared Root with a new tree built from the shop's top-level children.
            /// </summary>
            internal static CategoryProxy Create(CatalogDataCategoryTreeInterface tree)
            {

                Root = new CategoryProxy();
                Root.Id = tree.id;
                Root.AddChildren(tree.childrenData);
                return Root;
            }

            public override string ToString()
            {
                return Path;
            }

            /// <summary>
            /// Trim removes the leading backslash for top-level children, whose parent Path is
            /// null: null + "\" + "A" gives "\A", which becomes "A".
            /// </summary>
            private string ChildPath(string name)
            {
                return (this.Path + "\\" + name).Trim('\\');
            }
        }
    }
}
