/*
 * Form context that links a delivery-method dictionary item with a shipping method of an e-shop.
 * The delivery item and the shop come from the context. The shop's list of shipping methods is
 * fetched once per shop symbol and kept in a static dictionary shared by every instance.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Soneta.Business;
using Soneta.Business.Db;
using Soneta.Core;
using Soneta.Tools;
using Soneta.Types;

namespace tellatro.e_Sklepy
{
    [Caption("Powiąż...")]
    public class ConnectShippingMethods : ContextBase
    {
        /// <summary>
        /// Keyed by shop Symbol; each entry holds "Code - Name" texts and stays cached for the life
        /// of the process.
        /// </summary>
        private static readonly ConcurrentDictionary<string, string[]> ShippingMethods = new ConcurrentDictionary<string, string[]>();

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
                // Raises OnChanged after storing the value so the form sees the new selection.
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

            // A shop client is created only when the symbol is not cached yet.
            var system = _shopFactory.Create(_systemZewn);

            try
            {
                // A failed fetch shows an empty list and is not cached, so the next opening asks
                // the shop again.
                ShippingMethods.TryAdd(_systemZewn.Symbol,
                    system.GetShippingMethods().Select(p => p.Code + " - " + p.Name).ToArray());
            }
            catch (Exception)
            {
                return new string[] { };
            }

            return ShippingMethods[_systemZewn.Symbol];
        }
    }
}
