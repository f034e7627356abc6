/*
 * Mirrors the locally held product-category tree into the shop. It loads every shop category and
 * builds them into a forest rooted at parent id "0". It then pulls category rows from the
 * integrator one request at a time and handles each row's categories shallowest level first, so a
 * parent is matched or created before its children. Categories already in the shop are found by
 * path and linked; missing ones are posted under their parent or as new roots, and every handled
 * shop id is added to a shared list. Shop categories missing from that list are deleted, and each
 * batch ends by dropping its synchronization task and committing.
 */
using tellatro.Integrator;
using tellatro.e_Sklepy.Exceptions;
using tellatro.e_Sklepy.Helpers;
using tellatro.e_Sklepy.WooCommerce.Factories;
using tellatro.e_Sklepy.WooCommerce.Model.Categories;
using Soneta.Business;
using Soneta.Business.Db;
using Soneta.Core;
using Soneta.Tools;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Xml;
using Thread = System.Threading.Thread;

namespace tellatro.e_Sklepy.WooCommerce.Facades
{
    /// <summary>
    /// Works against the shop through categoryFactory and against the local database through
    /// System.Session; Credentials, System and LogPath are used from the base class.
    /// </summary>
    public class CategoryFacade : FacadeBase
    {
        private readonly CategoryFactory categoryFactory;

        public CategoryFacade(ICredentials credentials, SystemZewnESklep system)
            : base(credentials, system)
        {
            categoryFactory = new CategoryFactory(credentials.Server, LogPath);
        }

        /// <summary>
        /// Each integrator row that throws adds one to Interrupted and one message to Logs, and the
        /// loop goes on. A failure while loading shop categories is rethrown instead. The loop ends
        /// when a batch has no rows or when resultComparer.IsTheSame accepts the returned XML.
        /// </summary>
        public ResultCounter UpdateCategories()
        {
            var isNext = true;
            var result = new ResultCounter();

            var resultComparer = new ResultComparer();
            // Paging cursor for the integrator: sent as LastId and replaced from
            // GetResult/LastRow/Id after every non-empty read.
            var lastRow = 0;

            List<ProductCategory> allCategories = null;
            try
            {
                allCategories = categoryFactory.GetAll(Credentials.User, Credentials.Password).ToList();
            }
            catch (Exception e)
            {
                throw new Exception(ExceptionHelper.ModifyExceptionWhenWrongCredentials(e));
            }

            // Example: {id "5", parent "0"} and {id "7", parent "5"} give one root "5" at Level 0
            // with child "7" at Level 1. Categories whose parent chain never reaches "0" are left
            // out of the forest.
            var groups = FillRecursive(allCategories);

            // Shop ids to keep. The list is never cleared, so it grows across all rows and
            // batches, and each deletion pass spares everything recorded so far.
            var ids = new List<string>();
            groups.ForEach(c =>
            {
                foreach (var categoryComposite in TraverseCategories(c))
                {
                    // Looks the parent up by id in the flat list, so a root whose parent is "0"
                    // gets null unless some category has id "0".
                    categoryComposite.Parent =
                        allCategories.FirstOrDefault(
                            category => category.id == categoryComposite.parent);
                }
            });


            while (isNext)
            {
                // Each batch has its own session and transaction, so links written by earlier
                // batches are already committed and saved if a later one fails or returns early.
                using (var session = System.Session.Login.CreateSession())
                {
                    using (var transaction = session.Logout(true))
                    {
                        var rowNumber = 0;
                        // RowCount 1 asks for one row per request, and LastId resumes after the
                        // last row already read.
                        var parameters = new GetParams
                        {
                            ActionName = @"UpdateProductGroups",
                            TableName = @"SystemyZewn",
                            SchemaName = @"WooCommerce_Categories_Upload",
                            Search = IntegratorSearch.Options,
                            ExternalSystem = System.Symbol,
                            SchemaParam = System.Symbol,
                            RowCount = 1,
                            LastId = lastRow
                        };
                        var xml = Integrator.Get(session, parameters);

                        // Returning here skips the commit and save for this batch's transaction.
                        if (resultComparer.IsTheSame(xml))
                            return result;

                        var xmlDocument = XmlDocumentCreator.Create(xml);
                        XmlHelper.CheckForErrors(xmlDocument, IntegratorAction.Get);

                        var xmlDocumentRows = xmlDocument.SelectNodes(@"GetResult/Rows/Row/Xml");
                        var xmlNodes = xmlDocumentRows == null ? null : xmlDocumentRows.Cast<XmlNode>().ToList();

                        // An empty batch stops the loop after this pass; the task deletion and
                        // commit below still run.
                        if (xmlNodes == null || xmlNodes.Count == 0)
                            isNext = false;
                        
                        if (xmlNodes != null)
                        {
                            lastRow = Convert.ToInt32(xmlDocument.SelectSingleNode("GetResult/LastRow/Id").InnerText);
                            foreach (XmlNode xmlRow in xmlNodes)
                            {
                                try
                                {
                                    Trace.Write(string.Format("Przetwarzanie kategorii {0} z {1}.", ++rowNumber, xmlNodes.Count), "Progress");
                                    Thread.Sleep(20);

                                    // The row payload is the text of the Xml node's first child,
                                    // parsed as a separate document.
                                    var xmlDocumentRow = XmlDocumentCreator.Create(xmlRow.FirstChild.InnerText);
                                    var flatObjects = XmlHelper.Deserialize<CategoryContainer>(xmlDocumentRow);

                                    var fillRecursive = FillRecursiveInternal(flatObjects);
                                

                                    // Levels come from FillRecursiveInternal, so ordering by them
                                    // puts parents before children. A parent created earlier in
                                    // the row can then be found by path.
                                    foreach (var item in flatObjects.OrderBy(c => c.Level))
                                    {
                                        // A non-blank id means the item is already tied to a shop
                                        // category, so it is only kept.
                                        if (!String.IsNullOrWhiteSpace(item.id))
                                        {
                                            ids.Add(item.id);
                                            continue;
                                        }

                                        ProductCategory category = null;
                                        foreach (var root in groups)
                                        {
                                            // The last match over all roots wins; if the path is
                                            // found anywhere, the category exists: nothing is
                                            // created, and it is kept and linked instead.
                                            var proxy = TraverseCategories(root).FirstOrDefault(i => i.Path == item.Internal.Path);
                                            if (proxy != null)
                                            {
                                                category = proxy;
                                            }
                                        }

                                        if (category != null)
                                        {
                                            // First throws when no matching element exists, and
                                            // int.Parse throws on a non-numeric Id; the catch
                                            // below counts either as an interrupted row.
                                            // session[element] gets the element inside this
                                            // session, so the write belongs to the open
                                            // transaction.
                                            var element = System.ElementySysZewn.Where(e => (e.Element is DictionaryItem) && e.Rodzaj == RodzajElementuESklepu.KategorieProduktow && e.ID == int.Parse(item.Internal.Id)).First();
                                            ((ElemSysZewn)session[element]).ElementZewn = category.id;
                                            ids.Add(category.id);
                                            continue;
                                        }

                                        // Example: path "A\B\C" gives parent path "A\B"; a path
                                        // with no backslash gives "".
                                        var parentPath = item.Internal.Path.Contains(@"\") ?
                                            item.Internal.Path.Substring(0, item.Internal.Path.LastIndexOf('\\')) : "";

                                        ProductCategory parentCategory = null;
                                        foreach (var root in groups)
                                        {
                                            var proxy = TraverseCategories(root).FirstOrDefault(i => i.Path == parentPath);
                                            if (proxy != null)
                                            {
                                                parentCategory = proxy;
                                            }
                                        }

                                        if (parentCategory != null)
                                        {
                                            // Returns the category deserialized from the shop's
                                            // response, which carries the new shop id.
                                            var created = CreateCategory(item, parentCategory.id);
                                            if (parentCategory.Children == null)
                                            {
                                                parentCategory.Children = new List<ProductCategory>();
                                            }
                                            created.Internal = item.Internal;
                                            // Adding the new node under its parent lets deeper
                                            // items in the same row find it when searching by
                                            // path.
                                            parentCategory.Children.Add(created);
                                            var element = System.ElementySysZewn.Where(e => (e.Element is DictionaryItem) && e.Rodzaj == RodzajElementuESklepu.KategorieProduktow && e.ID == int.Parse(item.Internal.Id)).First();
                                            var ele = (ElemSysZewn)session[element];
                                            ele.ElementZewn = created.id.ToString();
                                            ids.Add(created.id);
                                        }
                                        else
                                        {
                                            var created = CreateCategory(item, null);
                                            // Adding the new root to groups puts it in later
                                            // searches and in the deletion pass.
                                            groups.Add(created);
                                            var element = System.ElementySysZewn.Where(e => (e.Element is DictionaryItem) && e.Rodzaj == RodzajElementuESklepu.KategorieProduktow && e.ID == int.Parse(item.Internal.Id)).First();
                                            var ele = (ElemSysZewn)session[element];
                                            ele.ElementZewn = created.id.ToString();
                                            ids.Add(created.id);
                                        }
                                    }

                                    // Runs after every row: each shop category in the forest whose
                                    // id is not yet in ids is deleted.
                                    foreach (var group in groups)
                                        this.Delete(group, ids);
                                }
                                catch (Exception e)
                                {
                                    // Any failure inside a row is counted here, and processing
                                    // moves on to the next row.
                                    result.Interrupted++;
                                    result.Logs.Add(ExceptionHelper.ModifyExceptionWhenWrongCredentials(e));
                                }
                            }
                        }


                        // Removes the pending UpdateProductGroups task recorded for this system's
                        // Guid, so the same request is not queued again.
                        var sessionSystem = (SystemZewnESklep)session[this.System];
                        TaskActions.DeleteSynchronizationTasks(sessionSystem, new List<ZadanieSynchronizacji>() {
                            new ZadanieSynchronizacji()
                            {
                                Akcja = @"UpdateProductGroups",
                                SystemZewn = System.Symbol,
                                Tabela = @"SystemyZewn",
                                Zapis = this.System.Guid.ToString()
                            }});

                        // Commit comes before session.Save, so the element links and the task
                        // removal are written together.
                        transaction.Commit();
                    }

                    session.Save();
                }
            }

            return result;
        }

        /// <summary>
        /// Each recursion level rescans the whole list for children of parentId, setting Level and
        /// Children on the shared objects it returns.
        /// </summary>
        private static List<ProductCategory> FillRecursive(List<ProductCategory> flatObjects, string parentId = "0", int level = 0)
        {
            return flatObjects.Where(x => x.parent == parentId).Select(item => { item.Level = level; item.Children = FillRecursive(flatObjects, item.id, level + 1); return item; }).ToList();
        }

        /// <summary>
        /// Same as FillRecursive, but links items through Internal.ParentId and Internal.Id instead
        /// of the shop's parent and id.
        /// </summary>
        private static List<ProductCategory> FillRecursiveInternal(CategoryContainer flatObjects, string parentId = "0", int level = 0)
        {
            return flatObjects.Where(x => x.Internal.ParentId.Equals(parentId)).Select(item => { item.Level = level; item.Children = FillRecursiveInternal(flatObjects, item.Internal.Id, level + 1); return item; }).ToList();
        }

        private static string GetGuidAndRemoveNode(string type, XmlDocument xmlDocumentRow)
        {
            var guidNode = xmlDocumentRow.SelectSingleNode(type + "/guid");
            var guid = guidNode != null ? guidNode.InnerText : null;
            guidNode?.ParentNode?.RemoveChild(guidNode);
            return guid;
        }

        /// <summary>
        /// The traversal is materialized first, so the tree is fully walked before any remote
        /// delete. An exception whose message is exactly "Resource not found" is ignored so the
        /// remaining ids are still tried; any other exception stops the pass.
        /// </summary>
        private void Delete(ProductCategory root, List<string> elemIdent)
        {
            var categories = TraverseCategories(root).ToList();
            var categoryIds = categories.Select(l => l.id).ToList();
            foreach (var id in categoryIds)
            {
                try
                {
                    if (!elemIdent.Contains(id))
                        Delete(id);
                }
                catch (Exception e)
                {
                    if (!e.Message.Equals("Resource not found"))
                        throw;
                }
            }
        }


        private void Delete(string id)
        {
            categoryFactory.Delete(id, Credentials.User, Credentials.Password);
        }

        /// <summary>
        /// Mutates the passed item's parent. A null parent is left out of the JSON body because
        /// Post ignores null values.
        /// </summary>
        private ProductCategory CreateCategory(ProductCategory category, string parentCategoryId)
        {
            category.parent = parentCategoryId;
            return categoryFactory.Post(Credentials.User, Credentials.Password, category);
        }

        #region W celu ułożenia drzewa folderu w jednej funkcji generator iteracyjny
        /// <summary>
        /// Depth-first walk with an explicit stack, yielding a node before its children; children
        /// come out in reverse list order. composite must not be null. As a side effect, each
        /// popped node's children have parent and Parent reset to it. Because the walk is lazy, a
        /// FirstOrDefault that stops early resets only the nodes popped so far.
        /// </summary>
        public static IEnumerable<ProductCategory> TraverseCategories(ProductCategory composite)
        {
            var stack = new Stack<ProductCategory>();
            stack.Push(composite);
            while (stack.Any())
            {
                var next = stack.Pop();

                if (next.Children != null)
                {
                    foreach (var child in next.Children)
                    {
                        child.parent = next.id;
                        child.Parent = next;
                        stack.Push(child);
                    }
                }

                yield return next;
            }
        }
        #endregion

    }
}
