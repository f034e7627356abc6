/*
 * Fetches the shipping methods Magento returns for one cart, using a client built from the shop's
 * credentials, its store view ("default" when blank) and the core module's logging settings.
 */
using Soneta.Core;

namespace tellatro.e_Sklepy.Magento
{
    class ShipmentMethodsRequest
    {
        readonly MagentoSystemZewn _magentoSystemZewn;
        readonly CoreModule coreModule;

        public ShipmentMethodsRequest(MagentoSystemZewn magentoSystemZewn)
        {
            _magentoSystemZewn = magentoSystemZewn;
            coreModule = CoreModule.GetInstance(magentoSystemZewn.System);
        }



        public QuoteShippingMethodManagementV1GetListResponse ReceiveShippingMethods()
        {
            var client =
                ClientFactory<quoteShippingMethodManagementV1PortTypeClient, quoteShippingMethodManagementV1PortType>
                    .Create(_magentoSystemZewn.Credentials,
                        string.IsNullOrWhiteSpace(_magentoSystemZewn.System.Config.NazwaWidokuSklepu)
                            ? "default"
                            : _magentoSystemZewn.System.Config.NazwaWidokuSklepu, coreModule.Config.SklepyInternetoweSettings.ZapisujLogi, coreModule.Config.SklepyInternetoweSettings.ŚcieżkaDoPlikuZLogami);

            // The cart id is a fixed value, not taken from any order, so the list always reflects
            // that one cart on the server.
            var request = new QuoteShippingMethodManagementV1GetListRequest()
            {
                cartId = 49
            };
            return client.quoteShippingMethodManagementV1GetList(request);
        }
    }
}
