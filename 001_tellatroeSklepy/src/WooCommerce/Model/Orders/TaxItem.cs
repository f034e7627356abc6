/*
 * One tax rate's share of a line: a rate id with its total and subtotal.
 */
namespace tellatro.e_Sklepy.WooCommerce.Model.Orders
{
    public class TaxItem
    {
        public int? id { get; set; }
        public decimal? total { get; set; }
        public decimal? subtotal { get; set; }
    }
}
