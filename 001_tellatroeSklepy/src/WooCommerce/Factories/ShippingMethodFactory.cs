/*
 * Binds WooCommerceGenericFactory to the model's ShippingMethod with the resource path
 * shipping_methods. The constructor passes the base URL and log path through unchanged.
 */
using tellatro.e_Sklepy.WooCommerce.Model.ShippingMethods;

namespace tellatro.e_Sklepy.WooCommerce.Factories
{
    public class ShippingMethodFactory : WooCommerceGenericFactory<Model.ShippingMethods.ShippingMethod>
    {
        public ShippingMethodFactory(string baseUrl, string logPath) :
            base(baseUrl, logPath)
        {
        }

        protected override string EntityName => "shipping_methods";
    }
}
