/*
 * An order as read from or sent to the orders endpoint. Amounts are nullable decimals and times
 * are nullable DateTime values. Billing, shipping and the lists of items, taxes, shipping, fees,
 * coupons and refunds use nested types, and meta_data holds key/value extras. vat_number reads one
 * of those extras by key and is itself left out of the JSON.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace tellatro.e_Sklepy.WooCommerce.Model.Orders
{
    public class Order : IWooCommerceEntity
    {
        /// <summary>
        /// The key that vat_number looks for in meta_data; the match uses string.Equals, so it is
        /// exact and case-sensitive.
        /// </summary>
        public const string VatNumberMetaName = "vat_number";

        public string id { get; set; }
        public string parent_id { get; set; }
        public string number { get; set; }
        public string order_key { get; set; }
        public string created_via { get; set; }
        public string version { get; set; }
        public string status { get; set; }
        public string currency { get; set; }
        /// <summary>
        /// Local and GMT timestamps are kept as separate nullable fields.
        /// </summary>
        public DateTime? date_created { get; set; }
        public DateTime? date_created_gmt { get; set; }
        public DateTime? date_modified { get; set; }
        public DateTime? date_modified_gmt { get; set; }
        /// <summary>
        /// Because the amounts are nullable, a field missing from the response stays null instead
        /// of becoming zero.
        /// </summary>
        public decimal? discount_total { get; set; }
        public decimal? discount_tax { get; set; }
        public decimal? shipping_total { get; set; }
        public decimal? shipping_tax { get; set; }
        public decimal? cart_tax { get; set; }
        public decimal? total { get; set; }
        public decimal? total_tax { get; set; }
        public bool? prices_include_tax { get; set; }
        public int? customer_id { get; set; }
        public string customer_ip_address { get; set; }
        public string customer_user_agent { get; set; }
        public string customer_note { get; set; }
        public OrderBilling billing { get; set; }
        public OrderShipping shipping { get; set; }
        public string payment_method { get; set; }
        public string payment_method_title { get; set; }
        public string transaction_id { get; set; }
        public DateTime? date_paid { get; set; }
        public DateTime? date_paid_gmt { get; set; }
        public DateTime? date_completed { get; set; }
        public DateTime? date_completed_gmt { get; set; }
        public string cart_hash { get; set; }
        public List<OrderMeta> meta_data { get; set; }
        public List<OrderLineItem> line_items { get; set; }
        public List<OrderTaxLine> tax_lines { get; set; }
        public List<OrderShippingLine> shipping_lines { get; set; }
        public List<OrderFeeLine> fee_lines { get; set; }
        public List<OrderCouponLine> coupon_lines { get; set; }
        public List<OrderRefundLine> refunds { get; set; }
        public bool? set_paid { get; set; }
        /// <summary>
        /// Read-only view of the "vat_number" meta entry, kept out of order JSON by JsonIgnore.
        /// Returns an empty string when meta_data is null, has no entry with that key or its value
        /// is null.
        /// </summary>
        [JsonIgnore]
        public string vat_number
        {
            get
            {
                // When keys repeat, the first match wins; for example, two vat_number entries
                // return the value of the first one.
                if (meta_data != null && meta_data.Any(x => x != null && x.key.Equals(VatNumberMetaName)))
                {
                    var orderMeta = meta_data.First(x => x != null && x.key.Equals(VatNumberMetaName));
                    // The value is turned into text with ToString, so a non-string value such as a
                    // number comes back in its default text form.
                    return orderMeta.value?.ToString() ?? string.Empty;
                }
                else
                    return string.Empty;
            }
        }
    }
}
