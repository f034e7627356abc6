/*
 * Exposes the store's shipping and payment methods, each call getting a fresh access token from
 * the auth factory and passing it to the matching REST factory.
 */
using System.Collections.Generic;
using Soneta.Core;
using tellatro.e_Sklepy.Shoper.Factories;
using tellatro.e_Sklepy.Shoper.Model;
using tellatro.e_Sklepy.Shoper.Model.Common;

namespace tellatro.e_Sklepy.Shoper.Facades
{
    public class ConfigurationFacade : FacadeBase
    {
        private readonly AuthFactory _authFactory;
        private readonly ShippingFactory _shippingFactory;
        private readonly PaymentFactory _paymentFactory;

        public ConfigurationFacade(ICredentials credentials, SystemZewnESklep system) : base(credentials, system)
        {
            // All three factories log to the base class LogPath.
            _authFactory = new AuthFactory(Credentials.Server, credentials.User,
                credentials.Password, LogPath);

            _shippingFactory = new ShippingFactory(Credentials.Server, LogPath);
            _paymentFactory = new PaymentFactory(Credentials.Server, LogPath);
        }

        /// <summary>
        /// Results are returned as the factory produces them; nothing is cached here.
        /// </summary>
        public IEnumerable<ShippingDto> GetShippingMethods()
        {
            return _shippingFactory.GetAllShippings(_authFactory.GetAccessToken().AccessToken);
        }
        
        public IEnumerable<PaymentDto> GetPaymentMethods()
        {
            return _paymentFactory.GetAllPayments(_authFactory.GetAccessToken().AccessToken);
        }
    }
}
