/*
 * Holds only the string id of an order to be updated.
 */
namespace tellatro.e_Sklepy.Shoper.Model.Orders
{
    public class OrdersForUpdate
    {
        public string Id { get; set; }
    }
}
