/*
 * Coupon applied to an order: its code, the discount and discount tax as nullable decimals, and
 * its own meta entries.
 */
using System.Collections.Generic;

namespace tellatro.e_Sklepy.WooCommerce.Model.Orders
{
    public class OrderCouponLine
    {
        public int? id { get; set; }
        public string code { get; set; }
        public decimal? discount { get; set; }
        public decimal? discount_tax { get; set; }
        public List<OrderMeta> meta_data { get; set; }

    }
}
