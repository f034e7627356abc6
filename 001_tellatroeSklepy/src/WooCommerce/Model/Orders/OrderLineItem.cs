/*
 * One product row of an order: product and variation ids, quantity, tax class, subtotal and total
 * each with its tax, a per-rate tax breakdown, meta entries, SKU and price.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace tellatro.e_Sklepy.WooCommerce.Model.Orders
{
    public class OrderLineItem
    {
        public int? id { get; set; }
        public string name { get; set; }
        public int? product_id { get; set; }
        public int? variation_id { get; set; }
        /// <summary>
        /// quantity is a nullable decimal, so fractional quantities deserialize without error.
        /// </summary>
        public decimal? quantity { get; set; }
        public string tax_class { get; set; }
        public decimal? subtotal { get; set; }
        public decimal? subtotal_tax { get; set; }
        public decimal? total { get; set; }
        public decimal? total_tax { get; set; }
        public List<TaxItem> taxes { get; set; }
        public List<OrderMeta> meta_data { get; set; }
        public string sku { get; set; }
        public decimal? price { get; set; }

    }
}
