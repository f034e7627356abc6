/*
 * Tax rate summary of an order: rate code, id and label, whether the rate is compound, the tax on
 * items and on shipping, and meta entries.
 */
using System.Collections.Generic;

namespace tellatro.e_Sklepy.WooCommerce.Model.Orders
{
    public class OrderTaxLine
    {
        public string id { get; set; }
        public string rate_code { get; set; }
        public string rate_id { get; set; }
        public string label { get; set; }
        public bool? compound { get; set; }
        public decimal? tax_total { get; set; }
        public decimal? shipping_tax_total { get; set; }
        public List<OrderMeta> meta_data { get; set; }
    }
}
