/*
 * Collects the e-shop integrations that can be used: external systems that are not blocked, are of
 * e-shop type and have a configured kind the factory supports, each wrapped by the factory. This
 * is done once, in the constructor.
 */
using System.Collections.Generic;
using System.Linq;
using Soneta.Business;
using Soneta.Core;
using Soneta.Types;

namespace tellatro.e_Sklepy
{
    [Caption("e-Sklepy")]
    public class ExternalSystems
    {
        private readonly Session _session;
        private readonly IShopFactory _shopFactory = new ShopFactory();

        public List<SystemZewn> SystemZewns { get; set; }

        public ExternalSystems(Session session)
        {
            _session = session;
            SystemZewns = GetSystemZewns();
        }

        private List<SystemZewn> GetSystemZewns()
        {
            CoreModule co = CoreModule.GetInstance(_session);

            return co.SystemyZewn
                .Cast<Soneta.Core.SystemZewn>()
                .Where(systemZewn => !systemZewn.Blokada)
                .Where(systemZewn => systemZewn.Typ == TypSystemuZewn.ESklep)
                .Select(systemZewn => (SystemZewnESklep) systemZewn)
                .Where(shop => _shopFactory.SupportedSystems.Contains(shop.Config.Rodzaj))
                .Select(shop => _shopFactory.Create(shop))
                .ToList();
        }
    }
}
