/*
 * Adapts one e-shop configuration to the SystemZewn operations by forwarding each call to a facade
 * for products, orders, categories or shop configuration. The constructor builds a single
 * credentials object from the configuration, and all four facades share it together with the shop
 * row. SendProducts runs a fixed sequence of steps and adds their counts into one ResultCounter.
 * ReceiveOrders fetches orders and then runs the status update.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using tellatro.e_Sklepy.Helpers;
using tellatro.e_Sklepy.WooCommerce.Factories;
using tellatro.e_Sklepy.WooCommerce.Facades;
using tellatro.e_Sklepy.WooCommerce.Model;
using Soneta.Core;

namespace tellatro.e_Sklepy.WooCommerce
{
    public class WooCommerceSystemZewn : SystemZewn
    {
        private readonly ProductFacade productFacade;
        private readonly OrderFacade orderFacade;
        private readonly CategoryFacade categoryFacade;
        private readonly ConfigurationFacade configurationFacade;

        public WooCommerceSystemZewn(SystemZewnESklep system) : base(system)
        {
            Credentials = new WooCommerceCredentials(system.Config.Serwer.Trim('/'), system.Config.KluczApi, system.Config.HasloApi);
            productFacade = new ProductFacade(Credentials, system);
            orderFacade = new OrderFacade(Credentials, system);
            categoryFacade = new CategoryFacade(Credentials, system);
            configurationFacade = new ConfigurationFacade(Credentials, system);
        }

        public override Guid AddProductToTellatro(string externalId)
        {
            return productFacade.AddProductToTellatro(externalId);
        }

        /// <summary>
        /// Returns true only when fetching categories with the stored credentials gives a non-null
        /// list; any exception is swallowed and reported as false.
        /// </summary>
        public override bool CheckConnection()
        {
            bool ok = false;
            try
            {
                var settings = CoreModule.GetInstance(System).Config.SklepyInternetoweSettings;
                // Uses a new CategoryFactory instead of the facade. Its log path is the configured
                // log file when ZapisujLogi is set, otherwise an empty string.
                CategoryFactory categoryFactory = new CategoryFactory(Credentials.Server, settings.ZapisujLogi ? settings.ŚcieżkaDoPlikuZLogami : "");
                List<Model.Categories.ProductCategory> categories = categoryFactory.GetAll(Credentials.User, Credentials.Password);
                ok = categories != null;
            }
            catch
            {
            }
            return ok;
        }

        public override List<PaymentMethod> GetPaymentMethods()
        {
            // Gateway ids are converted to strings to build the PaymentMethod entries.
            return configurationFacade.GetAllPaymentGateways().Select(p => new PaymentMethod(p.id.ToString(), p.method_title)).ToList();
        }

        public override List<ProductMap> GetProductsForMapping(int page, int pageSize, out int totalCount)
        {
            List<ProductMap> productsMaps;
            try
            {
                // totalCount is reported as 0 whatever number of products the page returns.
                totalCount = 0;
                productsMaps =
                        productFacade.GetAllProducts(page, pageSize)
                            .Select((x) => new ProductMap{ExternalId = x.id, ExternalName = x.name, EAN = x.global_unique_id}).ToList();
            }
            catch (Exception ex)
            {
                // Any failure is rethrown as a new Exception that carries only the message text
                // built by the helper.
                throw new Exception(ExceptionHelper.ModifyExceptionWhenWrongCredentials(ex));
            }

            return productsMaps;
        }

        public override List<ShippingMethod> GetShippingMethods()
        {
            return configurationFacade.GetAllShippingMethods().Select(m => new ShippingMethod(m.id, m.title)).ToList();
        }

        public override ResultCounter SendProducts()
        {
            ResultCounter output = new ResultCounter();

            // Runs deletes, categories, attributes, adds, product updates and images, in that
            // order. Only deletes, adds, updates and images add to the counter. Trace messages
            // with category "Progress" supply progress text, and the short sleeps pause between
            // steps.
            Trace.Write("Usuwanie towarów...", "Progress");
            Thread.Sleep(50);
            output.Update(this.productFacade.DeleteProducts());

            Trace.Write("Aktualizacja grup towarów...", "Progress");
            Thread.Sleep(50);
            this.categoryFacade.UpdateCategories();

            Trace.Write("Aktualizacja listy cech...", "Progress");
            Thread.Sleep(5);
            this.productFacade.UpdateAttributes();

            Trace.Write("Dodawanie towarów...", "Progress");
            Thread.Sleep(50);
            output.Update(this.productFacade.Add());

            Trace.Write("Aktualizacja towarów...", "Progress");
            Thread.Sleep(50);
            output.Update(this.productFacade.UpdateProducts("Update"));

            Trace.Write("Aktualizacja zdjęć towarów...", "Progress");
            Thread.Sleep(50);
            output.Update(this.productFacade.UpdateImages());

            return output;
        }

        public override ResultCounter SendStockStatus()
        {
            return this.productFacade.UpdateStockInfo();
        }

        public override void ReceiveOrders()
        {
            // Status updates run straight after receiving, and the count UpdateOrders returns is
            // dropped here.
            this.orderFacade.ReceiveOrders();
            this.UpdateOrders();
        }

        public override int UpdateOrders()
        {
            return orderFacade.UpdateOrders();
        }
    }
}
