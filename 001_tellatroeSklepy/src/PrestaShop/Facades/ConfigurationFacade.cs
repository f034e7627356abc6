/*
 * Gives callers the shop's carrier list, using web-service factories built from the given
 * credentials and the base class log path.
 */
using System;
using System.Collections.Generic;
using tellatro.e_Sklepy.Helpers;
using tellatro.e_Sklepy.PrestaShop.Factories;
using tellatro.e_Sklepy.PrestaShop.Model;
using Soneta.Core;

namespace tellatro.e_Sklepy.PrestaShop.Facades
{
    public class ConfigurationFacade : FacadeBase
    {
        private readonly CarrierFactory _carrierFactory;
        private readonly ConfigurationFactory _configurationFactory;

        public ConfigurationFacade(ICredentials credentials, SystemZewnESklep system) : base(credentials, system)
        {
            _carrierFactory =
                new CarrierFactory(credentials.Server, credentials.ApiKey, credentials.Password, LogPath);
            _configurationFactory = new ConfigurationFactory(credentials.Server, credentials.ApiKey,
                credentials.Password,
                LogPath);
        }

        /// <summary>
        /// Any failure is rethrown as a plain Exception whose message ExceptionHelper builds from
        /// the caught one. The original exception is not attached as an inner exception.
        /// </summary>
        public List<carrier> GetShippingMethods()
        {
            try
            {
                return _carrierFactory.GetAll();
            }
            catch (Exception e)
            {
                throw new Exception(ExceptionHelper.ModifyExceptionWhenWrongCredentials(e));
            }
        }
    }
}
