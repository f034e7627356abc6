/*
 * Pairs an ERP payment method (SposobZaplaty) with one of the payment methods an e-shop reports,
 * both read from the current context. The shop's list is fetched through the shop factory,
 * flattened to "code - name" strings and cached per shop symbol, so later calls for the same shop
 * skip the remote call.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Soneta.Business;
using Soneta.Core;
using Soneta.Handel;
using Soneta.Kasa;
using Soneta.Tools;
using Soneta.Types;

namespace tellatro.e_Sklepy
{
    [Caption("Powiąż...")]
    public class ConnectPayments : ContextBase
    {
        private readonly SystemZewnESklep _systemZewn;
        private readonly IShopFactory _shopFactory = new ShopFactory();
        private string _paymentMethod;
        /// <summary>
        /// Static cache keyed by shop symbol and shared by all instances; a shop's list is fetched
        /// once per process, again after a failed fetch.
        /// </summary>
        private static readonly ConcurrentDictionary<string, string[]> _paymentMethods = new ConcurrentDictionary<string, string[]>();

        [Caption("Element zewnętrzny"), Priority(2), DefaultWidth(20)]
        public string PaymentMethod
        {
            get => _paymentMethod;
            set
            {
                _paymentMethod = value;
                OnChanged();
            }
        }

        [Caption("Sposób zapłaty"), Priority(1), DefaultWidth(20)]
        public SposobZaplaty SposobZaplaty { get; }

        public ConnectPayments(Context context) : base(context)
        {
            Context.Get(out SposobZaplaty sposobZaplaty);
            Context.Get(out SystemZewnESklep systemZewn);
            SposobZaplaty = sposobZaplaty;
            _systemZewn = systemZewn;
        }

        /// <summary>
        /// Returns the cached strings for the shop's symbol when present; otherwise it builds a
        /// facade and fetches. Any exception, including one from a null facade for an unsupported
        /// shop kind, returns an empty array without caching, so the next call tries again. A
        /// method with code "COD" and name "Cash" becomes "COD - Cash".
        /// </summary>
        public object GetListPaymentMethod()
        {
            SystemZewn facade;
            if (_paymentMethods.ContainsKey(_systemZewn.Symbol)) 
                return _paymentMethods[ _systemZewn.Symbol] ;
            facade = _shopFactory.Create(_systemZewn);
            try
            {
                _paymentMethods.TryAdd(_systemZewn.Symbol, facade.GetPaymentMethods().Select(p => p.Code + " - " + p.Name).ToArray());
            }
            catch (Exception)
            {
                return new string[0] { };
            }
            return _paymentMethods[_systemZewn.Symbol];
        }
    }
}
