/*
 * Connects the e-shop integration to the Shoper REST API by overriding SystemZewn operations and
 * passing each one to a facade built from one shared set of credentials. Receiving orders also
 * runs the order update pass. Sending products runs a fixed sequence of steps and sums their
 * counts in one ResultCounter. ReceiveOrders, SendProducts and SendStockStatus finish by resetting
 * the static ShoperApiHelper.CallsCount to 0.
 */
using Soneta.Core;

namespace tellatro.e_Sklepy.Shoper
{
    using tellatro.e_Sklepy.Shoper.Facades;
    using tellatro.e_Sklepy.Shoper.Factories;
    using tellatro.e_Sklepy.Shoper.Model;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using System.Threading;

    public class ShoperSystemZewn : SystemZewn
    {
        private readonly OrderFacade _orderFacade;
        private readonly AuthFactory _authFactory;
        private readonly CategoryFacade _categoryFacade;
        private readonly ProductFacade _productFacade;
        private readonly ConfigurationFacade _configurationFacade;
        private readonly ProducerFacade _producerFacade;

        public ShoperSystemZewn(SystemZewnESklep system) : base(system)
        {
            // Trim removes slashes at both ends before "/webapi/rest/" is added, so "shop/" and
            // "shop" both become "shop/webapi/rest/".
            Credentials = new ShoperCredentials(
                system.Config.Serwer.Trim('/') + "/webapi/rest/",
                system.Config.Login,
                system.Config.Haslo);

            _orderFacade = new OrderFacade(Credentials, System);
            // Built from the same credentials plus an empty string; only CheckConnection uses it.
            _authFactory = new AuthFactory(Credentials.Server, Credentials.User, Credentials.Password, "");
            _categoryFacade = new CategoryFacade(Credentials, System);
            _productFacade = new ProductFacade(Credentials, System);
            _configurationFacade = new ConfigurationFacade(Credentials, System);
            _producerFacade = new ProducerFacade(Credentials, System);
        }

        public override void ReceiveOrders()
        {
            _orderFacade.ReceiveOrders();
            // Order updates run right after receiving in the same call, and their returned count
            // is discarded.
            UpdateOrders();

            ShoperApiHelper.CallsCount = 0;
        }

        public override int UpdateOrders()
        {
            // The two lists are merged, and Distinct drops repeats by the element type's equality.
            // For example, 3 shipped and 4 updated orders, with 1 in both, give 6.
            var shippedOrders = _orderFacade.UpdateShipmentInfo();
            var orders = _orderFacade.UpdateOrders();
            orders.AddRange(shippedOrders);

            return orders.Distinct().Count();
        }

        public override ResultCounter SendProducts()
        {
            // Only deletions, additions, product updates and image updates add to the result. The
            // category, producer and attribute steps run for their effect alone, before any
            // products are added.
            var result = new ResultCounter();

            Trace.Write("Usuwanie towarów...", "Progress");
            Thread.Sleep(50);
            result.Update(_productFacade.DeleteProducts());

            Trace.Write("Aktualizacja grup towarów...", "Progress");
            Thread.Sleep(50);
            _categoryFacade.UpdateCategories();

            Trace.Write("Aktualizacja listy producentów...", "Progress");
            Thread.Sleep(50);
            _producerFacade.UpdateProducers();

            Trace.Write("Aktualizacja listy cech...", "Progress");
            Thread.Sleep(5);
            _productFacade.UpdateAttributes();

            Trace.Write("Dodawanie towarów...", "Progress");
            Thread.Sleep(50);
            result.Update(_productFacade.Add());

            Trace.Write("Aktualizacja towarów...", "Progress");
            Thread.Sleep(50);
            result.Update(_productFacade.UpdateProducts());

            Trace.Write("Aktualizacja zdjęć towarów...", "Progress");
            Thread.Sleep(50);
            result.Update(_productFacade.UpdateImages());

            ShoperApiHelper.CallsCount = 0;

            return result;
        }

        public override ResultCounter SendStockStatus()
        {
            Trace.Write("Wysyłanie stanów magazynowych...", "Progress");

            var result = _productFacade.UpdateStockInfo();

            ShoperApiHelper.CallsCount = 0;

            return result;
        }

        public override bool CheckConnection()
        {
            try
            {
                // A null token and any exception both count as no connection.
                return _authFactory.GetAccessToken() != null;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Numeric ids become strings for the PaymentMethod and ShippingMethod records.
        /// </summary>
        public override List<PaymentMethod> GetPaymentMethods() => _configurationFacade.GetPaymentMethods().Select(p => new PaymentMethod(p.PaymentId.ToString(), p.Name)).ToList();

        public override List<ShippingMethod> GetShippingMethods() => _configurationFacade.GetShippingMethods().Select(s => new ShippingMethod(s.ShippingId.ToString(), s.Name)).ToList(); 

        public override List<ProductMap> GetProductsForMapping(int page, int pageSize, out int totalCount)
        {
            // Paging values pass straight to the facade, which also sets totalCount. The name
            // comes from the first translation, so First() throws if a product has none.
            return _productFacade.GetAllProducts(page, pageSize, out totalCount)
                .Select(x => new ProductMap
                {
                    ExternalId = x.product_id,
                    ExternalName = x.translations.First().Value.name,
                    EAN = x.ean
                }).ToList();
        }

        public override Guid AddProductToTellatro(string externalId) => _productFacade.AddProductToTellatro(externalId);
    }
}
