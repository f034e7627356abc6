/*
 * Image payload with optional product and image ids, a name, file and content strings, and a
 * default flag.
 */
using System.Xml.Serialization;

namespace tellatro.e_Sklepy.Shoper.Model.Product
{
    public class ImageRequestDto : IShoperFactoryEntity
    {
        /// <summary>
        /// With IsNullable, a null id is written to XML as an xsi:nil element instead of being
        /// dropped.
        /// </summary>
        [XmlElement(IsNullable = true)]
        public int? product_id { get; set; }
        [XmlElement(IsNullable = true)]
        public int? gfx_id { get; set; }
        public string name { get; set; }
        public string file { get; set; }
        public string content { get; set; }
        /// <summary>
        /// The @ escape allows the keyword as a property name; the XML element is named default.
        /// </summary>
        [XmlElement(ElementName = "default")]
        public bool @default { get; set; }
    }
}
