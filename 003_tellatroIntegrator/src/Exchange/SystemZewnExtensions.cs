using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using tellatro.Integrator.Tellatro365Service;
using Soneta.Core;

namespace tellatro.Integrator.Exchange
{
    [Soneta.Langs.TranslateIgnore()]
    public static class SystemZewnExtensions
    {
        /// <summary>Klient usługi zdalnej instancji pod adresem z konfiguracji systemu.</summary>
        public static MethodInvokerServiceClient CreateService(SystemZewn systemZewn)
        {
            var address = new Uri(systemZewn.Config.Adres);
            var binding = new BasicHttpBinding(address.Scheme == Uri.UriSchemeHttps
                ? BasicHttpSecurityMode.Transport
                : BasicHttpSecurityMode.None)
            {
                MaxReceivedMessageSize = int.MaxValue
            };
            return new MethodInvokerServiceClient(binding, new EndpointAddress(address));
        }

        /// <summary>
        /// Pobiera dane każdego elementu importu (SysZewnImpDef) wybranych systemów i zwraca zebrane błędy.
        /// Przy catchFatal błąd przerywający wymianę jednego systemu trafia do listy i wymiana przechodzi
        /// do następnego systemu; bez niego jest rzucany dalej.
        /// </summary>
        public static IEnumerable<Exception> Get(this SystemZewn[] systemyZewn, int rowCount, bool catchFatal)
        {
            var exceptions = new List<Exception>();
            foreach (var systemZewn in systemyZewn)
            {
                var service = CreateService(systemZewn);
                try
                {
                    foreach (var elemSysZewn in systemZewn.ElementySysZewn.Where(e => e.Element is SysZewnImpDef).ToList())
                    {
                        exceptions.AddRange(elemSysZewn.GetFrom(service, rowCount));
                    }
                }
                catch (FatalException e) when (catchFatal)
                {
                    exceptions.Add(e);
                }
                finally
                {
                    service.Abort();
                }
            }

            return exceptions;
        }
    }
}
