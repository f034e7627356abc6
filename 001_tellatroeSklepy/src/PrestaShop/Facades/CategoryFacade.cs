/*
 * Pushes locally exported product categories to the shop and deletes shop categories that are no
 * longer matched. UpdateCategories pages through an integrator query one row per pass, and each
 * row carries an XML batch of categories. For each batch it reads the shop's default language,
 * loads the shop category tree (creating a root when none is flagged), and walks the batch
 * parents-first. Each category is kept by its external id, matched by name path, or created under
 * its parent path, and the shop id is written onto the matching external-system element. The ids
 * collected for the row decide what Delete removes, and each pass runs in its own session and
 * transaction, which also clears the pending synchronization task.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml;
using RestSharp;
using Soneta.Business;
using Soneta.Business.Db;
using Convert = System.Convert;
using tellatro.Integrator;
using tellatro.e_Sklepy.Helpers;
using tellatro.e_Sklepy.PrestaShop.Factories;
using tellatro.e_Sklepy.PrestaShop.Model;
using tellatro.e_Sklepy.PrestaShop.Model.AuxEntities;
using RestSharp.Deserializers;
using Soneta.Core;

namespace tellatro.e_Sklepy.PrestaShop.Facades
{
    public class CategoryFacade : FacadeBase
    {
        /// <summary>
        /// Both factories share the server, key, password and the base class log path. The category
        /// factory does every category read, create and delete, and the configuration factory reads
        /// shop settings.
        /// </summary>
        public CategoryFacade(ICredentials credentials, SystemZewnESklep system) : base(credentials, system)
        {
            _categoryFactory =
                new CategoryFactory(credentials.Server, credentials.ApiKey, credentials.Password, LogPath);
            _configurationFactory = new ConfigurationFactory(credentials.Server, credentials.ApiKey,
                credentials.Password,
                LogPath);
        }

        private readonly CategoryFactory _categoryFactory;
        /// <summary>
        /// Only used to read the PS_LANG_DEFAULT setting.
        /// </summary>
        private readonly ConfigurationFactory _configurationFactory;

        /// <summary>
        /// Interrupted counts rows that threw, and Logs holds their messages. The loop ends after a
        /// pass whose page has no rows, or returns at once when the comparer reports the same
        /// integrator output as before.
        /// </summary>
        public ResultCounter UpdateCategories()
        {
            var keepReading = true;
            var result = new ResultCounter();
            var comparer = new ResultComparer();

            var paramLastCount = 0;
            // Cursor sent as LastId and advanced from GetResult/LastRow/Id, so each pass asks for
            // the row after the last one read.
            var lastId = 0;

            while (keepReading)
            {
                var rowCount = 0;

                paramLastCount++;

                // A fresh session per pass. Element edits made through the session indexer are
                // persisted by the Commit and Save at the end of that pass.
                using (Session session = System.Session.Login.CreateSession())
                {
                    using (ITransaction transaction = session.Logout(true))
                    {
                        // RowCount = 1 makes each pass fetch a single row for this external
                        // system.
                        var getParameters = new GetParams()
                        {
                            ActionName = "UpdateProductGroups",
                            TableName = "SystemyZewn",
                            SchemaName = "Presta_Categories_Upload",
                            Search = IntegratorSearch.Options,
                            ExternalSystem = System.Symbol,
                            SchemaParam = System.Symbol,
                            RowCount = 1,
                            LastId = lastId
                        };
                        var resultXml = Integrator.Get(session, getParameters);
                        // Guards against re-reading the same page forever. This returns before the
                        // task deletion and commit of the current pass run.
                        if (comparer.IsTheSame(resultXml)) return result;
                        var document = XmlDocumentCreator.Create(resultXml);
                        // This runs outside the per-row try, so an error reply throws out of
                        // UpdateCategories instead of being counted as an interrupted row.
                        XmlHelper.CheckForErrors(document, IntegratorAction.Get);
                        var xmlNodeList = document.SelectNodes("GetResult/Rows/Row/Xml")?.Cast<XmlNode>().ToList();
                        var guid = string.Empty;


                        // An empty page stops the outer loop, but the rest of this pass, including
                        // task deletion and commit, still runs.
                        if (xmlNodeList == null || xmlNodeList.Count == 0) keepReading = false;
                        if (xmlNodeList != null)
                        {
                            lastId = Convert.ToInt32(document.SelectSingleNode("GetResult/LastRow/Id").InnerText);
                            // Each row has its own try, so a failing row increments Interrupted
                            // and the remaining rows are still handled.
                            foreach (var row in xmlNodeList)
                            {
                                try
                                {
                                    Trace.Write($"Przetwarzanie kategorii {++rowCount} z {xmlNodeList.Count}.", "Progress");
                                    Thread.Sleep(20);
                                    // The first child of the row's Xml element holds a whole
                                    // categories document as text.
                                    var prestaGroup = XmlDocumentCreator.Create(row.FirstChild.InnerText);
                                    // Removes the categories/guid node in place before the
                                    // document is serialized and deserialized below.
                                    guid = GetGuidAndRemoveNode("categories", prestaGroup);
                                    RestResponse response;
                                    // Re-serializes the document into a RestResponse so
                                    // RestSharp's XmlDeserializer can turn it into CategoryProxy
                                    // objects.
                                    using (var writer = new StringWriter())
                                    {
                                        using (var xmlTextWriter = XmlWriter.Create(writer))
                                        {
                                            prestaGroup.WriteTo(xmlTextWriter);
                                            xmlTextWriter.Flush();
                                            response = new RestResponse
                                            {
                                                Content = writer.GetStringBuilder().ToString()
                                            };
                                        }
                                    }
                                    var deserializer = new XmlDeserializer();
                                    var categories = deserializer.Deserialize<List<CategoryProxy>>(response);
                                    // First throws when the setting is missing, and long.Parse
                                    // throws on a non-numeric value; either failure counts the row
                                    // as interrupted.
                                    var configs = _configurationFactory.GetByFilter(
                                        new Dictionary<string, string> {{"name", "PS_LANG_DEFAULT"}});

                                    var defaultLanguageId = long.Parse(configs.First().value);

                                    // The shop categories are reloaded for every row, so
                                    // categories created while handling an earlier row are seen.
                                    var prestaCategories = GetPrestaCategories(defaultLanguageId);

                                    var tree = new CategoryTree(prestaCategories);

                                    var rootCategory = tree.MainPageCategory;

                                    // Collects every shop id to keep. The root is always kept, and
                                    // any other category under it whose id never lands here is
                                    // deleted at the end of the row.
                                    var elemIdent = new List<long> {rootCategory.Id};

                                    // Sets level and children on the proxies themselves by
                                    // following ParentId links from "0". This makes the OrderBy
                                    // below handle parents before children.
                                    var nested = FillRecursive(categories);

                                    // Parents must be created and added to the tree before their
                                    // children look up the parent path.
                                    foreach (var proxy in categories.OrderBy(c => c.level))
                                    {
                                        // A numeric id means the category already exists in the
                                        // shop, so it is only kept. For example, id "15" adds 15
                                        // and nothing is created. An empty or non-numeric id falls
                                        // through to matching by path.
                                        if (!string.IsNullOrEmpty(proxy.id) && long.TryParse(proxy.id, out var externalId))
                                        {
                                            elemIdent.Add(externalId);
                                            continue;
                                        }
                                        ICategoryComposite root = null;
                                        // Tries each path prefix of the root in turn, and the
                                        // first prefix under which the category's full name path
                                        // resolves wins.
                                        foreach (var pair in rootCategory.Paths)
                                        {
                                            // When the parent is in the same batch, the path is
                                            // rebuilt by walking ParentId links. For C under B
                                            // under A, the list [C, B, A] is reversed and searched
                                            // as "{prefix}\A\B\C". Otherwise only
                                            // "{prefix}\{name}" is looked up.
                                            if (!string.IsNullOrWhiteSpace(proxy.Internal.ParentId) &&
                                                categories.FirstOrDefault(x => x.Internal.Id == proxy.Internal.ParentId) !=
                                                null)
                                            {
                                                var paths = new List<string>();
                                                var parent = categories.First(x =>
                                                    x.Internal.Id == proxy.Internal.ParentId);

                                                paths.Add(proxy.Internal.Value);
                                                paths.Add(parent.Internal.Value);

                                                // Climbs until a parent has no ParentId or its
                                                // parent is not in this batch.
                                                while (true)
                                                {
                                                    if (!string.IsNullOrWhiteSpace(parent.Internal.ParentId) &&
                                                        categories.FirstOrDefault(x =>
                                                            x.Internal.Id == parent.Internal.ParentId) != null)
                                                    {
                                                        parent = categories.First(x =>
                                                            x.Internal.Id == parent.Internal.ParentId);
                                                        paths.Add(parent.Internal.Value);
                                                    }
                                                    else
                                                        break;
                                                }

                                                paths.Reverse();


                                                var nestedPath = $"{pair.Value}\\{string.Join("\\", paths)}";
                                                root = rootCategory.FindCategoryByName(nestedPath);
                                            }
                                            else
                                            {
                                                root = rootCategory.FindCategoryByName($"{pair.Value}\\{proxy.Internal.Value}");
                                            }


                                            if (root != null) break;
                                        }

                                        // A category found at the same path is kept and linked to
                                        // its element like a new one.
                                        if (root != null)
                                        {
                                            // The element is chosen by Internal.Id among this
                                            // system's category-kind dictionary elements, and
                                            // First throws if none exists. The shop id is written
                                            // through the session so the transaction commits it.
                                            var sysElement = System.ElementySysZewn.Where(e =>
                                                e.Element is DictionaryItem &&
                                                e.Rodzaj == RodzajElementuESklepu.KategorieProduktu &&
                                                e.ID == int.Parse(proxy.Internal.Id)).First();
                                            ((ElemSysZewn) session[sysElement]).ElementZewn = root.Id.ToString();
                                            elemIdent.Add(root.Id);
                                        }

                                        if (root == null)
                                        {
                                            // pathValue becomes the parent's path without the
                                            // category's own name.
                                            var pathValue = string.Empty;
                                            if (!string.IsNullOrWhiteSpace(proxy.Internal.ParentId) &&
                                                categories.FirstOrDefault(x => x.Internal.Id == proxy.Internal.ParentId) !=
                                                null)
                                            {
                                                var paths = new List<string>();
                                                var parent = categories.First(x =>
                                                    x.Internal.Id == proxy.Internal.ParentId);

                                                paths.Add(proxy.Internal.Value);
                                                paths.Add(parent.Internal.Value);

                                                while (true)
                                                {
                                                    if (!string.IsNullOrWhiteSpace(parent.Internal.ParentId) &&
                                                        categories.FirstOrDefault(x =>
                                                            x.Internal.Id == parent.Internal.ParentId) != null)
                                                    {
                                                        parent = categories.First(x =>
                                                            x.Internal.Id == parent.Internal.ParentId);
                                                        paths.Add(parent.Internal.Value);
                                                    }
                                                    else
                                                        break;
                                                }

                                                paths.Reverse();

                                                pathValue = string.Join("\\", paths);

                                                // Drops the last segment, so "A\B\C" becomes "A\B",
                                                // which is the parent's path.
                                                pathValue = pathValue.Substring(0, pathValue.LastIndexOf('\\'));
                                            }
                                            else
                                            {
                                                // Without an in-batch parent, Internal.Path is
                                                // trimmed the same way: "A\B\C" gives "A\B", and a
                                                // plain "C" gives "".
                                                pathValue = proxy.Internal.Path.Contains("\\")
                                                    ? proxy.Internal.Path.Substring(
                                                        0, proxy.Internal.Path.LastIndexOf('\\'))
                                                    : "";
                                            }

                                            ICategoryComposite parentCategory = null;
                                            foreach (var pair in rootCategory.Paths)
                                            {
                                                // When the parent path does not resolve, the
                                                // category falls back to the root, so the first
                                                // prefix always ends the loop. If Paths is empty,
                                                // parentCategory stays null and the row fails.
                                                parentCategory = rootCategory.FindCategoryByName($"{pair.Value}\\{pathValue}") ?? rootCategory;
                                                if (parentCategory != null)
                                                    break;
                                            }

                                            // Creates the category in the shop at once as active
                                            // and non-root under the parent's id. proxy.name
                                            // supplies the per-language names.
                                            var category = CreateCategoryRequest(proxy.name, parentCategory.Id, false);

                                            // Adding it to the in-memory tree lets deeper
                                            // categories later in this batch find it by path.
                                            parentCategory.Add(new Category(category, parentCategory));


                                            var sysElement = System.ElementySysZewn.Where(e =>
                                                e.Element is DictionaryItem &&
                                                e.Rodzaj == RodzajElementuESklepu.KategorieProduktu &&
                                                e.ID == int.Parse(proxy.Internal.Id)).First();

                                            var elem = (ElemSysZewn) session[sysElement];
                                            elem.ElementZewn = category.id.ToString();

                                            // A null id from the shop adds 0 to the kept list.
                                            elemIdent.Add(category.id.GetValueOrDefault());
                                        }
                                    }

                                    // Runs once per row after the whole batch. Every shop category
                                    // under the root whose id was not collected for this row is
                                    // deleted.
                                    Delete(rootCategory, elemIdent);
                                }
                                catch (Exception e)
                                {
                                    result.Interrupted++;
                                    // The message is built by ExceptionHelper from the caught
                                    // exception.
                                    result.Logs.Add(ExceptionHelper.ModifyExceptionWhenWrongCredentials(e));
                                }
                            }
                        }

                        // The system is re-read through this session so the task deletion happens
                        // inside the current transaction.
                        var sessionSystem = (SystemZewnESklep) session[System];


                        // Removes the pending UpdateProductGroups task for this system, keyed by
                        // the system Guid, even when rows failed.
                        TaskActions.DeleteSynchronizationTasks(sessionSystem, new List<ZadanieSynchronizacji>
                        {
                            new ZadanieSynchronizacji
                            {
                                Akcja = "UpdateProductGroups",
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

        /// <summary>
        /// Builds the hierarchy by recursion and mutates the given proxies. For items {1, parent 0}
        /// and {2, parent 1}, item 1 gets level 0 and children [2], and item 2 gets level 1. Only
        /// the top-level items are returned. A null ParentId throws on Equals.
        /// </summary>
        private static List<CategoryProxy> FillRecursive(List<CategoryProxy> flatObjects, string parentId = "0", int level = 0)
        {
            return flatObjects.Where(x => x.Internal.ParentId.Equals(parentId)).Select(item =>
            {
                item.level = level;
                item.children = FillRecursive(flatObjects, item.Internal.Id, level + 1);
                return item;
            }).ToList();
        }


        /// <summary>
        /// Returns the guid text, or null when the node is absent, and removes the node from the
        /// passed document in place.
        /// </summary>
        private static string GetGuidAndRemoveNode(string type, XmlDocument xmlDocumentRow)
        {
            var guidNode = xmlDocumentRow.SelectSingleNode($"{type}/guid");
            var guid = guidNode == null ? null : guidNode.InnerText;
            guidNode?.ParentNode?.RemoveChild(guidNode);
            return guid;
        }

        /// <summary>
        /// When no loaded category is flagged is_root_category 1, a root named "Kategorie" in the
        /// default language is created in the shop with no parent. It is then appended so the tree
        /// has a root to build from.
        /// </summary>
        private List<category> GetPrestaCategories(long langId)
        {
            var categories =  _categoryFactory.GetAll();
            if (categories.All(c => c.is_root_category != 1))
            {
                var rootCategory = CreateCategoryRequest(
                    new List<language> {new language {id = langId, Value = "Kategorie"}}, null,
                    true);
                
                categories.Add(rootCategory);
            }

            return categories;
        }

        /// <summary>
        /// Walks depth-first and handles children before their parent, so descendants are deleted
        /// first. The root passed in is never deleted itself.
        /// </summary>
        private void Delete(ICategoryComposite root, List<long> elemIdent)
        {
            
            root.Categories.ForEach(c =>
            {
                Delete(c, elemIdent);
                if (!elemIdent.Contains(c.Id))
                    Delete(c.Id);
            });
        }

        /// <summary>
        /// Sets each language's link_rewrite to the lowercased name, so "Kategorie" becomes
        /// "kategorie". The result is the category returned by the factory's Add, and callers use
        /// its id.
        /// </summary>
        private category CreateCategoryRequest(List<language> names, long? parentId, bool isRoot)
        {
            var category = new category()
            {
                id_parent = parentId,
                active = 1,
                is_root_category = isRoot ? 1 : 0,
            };

            category.name = names;

            foreach(var item in names)
                category.AddLinkRewrite(new language(item.id, item.Value.ToLower()));

            return _categoryFactory.Add(category);
        }

        /// <summary>
        /// A null id is skipped without a call to the shop.
        /// </summary>
        private void Delete(long? id)
        {
            if (id != null)
                _categoryFactory.Delete(id.Value);
        }
    }
}
