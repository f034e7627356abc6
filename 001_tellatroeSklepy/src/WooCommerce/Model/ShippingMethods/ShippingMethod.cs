/*
 * Shipping method from the shipping_methods endpoint, with a string id, title and description.
 */
namespace tellatro.e_Sklepy.WooCommerce.Model.ShippingMethods
{
    public class ShippingMethod : IWooCommerceEntity
    {
        public string id { get; set; }
        public string title { get; set; }
        public string description { get; set; }
    }
}
