/*
 * Shipping charge of an order: method title, method id and instance id, nullable totals, a
 * per-rate tax breakdown and meta entries.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace tellatro.e_Sklepy.WooCommerce.Model.Orders
{
    public class OrderShippingLine
    {
        public int? id { get; set; }
        public string method_title { get; set; }
        public string method_id { get; set; }
        public string instance_id { get; set; }
        public decimal? total { get; set; }
        public decimal? total_tax { get; set; }
        public List<TaxItem> taxes { get; set; }
        public List<OrderMeta> meta_data { get; set; }
    }
}
