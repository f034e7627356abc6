/*
 * Minimal product record with a nullable id, an EAN and translations keyed by string; translations
 * are read and written through TranslationsConverter for Translation.
 */
using tellatro.e_Sklepy.Helpers;
using tellatro.e_Sklepy.Shoper.Model.Converters;
using Newtonsoft.Json;
using System.Xml.Serialization;

namespace tellatro.e_Sklepy.Shoper.Model.Product
{
    public class ProductForMappingDto : IShoperFactoryEntity
    {
        [XmlElement(IsNullable = true)]
        public int? product_id { get; set; }

        public string ean { get; set; }

        [JsonConverter(typeof(TranslationsConverter<Translation>))]
        public SerializableDictionary<string, Translation> translations { get; set; }
    }
}
