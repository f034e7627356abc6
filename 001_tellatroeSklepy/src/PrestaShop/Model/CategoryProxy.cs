/*
 * Holds one category node with its parent id, root flag, localized names, nesting level and child
 * nodes, so categories can form a tree.
 */
using System.Collections.Generic;
using tellatro.e_Sklepy.PrestaShop.Model.AuxEntities;

namespace tellatro.e_Sklepy.PrestaShop.Model
{
    public class CategoryProxy
    {
        public string id { get; set; }
        public long? id_parent { get; set; }
        public int is_root_category { get; set; }
        public List<language> name { get; set; }
        public Internal Internal { get; set; }
        public int level { get; set; }
        public List<CategoryProxy> children { get; set; }
    }
}
