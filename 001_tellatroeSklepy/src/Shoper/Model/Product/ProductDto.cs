/*
 * Product payload for the shop, written to JSON by Newtonsoft and to XML by XmlSerializer. Most
 * descriptive fields are strings with an empty DefaultValue, and ids and flags are nullable.
 * attributes maps int keys to strings, and translations maps string keys to
 * TranslationForCreationDto. product_id and Images are left out of JSON but stay in XML.
 */
namespace tellatro.e_Sklepy.Shoper.Model.Product
{
    using tellatro.e_Sklepy.Helpers;
    using Newtonsoft.Json;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Xml.Serialization;

    public class ProductDto : IShoperFactoryEntity
    {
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

        /// <summary>
        /// IsNullable makes XmlSerializer write a null category as an xsi:nil element rather than
        /// drop it.
        /// </summary>
        [XmlElement(IsNullable = true)]
        public int? category_id { get; set; }

        public List<int> categories { get; set; }

        public string code { get; set; }

        [DefaultValue("")]
        public string ean { get; set; }

        public bool? is_product_of_day { get; set; }

        /// <summary>
        /// Jako product_id jest używane ID w systemie zewnętrznym, użyte w przypadku dodawania produktu do sklepu.
        /// Post product wymaga Product ID, ale Put tego członka już nie używa.
        /// </summary>
        [JsonIgnore]
        public int? product_id { get; set; }

        /// <summary>
        /// When Images is null, XML still gets an element for it, marked nil.
        /// </summary>
        [JsonIgnore]
        [XmlArray(IsNullable = true)]
        public List<ImageRequestDto> Images { get; set; }

        public StockForCreationDto stock { get; set; }

        [XmlElement(IsNullable = true)]
        public SerializableDictionary<int, string> attributes { get; set; }

        /// <summary>
        /// Starts empty so translations can be added without a null check.
        /// </summary>
        public SerializableDictionary<string, TranslationForCreationDto> translations { get; set; } = new SerializableDictionary<string, TranslationForCreationDto>();
    }
}
