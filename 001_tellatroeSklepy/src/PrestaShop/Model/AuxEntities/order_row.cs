/*
 * One line of an order as the orders resource nests it, with product ids, quantity and unit
 * prices.
 */
using System.Xml.Serialization;

namespace tellatro.e_Sklepy.PrestaShop.Model.AuxEntities
{
    /// <summary>
    /// One row of an order as listed in its associations.
    /// </summary>
    [XmlType(Namespace = "tellatro.e_Sklepy/PrestaShop/Model")]
    public class order_row
    {
        /// <summary>
        /// Ids are nullable, so an empty element dropped on read leaves null rather than 0, while
        /// product_quantity and the prices fall back to 0.
        /// </summary>
        public long? id { get; set; }
        public long? product_id { get; set; }
        public long? product_attribute_id { get; set; }
        public int product_quantity { get; set; }
        public string product_name { get; set; }
        public string product_reference { get; set; }
        public string product_ean13 { get; set; }
        public decimal product_price { get; set; }
        public decimal unit_price_tax_incl { get; set; }
        public decimal unit_price_tax_excl { get; set; }
    }
}
