/*
 * Reads single order lines from order_details, each tied to its order by a numeric id_order,
 * unlike order_carrier, which keeps id_order as text.
 */
using System.Xml.Serialization;

namespace tellatro.e_Sklepy.PrestaShop.Model
{
    /// <summary>
    /// One line of an order (resource order_details).
    /// </summary>
    [XmlType(Namespace = "tellatro.e_Sklepy/PrestaShop/Model")]
    public class order_detail : PrestaShopEntity
    {
        public long? id { get; set; }
        public long? id_order { get; set; }
        public long? product_id { get; set; }
        public long? product_attribute_id { get; set; }
        public int product_quantity { get; set; }
        /// <summary>
        /// Returned and refunded counts are int, so an empty element from the shop reads as 0.
        /// </summary>
        public int product_quantity_return { get; set; }
        public int product_quantity_refunded { get; set; }
        public decimal unit_price_tax_incl { get; set; }
        public decimal unit_price_tax_excl { get; set; }
        public decimal total_price_tax_incl { get; set; }
        public decimal total_price_tax_excl { get; set; }
    }
}
