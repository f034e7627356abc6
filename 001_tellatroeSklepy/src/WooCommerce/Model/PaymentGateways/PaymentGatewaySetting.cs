/*
 * One setting of a payment gateway, with its label, type, current value, tip and placeholder.
 */
using Newtonsoft.Json;

namespace tellatro.e_Sklepy.WooCommerce.Model.PaymentGateways
{
    public class PaymentGatewaySetting
    {
        public string id { get; set; }
        public string label { get; set; }
        public string description { get; set; }
        public string type { get; set; }
        public string value { get; set; }
        /// <summary>
        /// Maps the JSON field default, which is a C# keyword; it is typed as object, so any JSON
        /// value deserializes into it.
        /// </summary>
        [JsonProperty("default")]
        public object _default { get; set; }
        public string tip { get; set; }
        public string placeholder { get; set; }
    }
}
