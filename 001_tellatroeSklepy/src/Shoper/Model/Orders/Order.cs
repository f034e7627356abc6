/*
 * An order as read from the API. Property names match the JSON fields directly, and
 * XmlElement(IsNullable = true) makes XmlSerializer write nil elements for nulls instead of
 * leaving them out.
 */
using System.Xml.Serialization;
using tellatro.e_Sklepy.Shoper.Model.Product;
using Newtonsoft.Json;

namespace tellatro.e_Sklepy.Shoper.Model.Orders
{
    /// <summary>
    /// http://developers.shoper.pl/developers/api/rest/orders
    /// </summary>
    #pragma warning disable 1591
    public class Order: IShoperFactoryEntity
    {
        /// <summary>
        /// This field is not nullable, so a missing value deserializes to 0.
        /// </summary>
        public int order_id { get; set; }

        [XmlElement(IsNullable = true)]
        public int? user_id { get; set; }

        [XmlElement(IsNullable = true)]
        public int? order_group_id { get; set; }

        [XmlElement(IsNullable = true)]
        public string code { get; set; }

        [XmlElement(IsNullable = true)]
        public string ext_code { get; set; }

        /// <summary>
        /// The date arrives as text and is not parsed here.
        /// </summary>
        [XmlElement(IsNullable = true)]
        public string date { get; set; }

        [XmlElement(IsNullable = true)]
        public string notes { get; set; }

        [XmlElement(IsNullable = true)]
        public string password { get; set; }

        [XmlElement(IsNullable = true)]
        public string currency_code { get; set; }

        [XmlElement(IsNullable = true)]
        public string currency_exchange { get; set; }

        [XmlElement(IsNullable = true)]
        public string lang { get; set; }

        /// <summary>
        /// OrderFactory.GetAllOrders filters on this field, once for each configured status.
        /// </summary>
        [XmlElement(IsNullable = true)]
        public int? status_id { get; set; }

        /// <summary>
        /// Nullable like the other ids, so a missing value is written as nil rather than 0.
        /// </summary>
        [XmlElement(IsNullable = true)]
        public int? shipping_id { get; set; }

        /// <summary>
        /// Can be matched against the PaymentId values that PaymentFactory lists.
        /// </summary>
        [XmlElement(IsNullable = true)]
        public int? payment_id { get; set; }
    }
}
