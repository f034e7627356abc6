/*
 * Binds WooCommerceGenericFactory to Order with the resource path orders. The constructor passes
 * the base URL and log path through unchanged.
 */
using tellatro.e_Sklepy.WooCommerce.Model.Orders;

namespace tellatro.e_Sklepy.WooCommerce.Factories
{
    public class OrderFactory : WooCommerceGenericFactory<Order>
    {
        public OrderFactory(string baseUrl, string logPath) :
                base(baseUrl, logPath)
        {
        }

        protected override string EntityName => "orders";
    }
}
