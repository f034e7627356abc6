/*
 * Pairs one order with its product lines; neither property has serialization attributes.
 */
namespace tellatro.e_Sklepy.Shoper.Model
{
    using System.Collections.Generic;
    using tellatro.e_Sklepy.Shoper.Model.Orders;

    public class OrderResponse
    {
        public Order Order { get; set; }

        public List<OrderProduct> OrderProducts { get; set; }
    }
}
