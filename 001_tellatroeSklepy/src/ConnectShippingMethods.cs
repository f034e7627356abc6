using System;
using System.Collections.Generic;
using System.Linq;
using Soneta.Business;
using Soneta.Business.Db;
using Soneta.Core;
using Soneta.Tools;
using Soneta.Types;

namespace tellatro.e_Sklepy
{
    /// <summary>
    /// Maps a delivery method to a shop's shipping method code.
    /// </summary>
    [Caption("Powiąż...")]
    public class ConnectShippingMethods : ContextBase
    {
        /// <summary>
        /// Static cache keyed by shop symbol, shared across instances and kept for the process
        /// lifetime.
        /// </summary>
        private static readonly Dictionary<string, string[]> ShippingMethods = new Dictionary<string, string[]>();

        private readonly SystemZewnESklep _systemZewn;
        private string _shippingMethod;
        
        [Caption("Sposób dostawy")]
        [DefaultWidth(20), Priority(1)]
        public DictionaryItem SposobDostawy { get; }
        
        [Caption("Element zewnętrzny")]
        [DefaultWidth(20), Priority(2)]
        public string ShippingMethod
        {
            get => _shippingMethod;
            set
            {
                _shippingMethod = value;
                OnChanged();
            }
        }

        private readonly IShopFactory _shopFactory = new ShopFactory();

        public ConnectShippingMethods(Context context) : base(context)
        {
            context.Get(out DictionaryItem sposobDostawy);
            context.Get(out SystemZewnESklep systemZewn);
            SposobDostawy = sposobDostawy;
            _systemZewn = systemZewn;
        }

        public object GetListShippingMethod()
        {
            if (ShippingMethods.ContainsKey(_systemZewn.Symbol))
                return ShippingMethods[_systemZewn.Symbol];

            var system = _shopFactory.Create(_systemZewn);

            try
            {
                // A failed fetch caches an empty list, so that shop shows no methods until the
                // process restarts.
                ShippingMethods.Add(_systemZewn.Symbol,
                    system.GetShippingMethods().Select(p => p.Code + " - " + p.Name).ToArray());
            }
            catch (Exception)
            {
                ShippingMethods.Add(_systemZewn.Symbol, new string[] { });
            }

            return ShippingMethods[_systemZewn.Symbol];
        }
    }
}
