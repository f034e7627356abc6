/*
 * Mirrors a category list delivered by the Integrator into a Shoper store through the category
 * REST factory. UpdateCategories loads the store's flat category list and tree, attaches the flat
 * records to the tree nodes, then pages through Integrator rows, each carrying a serialized
 * categories list. Categories with a numeric Id are kept; others with no tree node on the same
 * path are created under the node matching their parent path, or at top level, and the new id is
 * written back to the matching ElemSysZewn. After each row, tree categories whose id was not kept
 * are deleted.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using Soneta.Business;
using Soneta.Core;
using tellatro.e_Sklepy;
using tellatro.e_Sklepy.Shoper.Factories;
using tellatro.Integrator;
using tellatro.e_Sklepy.Shoper.Model.Categories;

namespace tellatro.e_Sklepy.Shoper.Facades
{
    public class CategoryFacade : FacadeBase
    {
        private readonly CategoryFactory _categoryFactory;
        private readonly AuthFactory _authFactory;

        public CategoryFacade(ICredentials credentials, SystemZewnESklep system) : base(credentials, system)
        {
            _categoryFactory = new CategoryFactory(credentials.Server, LogPath);
            _authFactory = new AuthFactory(credentials.Server, credentials.User, credentials.Password, string.Empty);
        }
        
        /// <summary>
        /// The XmlRoot lets XmlSerializer read a &lt;categories&gt; root element with no namespace
        /// straight into this list of proxies.
        /// </summary>
        [XmlRoot("categories", Namespace = "")]
        public class CategoryContainer : List<CategoryProxy>
        {
        }

        /// <summary>
        /// Builds a tree in place from a flat list by taking items whose Internal.ParentId equals
        /// parentId, stamping them with level and recursing with each item's Internal.Id. Example:
        /// A(Id 1, parent 0) and B(Id 2, parent 1) give A.Level 0 with Children [B] and B.Level 1.
        /// Items not reachable from "0" are never visited.
        /// </summary>
        private static List<CategoryProxy> FillRecursive(List<CategoryProxy> flatObjects,
            string parentId = "0",
            int level = 0) =>
            flatObjects.Where(x => x.Internal.ParentId.Equals(parentId)).Select(item =>
            {
                item.Level = level;
                item.Children = FillRecursive(flatObjects, item.Internal.Id, level + 1);

                return item;
            }).ToList();

        /// <summary>
        /// Returns counts and messages gathered over all pages; a failure inside one row is counted
        /// as Interrupted and does not stop later rows.
        /// </summary>
        public ResultCounter UpdateCategories()
        {
            var accessToken = _authFactory.GetAccessToken();
            bool getResults = true;
            ResultCounter resultCounter = new ResultCounter();
            ResultComparer resultComparer = new ResultComparer();
            int lastId = 0;

            List<Model.Categories.Category> shoperCategories = _categoryFactory.GetAllCategories(accessToken.AccessToken).ToList();

            CategoryComposities categoryHierarchyHead = _categoryFactory.GetCategoryTree(accessToken.AccessToken);
            categoryHierarchyHead.ForEach(c =>
            {
                foreach (var categoryComposite in TraverseCategories(c))
                {
                    // Each node gets its flat record by matching its Id as text, and First throws
                    // if the tree holds an id missing from the flat list. The parent lookup uses
                    // ParentId, which TraverseCategories set while yielding this node, and gives
                    // null when no record matches.
                    categoryComposite.Category = shoperCategories
                        .First(category => category.CategoryId.Equals(categoryComposite.Id.ToString()));

                    categoryComposite.ParentCategory = shoperCategories
                        .FirstOrDefault(category => category.CategoryId.Equals(categoryComposite.ParentId.ToString()));
                }
            });
            
            // Remote ids to keep, gathered across every row and page; the deletion pass after each
            // row removes any tree category whose id is not here.
            List<int> allRemotedSyncElementIdList = new List<int>();
            // Each pass reads the next page after lastId in its own session and transaction, until
            // a page returns no Row/Xml nodes.
            while (getResults)
            {
                using (Session session = System.Session.Login.CreateSession())
                {
                    using (ITransaction transaction = session.Logout(true))
                    {
                        int count = 0;
                        // Asks for a single row after lastId; lastId is advanced from LastRow/Id
                        // below.
                        GetParams getParams = new GetParams()
                        {
                            ActionName = "UpdateProductGroups",
                            TableName = "SystemyZewn",
                            SchemaName = "Shoper_Categories_Upload",
                            Search = IntegratorSearch.Options,
                            ExternalSystem = System.Symbol,
                            SchemaParam = System.Symbol,
                            RowCount = 1,
                            LastId = lastId
                        };

                        string response = Integrator.Get(session, getParams);

                        // When the comparer reports true the method returns at once, before this
                        // pass's Commit and Save.
                        if (resultComparer.IsTheSame(response))
                        {
                            return resultCounter;
                        }

                        XmlDocument xmlDocument = XmlDocumentCreator.Create(response);

                        XmlHelper.CheckForErrors(xmlDocument, IntegratorAction.Get);

                        List<XmlNode> categoryNodes = xmlDocument.SelectNodes("GetResult/Rows/Row/Xml")?.Cast<XmlNode>()
                            .ToList();

                        // An empty page ends the loop, but the current pass still removes the
                        // synchronization task and commits.
                        if (categoryNodes == null || categoryNodes.Count == 0) getResults = false;

                        if (categoryNodes != null)
                        {
                            lastId = Convert.ToInt32(xmlDocument.SelectSingleNode("GetResult/LastRow/Id").InnerText);
                            foreach (var categoryNode in categoryNodes)
                            {
                                try
                                {
                                    Trace.Write($"Przetwarzanie kategorii {++count} z {categoryNodes.Count}.", "Progress");
                                    Thread.Sleep(20);

                                    // The Xml node's first child holds the category list as text,
                                    // which is parsed as a second XML document.
                                    XmlDocument xmlCategories = XmlDocumentCreator.Create(categoryNode.FirstChild.InnerText);
                                    var categories = XmlHelper.Deserialize<CategoryContainer>(xmlCategories);

                                    // The returned list is discarded; the call is made for its
                                    // side effect of setting Level and Children on the proxies, so
                                    // the loop below handles parents before children.
                                    FillRecursive(categories);

                                    foreach (CategoryProxy categoryProxy in categories.OrderBy(c => c.Level))
                                    {
                                        // A proxy whose Id parses as an integer already has a
                                        // remote counterpart, so that id is kept and nothing is
                                        // created.
                                        if (!string.IsNullOrEmpty(categoryProxy.Id) && int.TryParse(categoryProxy.Id, out int shoperId))
                                        {
                                            allRemotedSyncElementIdList.Add(shoperId);
                                            continue;
                                        }

                                        CategoryComposite newCategory = null;

                                        // Searches every top-level subtree for a node whose Path
                                        // values include the proxy's path; when several match, the
                                        // last one found wins.
                                        foreach (var compos in categoryHierarchyHead)
                                        {
                                            var found = TraverseCategories(compos)
                                                .FirstOrDefault(i => i.Path.Values.Any(x => x == categoryProxy.Internal.Path));
                                            
                                            if (found != null)
                                            {
                                                newCategory = found;
                                            }
                                        }
                                        // With no match, the parent is looked up by the proxy's
                                        // path without its last backslash segment, e.g. "A\B\C"
                                        // gives "A\B"; a path without a backslash gives an empty
                                        // string.
                                        if (newCategory == null)
                                        {
                                            string rootPath = categoryProxy.Internal.Path.Contains("\\")
                                                ? categoryProxy.Internal.Path.Substring(
                                                    0, categoryProxy.Internal.Path.LastIndexOf('\\')) : "";

                                            CategoryComposite rootCategory = null;
                                            foreach (var compos in categoryHierarchyHead)
                                            {
                                                var found = TraverseCategories(compos)
                                                    .FirstOrDefault(i => i.Path.Values.Any(x => x == rootPath));
                                                
                                                if (found != null)
                                                {
                                                    rootCategory = found;
                                                }
                                            }

                                            if (rootCategory != null)
                                            {
                                                // Creates the category remotely with the matched
                                                // node's id as parent_id, then records it as a child
                                                // of that node in the local tree.
                                                int newShoperId = CreateCategory(categoryProxy, rootCategory.Id.ToString(), accessToken.AccessToken);
                                            
                                                if (rootCategory.Children == null)
                                                {
                                                    rootCategory.Children = new CategoryComposities();
                                                }
                                                rootCategory.Children.Add(new CategoryComposite()
                                                {
                                                    ParentComposite = rootCategory,
                                                    Id = newShoperId,
                                                    ParentCategory = rootCategory.Category,
                                                    Category = _categoryFactory.GetById(newShoperId,accessToken.AccessToken)
                                                });
                            
                                                // Finds this system's group element whose ID equals
                                                // the proxy's Internal.Id; First throws when none
                                                // exists, and the catch below counts that row as
                                                // Interrupted.
                                                Soneta.Core.ElemSysZewn element = this.System
                                                    .ElementySysZewn.Where(e =>
                                                        e.Element is Soneta.Business.Db.DictionaryItem &&
                                                        e.Rodzaj == RodzajElementuESklepu.Grupa &&
                                                        e.ID == int.Parse(categoryProxy.Internal.Id))
                                                    .First();
                                                // The element is taken from the current session so
                                                // the new remote id is written within this
                                                // transaction.
                                                Soneta.Core.ElemSysZewn sessionElement = (Soneta.Core.ElemSysZewn) session[element];
                                                sessionElement.ElementZewn = newShoperId.ToString();
                                                allRemotedSyncElementIdList.Add(newShoperId);
                                            }
                                            else
                                            {
                                                // No parent node matched, so the category is created
                                                // at top level with parent "0", the same root value
                                                // FillRecursive starts from, and added as a new
                                                // top-level tree node.
                                                int newShoperId = CreateCategory(categoryProxy, 0.ToString(),
                                                    accessToken.AccessToken);
                                            
                                                categoryHierarchyHead.Add(new CategoryComposite()
                                                {
                                                    Id = newShoperId,
                                                    Category = _categoryFactory.GetById(newShoperId, accessToken.AccessToken)
                                                });
                            
                                                Soneta.Core.ElemSysZewn element = this.System
                                                    .ElementySysZewn.Where(e =>
                                                        e.Element is Soneta.Business.Db.DictionaryItem &&
                                                        e.Rodzaj == RodzajElementuESklepu.Grupa &&
                                                        e.ID == int.Parse(categoryProxy.Internal.Id))
                                                    .First();
                                            
                                                Soneta.Core.ElemSysZewn sessionElement = (Soneta.Core.ElemSysZewn) session[element];
                                                sessionElement.ElementZewn = newShoperId.ToString();
                                                allRemotedSyncElementIdList.Add(newShoperId);
                                            }
                                        }
                                    }
                                    
                                    // Runs after every row, not once per run, deleting from the
                                    // store each tree category whose id is not yet in the kept
                                    // list.
                                    foreach (CategoryComposite rootCategory in categoryHierarchyHead)
                                        Delete(rootCategory, allRemotedSyncElementIdList, accessToken.AccessToken);
                                }
                                catch (Exception ex)
                                {
                                    // Any exception in the row, including ones Delete rethrows, is
                                    // recorded and processing moves to the next row.
                                    resultCounter.Interrupted++;
                                    resultCounter.Logs.Add(ex.Message);
                                }
                            }
                        }

                        SystemZewnESklep systemZewnESklep = (SystemZewnESklep) session[System];
                        // Before commit, the UpdateProductGroups synchronization task for this
                        // system and its Guid is removed, using the system row from this session.
                        TaskActions.DeleteSynchronizationTasks(systemZewnESklep, new List<ZadanieSynchronizacji>()
                        {
                            new ZadanieSynchronizacji()
                            {
                                Akcja = "UpdateProductGroups",
                                SystemZewn = System.Symbol,
                                Tabela = "SystemyZewn",
                                Zapis = System.Guid.ToString()
                            }
                        });

                        transaction.Commit();
                    }

                    session.Save();
                }
            }

            return resultCounter;
        }

        /// <summary>
        /// Walks the subtree under root, root included, and deletes every id not in elemIdent. A
        /// failure whose message equals "Resource not found" is ignored so the walk goes on; any
        /// other error propagates.
        /// </summary>
        private void Delete(CategoryComposite root, List<int> elemIdent, string accessToken)
        {
            var list = TraverseCategories(root).ToList();
            var idCategoryList = list.Select(l => l.Id).ToList();
            foreach (var id in idCategoryList)
            {
                try
                {
                    if (!elemIdent.Contains(id)) Delete(id, accessToken);
                }
                catch (Exception exception)
                {
                    if (!exception.Message.Equals("Resource not found")) throw;
                }
            }
        }

        private void Delete(int id, string accessToken) => _categoryFactory.Delete(id, accessToken);

        /// <summary>
        /// Sets parent_id on the passed object itself, so the caller's DTO changes too, and returns
        /// the id the factory reports for the new category.
        /// </summary>
        private int CreateCategory(CategoryForCreationDto category, string rootCategoryId, string accessToken)
        {
            category.parent_id = rootCategoryId;
            return _categoryFactory.CreateCategory(category, accessToken);
        }

        /// <summary>
        /// Lazy depth-first walk with an explicit stack: the start node comes first, then children
        /// in reverse order of their collection. As a node is popped its children get ParentId and
        /// ParentComposite set, so these links exist only for nodes reached by an enumeration.
        /// </summary>
        public static IEnumerable<CategoryComposite> TraverseCategories(CategoryComposite composite)
        {
            var stack = new Stack<CategoryComposite>();
            stack.Push(composite);

            while (stack.Any())
            {
                var next = stack.Pop();
                if (next.Children != null)
                {
                    foreach (var child in next.Children)
                    {
                        child.ParentId = next.Id;
                        child.ParentComposite = next;
                        stack.Push(child);
                    }
                }

                yield return next;
            }
        }
    }
}
