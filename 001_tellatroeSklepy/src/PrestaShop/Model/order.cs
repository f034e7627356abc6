/*
 * Carries an order's ids, reference and totals; DownloadOrderRequestModel pairs it with the
 * customer and the addresses that its id_address fields point to.
 */
using System.Xml.Serialization;
using tellatro.e_Sklepy.PrestaShop.Model.AuxEntities;

namespace tellatro.e_Sklepy.PrestaShop.Model
{
    /// <summary>
    /// An order (resource orders) with its rows under associations. Fields not named here travel
    /// in Extra.
    /// </summary>
    [XmlType(Namespace = "tellatro.e_Sklepy/PrestaShop/Model")]
    public class order : PrestaShopEntity
    {
        public long? id { get; set; }
        public long? id_address_delivery { get; set; }
        public long? id_address_invoice { get; set; }
        public long? id_customer { get; set; }
        public long? current_state { get; set; }
        /// <summary>
        /// order_payment records point back to an order through this reference, not through its id.
        /// </summary>
        public string reference { get; set; }
        public decimal total_paid_tax_incl { get; set; }
        public decimal total_paid_tax_excl { get; set; }
        public decimal total_products { get; set; }
        public decimal total_products_wt { get; set; }
        public decimal total_shipping_tax_incl { get; set; }
        public decimal total_shipping_tax_excl { get; set; }
        /// <summary>
        /// Stays null when the order has no rows: the empty order_rows element is dropped on read,
        /// which leaves associations empty, so it is dropped too.
        /// </summary>
        public AssociationsOrder associations { get; set; }
    }
}
