/*
 * Shipping name and address of an order as plain strings; these are the fields of OrderBilling
 * without email and phone.
 */
namespace tellatro.e_Sklepy.WooCommerce.Model.Orders
{
    public class OrderShipping
    {
        public string first_name { get; set; }
        public string last_name { get; set; }
        public string company { get; set; }
        public string address_1 { get; set; }
        public string address_2 { get; set; }
        public string city { get; set; }
        public string state { get; set; }
        public string postcode { get; set; }
        public string country { get; set; }

    }
}
