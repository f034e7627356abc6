/*
 * Status change for one order; order_id goes into the URL and is left out of the JSON body.
 */
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace tellatro.e_Sklepy.Shoper.Model.Orders
{
    public class UpdateOrderDto
    {
        [XmlElement(IsNullable = true)]
        public int? status_id { get; set; }

        [JsonIgnore]
        public string order_id { get; set; }
    }
}
