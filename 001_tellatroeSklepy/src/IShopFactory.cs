using System.Collections.Generic;
using Soneta.Core;
using Soneta.Core.Enums;

namespace tellatro.e_Sklepy
{
    /// <summary>
    /// Makes the shop client that serves an e-shop system of a supported kind.
    /// </summary>
    public interface IShopFactory
    {
        List<RodzajESklepu> SupportedSystems { get; }

        SystemZewn Create(SystemZewnESklep systemZewn);
    }
}
