using System.Collections.Generic;
using System.Linq;
using tellatro.e_Sklepy.PrestaShop.Model;
using tellatro.e_Sklepy.PrestaShop.Model.AuxEntities;

namespace tellatro.e_Sklepy
{
    /// <summary>
    /// Node of a PrestaShop category tree; Names are keyed by language id.
    /// </summary>
    internal class Category : ICategoryComposite
    {
        private List<ICategoryComposite> categories = new List<ICategoryComposite>();        
 
        public bool IsRoot { get; }

        public long Id { get; }

        public Dictionary<long, string> Names { get; }        

        internal Category(category prestaCategory, ICategoryComposite parent)
        {
            // Duplicate language ids in the source would make ToDictionary throw.
            Names = prestaCategory.name.Select(x => new KeyValuePair<long, string>(x.id, x.Value))
                .ToDictionary(kvp => kvp.Key, kvp => kvp.Value);
            // A missing id becomes 0, the same id the tree root reports.
            Id = prestaCategory.id.GetValueOrDefault();
            IsRoot = prestaCategory.is_root_category == 1;
            this.Parent = parent;
        }

        void ICategoryComposite.Add(ICategoryComposite category) => categories.Add(category);

        public List<ICategoryComposite> Categories
        {
            get => categories;
        }

        public ICategoryComposite Parent { get; }

        public Dictionary<long, string> Paths
        {
            get
            {
                var result = new Dictionary<long, string>();
                foreach (var language in Names)
                {
                    // Languages the parent has no path for are skipped, so a child never has more
                    // path entries than its parent.
                    if (!Parent.Paths.ContainsKey(language.Key))
                        continue;
                    var parentPath = Parent == null ? "" : Parent.Paths[language.Key];
                    result.Add(language.Key, string.IsNullOrWhiteSpace(parentPath) ? language.Value : parentPath + @"\" + language.Value);
                }
                return result;
            }
        }

        public override string ToString() => $"{Id}";

        /// <summary>
        /// Matches a full backslash-separated path of names, from the top of the tree down to a
        /// category below this node, trying each language of this node's paths in turn; the first
        /// match wins.
        /// </summary>
        public ICategoryComposite FindCategoryByName(string categoryName)
        {
            foreach (var language in Paths)
            {
                var paths = CategoryHelper.TraverseValuesWithPaths(categories, x => x.Categories,
                    x => new[] { x }, x => x.Names[language.Key], x => string.Empty, language.Value, @"\").ToList();
                
                // Paths end with the separator because leaf values get an empty name, e.g. the
                // category "Root\Home\Shoes" is stored as "Root\Home\Shoes\".
                var category = paths.FirstOrDefault(x => x.Item2.Equals(categoryName.Trim() + @"\"))?.Item1;
                if (category != null)
                {
                    return category;
                }

            }

            return null;
        }
    }
}
