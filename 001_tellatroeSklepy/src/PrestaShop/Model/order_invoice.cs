/*
 * Holds an invoice's product and paid totals, without and with tax, tied to its order by id_order.
 */
using System.Xml.Serialization;

namespace tellatro.e_Sklepy.PrestaShop.Model
{
    /// <summary>
    /// The invoice of an order (resource order_invoices).
    /// </summary>
    [XmlType(Namespace = "tellatro.e_Sklepy/PrestaShop/Model")]
    public class order_invoice : PrestaShopEntity
    {
        public long? id { get; set; }
        public long? id_order { get; set; }
        /// <summary>
        /// Totals are non-nullable decimals, so each one is always written, as 0 when unset.
        /// </summary>
        public decimal total_products { get; set; }
        public decimal total_products_wt { get; set; }
        public decimal total_paid_tax_excl { get; set; }
        public decimal total_paid_tax_incl { get; set; }
    }
}
