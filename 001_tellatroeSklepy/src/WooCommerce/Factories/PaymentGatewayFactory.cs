/*
 * Binds WooCommerceGenericFactory to PaymentGateway with the resource path payment_gateways. The
 * constructor passes the base URL and log path through unchanged.
 */
using tellatro.e_Sklepy.WooCommerce.Model.PaymentGateways;

namespace tellatro.e_Sklepy.WooCommerce.Factories
{
    public class PaymentGatewayFactory : WooCommerceGenericFactory<PaymentGateway>
    {
        public PaymentGatewayFactory(string baseUrl, string logPath) :
            base(baseUrl, logPath)
        {
        }

        protected override string EntityName => "payment_gateways";
    }
}
