/*
 * A category as exchanged with the REST API, plus JSON-ignored members that link categories into a
 * tree. Parent, Children and Level hold the links, and Path is built by walking up the Parent
 * chain.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace tellatro.e_Sklepy.WooCommerce.Model.Categories
{
    public class ProductCategory : IWooCommerceEntity
    {
        public string id { get; set; }
        public string name { get; set; }
        public string slug { get; set; }
        public string parent { get; set; }
        public string description { get; set; }
        public string display { get; set; }
        public ProductCategoryImage image { get; set; }
        public int? menu_order { get; set; }
        public int? count { get; set; }
        /// <summary>
        /// Children, Level, Parent and Path are also ignored in XML, but Internal is ignored only
        /// in JSON, so it still appears in XML output.
        /// </summary>
        [JsonIgnore]
        [XmlIgnore]
        public List<ProductCategory> Children { get; set; }
        [JsonIgnore]
        [XmlIgnore]
        public int Level { get; set; }
        [JsonIgnore]
        public Internal Internal { get; set; }
        /// <summary>
        /// The whole path, built from Parent.Path. Example: parent "Shoes" and name "Boots" give
        /// "Shoes\Boots"; with no parent, just "Boots".
        /// </summary>
        [JsonIgnore]
        [XmlIgnore]
        public string Path => (Parent == null ? "" : Parent.Path + "\\") + name;
        /// <summary>
        /// Parent links must not form a cycle, because Path calls itself through them.
        /// </summary>
        [JsonIgnore]
        [XmlIgnore]
        public ProductCategory Parent { get; set; }
    }
}
