/*
 * One line of an order, as listed from order-products. Every field is a string, including numeric
 * ones such as price and quantity, so callers must parse them.
 */
using System;

namespace tellatro.e_Sklepy.Shoper.Model.Orders
{
    /// <summary>
    /// Marked Serializable so that runtime serializers accept it.
    /// </summary>
    [Serializable]
    public class OrderProduct: IShoperFactoryEntity
    {
        public string id { get; set; }

        public string order_id { get; set; }

        public string product_id { get; set; }

        public string stock_id { get; set; }

        public string price { get; set; }

        public string discount_perc { get; set; }

        public string quantity { get; set; }

        public string delivery_time { get; set; }

        public string name { get; set; }

        public string code { get; set; }

        public string pkwiu { get; set; }

        public string tax { get; set; }

        public string tax_value { get; set; }

        public string unit { get; set; }

        public string option { get; set; }

        public string unit_fp { get; set; }

        public string weight { get; set; }

        public string type { get; set; }
    }
}
