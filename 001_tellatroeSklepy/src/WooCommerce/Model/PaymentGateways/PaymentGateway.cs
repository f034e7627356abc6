/*
 * Payment gateway as read from the payment_gateways endpoint, with its title, description, a
 * string order, a nullable enabled flag and a map from string keys to PaymentGatewaySetting
 * entries.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace tellatro.e_Sklepy.WooCommerce.Model.PaymentGateways
{
    public class PaymentGateway : IWooCommerceEntity
    {
        public string id { get; set; }
        public string title { get; set; }
        public string description { get; set; }
        public string order { get; set; }
        public bool? enabled { get; set; }
        public string method_title { get; set; }
        public string method_description { get; set; }
        public Dictionary<string, PaymentGatewaySetting> settings { get; set; }
    }
}
