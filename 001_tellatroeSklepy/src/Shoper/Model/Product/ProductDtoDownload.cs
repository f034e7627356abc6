/*
 * Product as read back from the shop: the ProductDto fields plus product_id, which here is part of
 * the JSON. The JSON attributes value never fills the typed attributes dictionary directly. It
 * lands in attributesValue, whose setter rebuilds the dictionary, while XML uses only the typed
 * dictionary.
 */
namespace tellatro.e_Sklepy.Shoper.Model.Product
{
    using tellatro.e_Sklepy.Helpers;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Xml.Serialization;

    public class ProductDtoDownload : IShoperFactoryEntity
    {
        public int? product_id { get; set; }

        [DefaultValue("")]
        public string producer_id { get; set; }

        [DefaultValue("")]
        public string other_price { get; set; }

        [DefaultValue("")]
        public string pkwiu { get; set; }

        [DefaultValue("")]
        public string unit_id { get; set; }

        [DefaultValue("")]
        public string dimension_w { get; set; }

        [DefaultValue("")]
        public string dimension_h { get; set; }

        [DefaultValue("")]
        public string dimension_l { get; set; }

        [DefaultValue("")]
        public string vol_weight { get; set; }

        [DefaultValue("")]
        public string unit_price_calculation { get; set; }

        [XmlElement(IsNullable = true)]
        public int? category_id { get; set; }

        public List<int> categories { get; set; }

        public string code { get; set; }

        [DefaultValue("")]
        public string ean { get; set; }

        public bool? is_product_of_day { get; set; }

        [JsonIgnore]
        [XmlArray(IsNullable = true)]
        public List<ImageRequestDto> Images { get; set; }

        public StockForCreationDto stock { get; set; }

        public SerializableDictionary<string, TranslationForCreationDto> translations { get; set; } = new SerializableDictionary<string, TranslationForCreationDto>();

        [XmlElement(IsNullable = true)]
        [JsonIgnore]
        public SerializableDictionary<int, SerializableDictionary<int, string>> attributes { get; set; }

        /// <summary>
        /// The raw token is kept so the getter returns exactly what was set.
        /// </summary>
        private JToken _attributesValue;

        [XmlIgnore]
        [JsonProperty("attributes")]
        public JToken attributesValue
        {
            get => _attributesValue;
            set
            {
                _attributesValue = value;
                // Reset on every set, so values from an earlier token never remain.
                attributes = new SerializableDictionary<int, SerializableDictionary<int, string>>();

                // An array token, such as [], leaves the dictionary empty; converting an array to
                // a dictionary would fail.
                if (_attributesValue.Type == JTokenType.Array)
                    return;

                // Keys must be numeric text to become int keys. For example,
                // {"3":{"7":"red"},"5":[]} gives attributes[3] = {7:"red"} and an empty
                // attributes[5].
                var dict = _attributesValue.ToObject<SerializableDictionary<int, JToken>>();

                foreach (int key in dict.Keys)
                {
                    var group = dict[key];

                    // Any group that is not an object still gets an empty entry, so every outer
                    // key is kept.
                    if (group.Type == JTokenType.Object)
                        attributes.Add(key, group.ToObject<SerializableDictionary<int, string>>());
                    else attributes.Add(key, new SerializableDictionary<int, string>());
                }

            }
        }
    }
}
