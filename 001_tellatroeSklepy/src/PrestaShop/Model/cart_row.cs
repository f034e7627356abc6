/*
 * Describes one cart line by product, product attribute, delivery address ids and quantity,
 * serialized as XML under the model namespace.
 */
using System.Xml.Serialization;


namespace tellatro.e_Sklepy.PrestaShop.Model
{
    [XmlType(Namespace = "tellatro.e_Sklepy/PrestaShop/Model")]
    public class cart_row : PrestaShopEntity
    {
        public long? id_product { get; set; }
        public long? id_product_attribute { get; set; }
        public long? id_address_delivery { get; set; }
        public int quantity { get; set; }
    }
}
