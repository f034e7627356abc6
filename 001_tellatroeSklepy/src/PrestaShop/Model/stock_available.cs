using System.Xml.Serialization;

namespace tellatro.e_Sklepy.PrestaShop.Model
{
    /// <summary>
    /// The stock of a product (id_product_attribute 0) or of one of its combinations (resource
    /// stock_availables).
    /// </summary>
    [XmlType(Namespace = "tellatro.e_Sklepy/PrestaShop/Model")]
    public class stock_available : PrestaShopEntity
    {
        public long? id { get; set; }
        public long? id_product { get; set; }
        public long id_product_attribute { get; set; }
        public int quantity { get; set; }
        public int depends_on_stock { get; set; }
        public int out_of_stock { get; set; }
    }
}
