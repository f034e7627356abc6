/*
 * Nodes of the category tree. The JSON supplies only id and children; code fills in Category and
 * the parent links afterwards.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace tellatro.e_Sklepy.Shoper.Model.Categories
{
    public class CategoryComposite: IShoperFactoryEntity
    {
        [JsonProperty("id")]
        public int Id { get; set; }
        [JsonProperty("children")]
        public List<CategoryComposite> Children { get; set; }
        [JsonIgnore]
        public Category Category { get; set; }
        [JsonIgnore]
        public int ParentId { get; set; }
        [JsonIgnore]
        public Category ParentCategory { get; set; }
        [JsonIgnore]
        public CategoryComposite ParentComposite { get; set; }
        [JsonIgnore]
        public Dictionary<string, string> Path
        {
            get
            {
                var result = new Dictionary<string, string>();

                // Builds one backslash-separated path per translation key by recursing up
                // ParentComposite, so root "A" with child "B" gives "A\B". Category must be set,
                // and the parent must have the same keys, otherwise the lookup throws.
                foreach(var item in Category.Translations)
                {
                    result.Add(item.Key, (ParentComposite == null ? "" : ParentComposite.Path[item.Key] + "\\") + item.Value.name);
                }

                return result;
            }
        }
    }
}
