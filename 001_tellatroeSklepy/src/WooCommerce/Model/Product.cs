using System.Collections.Generic;
using System.Xml.Serialization;

namespace tellatro.e_Sklepy.WooCommerce.Model
{
    /// <summary>
    /// A product as the REST API reads and writes it, and as the integrator exchanges it (root
    /// element "Product"). variation_id is set only when the row is a variation of product id.
    /// </summary>
    [XmlRoot("Product")]
    public class Product : IWooCommerceEntity
    {
        public string id { get; set; }
        public string name { get; set; }
        public string sku { get; set; }
        public string regular_price { get; set; }
        /// <summary>GTIN, UPC, EAN or ISBN.</summary>
        public string global_unique_id { get; set; }
        public bool? manage_stock { get; set; }
        public int? stock_quantity { get; set; }
        public string variation_id { get; set; }
        public List<int> variations { get; set; }
        public List<ProductImage> images { get; set; }
        public List<ProductAttributeLine> attributes { get; set; }
        public List<ProductCategoryLine> categories { get; set; }
        public List<ProductDefaultAttribute> default_attributes { get; set; }
        public List<ProductTagLine> tags { get; set; }
        public List<int> cross_sell_ids { get; set; }
        public List<int> grouped_products { get; set; }
        public List<ProductMeta> meta_data { get; set; }
        public List<int> upsell_ids { get; set; }
        public List<int> related_ids { get; set; }
    }
}
