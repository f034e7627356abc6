/*
 * A shipping method's id and name, as listed by ShippingFactory.
 */
using Newtonsoft.Json;

namespace tellatro.e_Sklepy.Shoper.Model.Common
{
    public class ShippingDto : IShoperFactoryEntity
    {
        [JsonProperty("shipping_id")]
        public int ShippingId { get; set; }
        [JsonProperty("name")]
        public string Name { get; set; }
    }
}
