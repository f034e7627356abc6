/*
 * Stock update for one product. JSON carries only the stock object, while XML writes Guid,
 * product_id and stock_id, with the ids as text.
 */
using Newtonsoft.Json;
using System.Xml.Serialization;

namespace tellatro.e_Sklepy.Shoper.Model.Product
{
    public class ProductStockForUpdateDto
    {
        [JsonIgnore]
        public string Guid { get; set; }

        [JsonIgnore]
        [XmlIgnore]
        public int? product_id { get; set; }

        [JsonIgnore]
        [XmlIgnore]
        public int? stock_id { get; set; }

        /// <summary>
        /// Text form of the id for XML: "12" sets stock_id to 12, empty text sets it to null, and
        /// non-numeric text makes int.Parse throw. The product_id wrapper below works the same way.
        /// </summary>
        [JsonIgnore]
        [XmlElement("stock_id")]
        public string StockIdAsText
        {
            get => stock_id.HasValue ? stock_id.ToString() : null;
            set => stock_id = string.IsNullOrEmpty(value) ? null : (int?)int.Parse(value);
        }

        [JsonIgnore]
        [XmlElement("product_id")]
        public string ProductIdAsText
        {
            get => product_id.HasValue ? product_id.ToString() : null;
            set => product_id = string.IsNullOrEmpty(value) ? null : (int?)int.Parse(value);
        }

        public StockForUpdateDto stock { get; set; }
    }
}
