/*
 * Parcel record for an order; order_id and shipping_id are plain ints, so they are sent as 0 when
 * unset.
 */
using System;

namespace tellatro.e_Sklepy.Shoper.Model.Orders
{
    [Serializable]
    public class Parcel : IShoperFactoryEntity
    {
        public string shipping_code { get; set; }

        public string sent { get; set; }

        public int order_id { get; set; }

        public int shipping_id { get; set; }
    }
}
