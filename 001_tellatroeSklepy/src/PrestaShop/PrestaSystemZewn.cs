/*
 * Connects the shop integration to a PrestaShop web API. The constructor builds one credentials
 * object from the store configuration and hands it to five facades, which do the remote work. Each
 * override delegates to those facades: orders are received and then updated, products are sent in
 * a fixed sequence of steps with their counts summed, and stock levels and shipping methods are
 * passed through. The connection check works differently, because it builds its own category
 * factory and does not use a facade.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using tellatro.e_Sklepy.Exceptions;
using tellatro.e_Sklepy.Helpers;
using tellatro.e_Sklepy.PrestaShop.Facades;
using tellatro.e_Sklepy.PrestaShop.Factories;
using tellatro.e_Sklepy.PrestaShop.Model;
using Soneta.Core;


namespace tellatro.e_Sklepy.PrestaShop
{
    public class PrestaSystemZewn : SystemZewn
    {
        #region Readonly
        private readonly CategoryFacade _categoryFacade;
        private readonly ProductFacade _productFacade;
        private readonly OrderFacade _orderFacade;
        private readonly ConfigurationFacade _configurationFacade;
        private readonly ManufacturerFacade _manufacturerFacade;
        #endregion Readonly
        #region PrestaSystemZewn(...)
        public PrestaSystemZewn(SystemZewnESklep system) : base(system)
        {
            Credentials = new PrestaCredentials(system.Config.Serwer.Trim('/') + "/api/", system.Config.KluczApi, string.Empty);
            // Every facade gets the same Credentials and System, so Credentials must be assigned
            // before these lines run.
            _categoryFacade = new CategoryFacade(Credentials, this.System);
            _productFacade = new ProductFacade(Credentials, this.System);
            _orderFacade = new OrderFacade(Credentials, this.System);
            _configurationFacade = new ConfigurationFacade(Credentials, this.System);
            _manufacturerFacade = new ManufacturerFacade(Credentials, this.System);
        }
        #endregion PrestaSystemZewn(...)
        #region ReceiveOrders()
        public override void ReceiveOrders()
        {
            // The list that UpdateOrders returns is discarded here; only the side effects of both
            // calls matter.
            _orderFacade.ReceiveOrders();
            _orderFacade.UpdateOrders();
        }
        #endregion ReceiveOrders()
        #region UpdateOrders()
        public override int UpdateOrders()
        {
            // AddRange adds the shipment ids to the list that UpdateOrders returned, and Distinct
            // makes an order touched by both calls count once, e.g. shipment [5,7] plus updated
            // [7,9] gives [7,9,5,7] and a result of 3.
            var shipmentOrderIds = _orderFacade.UpdateShipmentInfo();
            var updatedOrderIds = _orderFacade.UpdateOrders();
            updatedOrderIds.AddRange(shipmentOrderIds);
            return updatedOrderIds.Distinct().Count();
        }
        #endregion UpdateOrders()
        #region SendProducts()
        /// <summary>
        /// Categories, manufacturers and attributes are refreshed first, but only the last four
        /// steps add to the returned counter.
        /// </summary>
        public override ResultCounter SendProducts()
        {
            ResultCounter result = new ResultCounter();
            Trace.Write("Aktualizacja grup towarów...", "Progress");
            Thread.Sleep(50);
            _categoryFacade.UpdateCategories();
            Trace.Write("Aktualizacja listy producentów...", "Progress");
            Thread.Sleep(50);
            _manufacturerFacade.UpdateManufacturers();
            Trace.Write("Aktualizacja listy cech...", "Progress");
            Thread.Sleep(5);
            _productFacade.UpdateAttributes();
            Trace.Write("Aktualizacja towarów...", "Progress");
            Thread.Sleep(50);
            result.Update(_productFacade.UpdateProducts());
            Trace.Write("Aktualizacja zdjęć towarów...", "Progress");
            Thread.Sleep(50);
            result.Update(_productFacade.UpdateImages());
            Trace.Write("Usuwanie towarów...", "Progress");
            Thread.Sleep(50);
            result.Update(_productFacade.DeleteProducts());
            Trace.Write("Dodawanie towarów...", "Progress");
            Thread.Sleep(50);
            result.Update(_productFacade.Add());
            return result;
        }
        #endregion SendProducts()
        #region SendStockStatus()
        public override ResultCounter SendStockStatus()
        {
            Trace.Write("Wysyłanie stanów magazynowych...", "Progress");
            // Returns the stock result directly, with no other steps.
            return _productFacade.UpdateStockInfo();
        }
        #endregion SendStockStatus()

        public override bool CheckConnection()
        {
            try
            {
                // A log path is passed to the factory only when ZapisujLogi is set; otherwise an
                // empty string is passed.
                var config = CoreModule.GetInstance(this.System).Config.SklepyInternetoweSettings;
                CategoryFactory factory = new CategoryFactory(Credentials.Server, Credentials.ApiKey, Credentials.Password, (config.ZapisujLogi ? config.ŚcieżkaDoPlikuZLogami : ""));
                List<category> categories = factory.GetAll();
                // A non-null list returns true even when it is empty, and any exception, including
                // a credentials error, returns false.
                return categories != null;
            }
            catch
            {
                return false;
            }
        }

        #region GetPaymentMethods()
        public override List<PaymentMethod> GetPaymentMethods()
        {
            throw new NotImplementedException();
        }
        #endregion GetPaymentMethods()

        #region GetShippingMethods()
        /// <summary>
        /// Each shipping method's id is converted to a string and paired with its name.
        /// </summary>
        public override List<ShippingMethod> GetShippingMethods() => _configurationFacade.GetShippingMethods()
            .Select(s => new ShippingMethod(s.id.ToString(), s.name))
            .ToList();
        #endregion GetShippingMethods()

        public override List<ProductMap> GetProductsForMapping(int page, int pageSize, out int totalCount) {
            try {
                // totalCount is always reported as 0 by this method.
                totalCount = 0;
                // First() throws when a product has no names and id.Value throws when id is null;
                // Select is lazy, so these errors surface in ToList inside the try.
                var products = _productFacade.GetAllProducts(page, pageSize).Select(x => new ProductMap() {
                    ExternalName = x.name.First().Value,
                    ExternalId = x.id.Value,
                    EAN = x.ean13
                });

                return products.ToList();
            }
            catch (Exception e) {

                // Throws a new Exception whose message comes from ExceptionHelper, without the
                // original as inner exception.
                throw new Exception(ExceptionHelper.ModifyExceptionWhenWrongCredentials(e));
            }
        }
        public override Guid AddProductToTellatro(string externalId) => this._productFacade.AddProductToTellatro(externalId);
    }

}
