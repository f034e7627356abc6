/*
 * Fetches the payment methods Magento returns for one cart, using a client built from the shop's
 * credentials, its store view ("default" when blank) and the core module's logging settings.
 */
using Soneta.Core;

namespace tellatro.e_Sklepy.Magento
{
    class PaymentMethodsRequest
    {
        readonly MagentoSystemZewn _magentoSystemZewn;
        readonly CoreModule coreModule;

        public PaymentMethodsRequest(MagentoSystemZewn magentoSystemZewn)
        {
            _magentoSystemZewn = magentoSystemZewn;
            coreModule = CoreModule.GetInstance(magentoSystemZewn.System);
        }



        public QuotePaymentMethodManagementV1GetListResponse ReceivePaymentMethods()
        {
            var client =
                ClientFactory<quotePaymentMethodManagementV1PortTypeClient, quotePaymentMethodManagementV1PortType>
                    .Create(_magentoSystemZewn.Credentials,
                        string.IsNullOrWhiteSpace(_magentoSystemZewn.System.Config.NazwaWidokuSklepu)
                            ? "default"
                            : _magentoSystemZewn.System.Config.NazwaWidokuSklepu, coreModule.Config.SklepyInternetoweSettings.ZapisujLogi, coreModule.Config.SklepyInternetoweSettings.ŚcieżkaDoPlikuZLogami);

            // The cart id is a fixed value, not taken from any order, so the list always reflects
            // that one cart on the server.
            var request = new QuotePaymentMethodManagementV1GetListRequest()
            {
                cartId = 1
            };
            return client.quotePaymentMethodManagementV1GetList(request);
        }
    }
}
