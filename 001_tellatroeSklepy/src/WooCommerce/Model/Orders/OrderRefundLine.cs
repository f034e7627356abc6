/*
 * Refund entry of an order, with a nullable id, a reason and a nullable decimal total.
 */
namespace tellatro.e_Sklepy.WooCommerce.Model.Orders
{
    public class OrderRefundLine
    {
        public int? id { get; set; }
        public string reason { get; set; }
        protected object totalValue { get; set; }
        public decimal? total { get; set; }
    }
}
