/*
 * Fee line of an order with its tax class and status, nullable totals, a per-rate tax breakdown in
 * taxes, and its own meta entries.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace tellatro.e_Sklepy.WooCommerce.Model.Orders
{
    public class OrderFeeLine
    {
        public int? id { get; set; }
        public string name { get; set; }
        public string tax_class { get; set; }
        public string tax_status { get; set; }
        public decimal? total { get; set; }
        public decimal? total_tax { get; set; }
        public List<TaxItem> taxes { get; set; }
        public List<OrderMeta> meta_data { get; set; }
    }
}
