/*
 * Product payload that redeclares every ProductDto member with new, so each name exists twice.
 * Code typed as SingleProductDto reads and writes these properties, code typed as ProductDto reads
 * and writes the base ones, and the two sets never share values. The redeclared members keep the
 * base attributes, except attributes, whose type becomes object.
 */
using tellatro.e_Sklepy.Helpers;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace tellatro.e_Sklepy.Shoper.Model.Product
{
    public class SingleProductDto : ProductDto
    {
        [DefaultValue("")]
        public new string producer_id { get; set; }

        [DefaultValue("")]
        public new string other_price { get; set; }

        [DefaultValue("")]
        public new string pkwiu { get; set; }

        [DefaultValue("")]
        public new string unit_id { get; set; }

        [DefaultValue("")]
        public new string dimension_w { get; set; }

        [DefaultValue("")]
        public new string dimension_h { get; set; }

        [DefaultValue("")]
        public new string dimension_l { get; set; }

        [DefaultValue("")]
        public new string vol_weight { get; set; }

        [DefaultValue("")]
        public new string unit_price_calculation { get; set; }

        [XmlElement(IsNullable = true)]
        public new int? category_id { get; set; }

        public new List<int> categories { get; set; }

        public new string code { get; set; }

        [DefaultValue("")]
        public new string ean { get; set; }

        public new bool? is_product_of_day { get; set; }

        /// <summary>
        /// Jako product_id jest używane ID w systemie zewnętrznym, użyte w przypadku dodawania produktu do sklepu.
        /// Post product wymaga Product ID, ale Put tego członka już nie używa.
        /// </summary>
        [JsonIgnore]
        public new int? product_id { get; set; }

        [JsonIgnore]
        [XmlArray(IsNullable = true)]
        public new List<ImageRequestDto> Images { get; set; }

        public new StockForCreationDto stock { get; set; }

        /// <summary>
        /// Typed as object so any JSON shape fits; Newtonsoft stores an object or array here as a
        /// JToken.
        /// </summary>
        [XmlElement(IsNullable = true)]
        public new object attributes { get; set; }

        /// <summary>
        /// Its own empty dictionary, separate from the base translations.
        /// </summary>
        public new SerializableDictionary<string, TranslationForCreationDto> translations { get; set; } = new SerializableDictionary<string, TranslationForCreationDto>();
    }
    
}
