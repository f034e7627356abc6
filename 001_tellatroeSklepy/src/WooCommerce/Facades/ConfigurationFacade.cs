/*
 * Reads the shop's payment gateways and shipping methods through two factories built on the
 * credentials' server URL. Each getter makes a single SpecifiedGet call, so with the defaults it
 * returns only page 1 with up to 50 entries. Failures are rethrown with a message adjusted by
 * ExceptionHelper for wrong credentials, keeping the original exception as the inner one.
 */
using tellatro.e_Sklepy.Helpers;
using tellatro.e_Sklepy.WooCommerce.Factories;
using tellatro.e_Sklepy.WooCommerce.Model.PaymentGateways;
using tellatro.e_Sklepy.WooCommerce.Model.ShippingMethods;
using Soneta.Business;
using Soneta.Core;
using System;
using System.Security.Cryptography;

namespace tellatro.e_Sklepy.WooCommerce.Facades
{
    public class ConfigurationFacade : FacadeBase
    {
        private readonly PaymentGatewayFactory paymentGatewayFactory;
        private readonly ShippingMethodFactory shippingMethodFactory;

        public ConfigurationFacade(ICredentials credentials, SystemZewnESklep system)
            : base(credentials, system)
        {
            paymentGatewayFactory = new PaymentGatewayFactory(credentials.Server, LogPath);
            shippingMethodFactory = new ShippingMethodFactory(credentials.Server, LogPath);
        }

        public System.Collections.Generic.List<tellatro.e_Sklepy.WooCommerce.Model.PaymentGateways.PaymentGateway> GetAllPaymentGateways()
        {
            try
            {
                // The list type is passed as the type argument because the endpoint returns a JSON
                // array.
                return paymentGatewayFactory.SpecifiedGet<System.Collections.Generic.List<PaymentGateway>>(Credentials.User, Credentials.Password);
            }
            catch (Exception e)
            {
                throw new Exception(ExceptionHelper.ModifyExceptionWhenWrongCredentials(e), e);
            }
        }

        public System.Collections.Generic.List<tellatro.e_Sklepy.WooCommerce.Model.ShippingMethods.ShippingMethod> GetAllShippingMethods()
        {
            try
            {
                return shippingMethodFactory.SpecifiedGet<System.Collections.Generic.List<Model.ShippingMethods.ShippingMethod>>(Credentials.User, Credentials.Password);
            }
            catch (Exception e)
            {
                throw new Exception(ExceptionHelper.ModifyExceptionWhenWrongCredentials(e), e);
            }
        }
    }
}
