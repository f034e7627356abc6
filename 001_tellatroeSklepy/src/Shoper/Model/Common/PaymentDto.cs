/*
 * A payment method's id and name, as listed by PaymentFactory.
 */
using Newtonsoft.Json;

namespace tellatro.e_Sklepy.Shoper.Model.Common
{
    public class PaymentDto : IShoperFactoryEntity
    {
        [JsonProperty("payment_id")]
        public int PaymentId { get; set; }
        [JsonProperty("name")]
        public string Name { get; set; }
    }
}
