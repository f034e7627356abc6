/*
 * Builds a category tree from a flat list of shop categories. Each category is attached to the
 * already-built node whose Id equals its parent id, or to the tree itself when none matches, so a
 * parent listed after its child leaves that child at the top level. The tree is the top node: Id
 * 0, no parent, one name "Tree" under key 1 and a blank path. Category.Paths treats that blank
 * path as empty, so top-level categories get a path only for language key 1, starting with their
 * own name.
 */
using System;
using System.Collections.Generic;
using tellatro.e_Sklepy.PrestaShop.Model;
using Soneta.Tools;

namespace tellatro.e_Sklepy
{
    internal class CategoryTree : ICategoryComposite
    {
        private List<ICategoryComposite> categories;
        public ICategoryComposite MainPageCategory { get; }

        internal CategoryTree(IEnumerable<category> prestaCategories)
        {
            categories = new List<ICategoryComposite>();
            foreach (var prestaCategory in prestaCategories)
            {
                var parent = findParent(categories, prestaCategory);
                var category = new Category(prestaCategory, parent);
                // Only the first category flagged as root becomes MainPageCategory, and any later
                // root flags are ignored.
                if (MainPageCategory == null && category.IsRoot)
                    MainPageCategory = category;
                parent.Add(category);
            }
            // The tree is unusable without a root category, so construction fails with a
            // translated message.
            if (MainPageCategory == null)
                throw new Exception(CoreTools.Translate("Brak głównej kategorii na stronie 'Strona główna'"));
        }

        public List<ICategoryComposite> Categories
        {
            get => categories;
        }

        /// <summary>
        /// Searches depth-first. A miss in a subtree returns the tree itself, whose Id is 0, so the
        /// check below passes only for a real match or a parent id of 0, and both of those lead to
        /// the tree.
        /// </summary>
        private ICategoryComposite findParent(List<ICategoryComposite> categories, category prestaCategory)
        {
            foreach (var category in categories)
            {
                if (category.Id == prestaCategory.id_parent)
                    return category;
                var found = findParent(category.Categories, prestaCategory);
                if (found?.Id == prestaCategory.id_parent)
                    return found;
            }
            return this;
        }

        /// <summary>
        /// A top-level category whose name in any language equals the text exactly is taken, and a
        /// later such category replaces an earlier one. Until something is found, each top-level
        /// category's full-path search is tried in turn.
        /// </summary>
        public ICategoryComposite FindCategoryByName(string categoryName)
        {
            ICategoryComposite foundCategory = null;
            foreach (var cat in categories)
            {
                if (cat.Names.ContainsValue(categoryName))
                    foundCategory = cat;

                if (foundCategory == null)
                    foundCategory = cat.FindCategoryByName(categoryName);
            }
            return foundCategory;
        }
        void ICategoryComposite.Add(ICategoryComposite category) => categories.Add(category);
        long ICategoryComposite.Id => 0;
        public ICategoryComposite Parent => null;
        public Dictionary<long, string> Names => new Dictionary<long, string>(){{1, "Tree"}};
        public Dictionary<long, string> Paths => new Dictionary<long, string>(){{1, " "}};
    }
}
