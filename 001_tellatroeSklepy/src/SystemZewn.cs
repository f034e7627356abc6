/*
 * Abstract base for one e-shop connection. Each subclass implements order import and update,
 * product and stock sending, the connection check, payment and shipping method lists, and product
 * mapping for the SystemZewnESklep record it wraps.
 */
using System;
using System.Collections.Generic;
using Soneta.Core;

namespace tellatro.e_Sklepy
{
    public abstract class SystemZewn
    {
        public ICredentials Credentials { get; set; }

        public SystemZewnESklep System { get; }
        private bool _isSelected;

        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                // Setting IsSelected raises InvokeChanged on the system's session so views
                // refresh. When System is null, the notification is skipped.
                _isSelected = value;
                System?.Session.InvokeChanged();
            }
        }

        protected SystemZewn(SystemZewnESklep system)
        {
            System = system;
        }

        public abstract void ReceiveOrders();

        public abstract int UpdateOrders();

        public abstract ResultCounter SendProducts();

        public abstract ResultCounter SendStockStatus();

        public abstract bool CheckConnection();

        public abstract List<PaymentMethod> GetPaymentMethods();

        public abstract List<ShippingMethod> GetShippingMethods();

        public abstract List<ProductMap> GetProductsForMapping(int page, int pageSize, out int totalCount);

        public abstract Guid AddProductToTellatro(string externalId);
    }
}
