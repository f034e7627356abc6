using System.Xml.Serialization;

namespace tellatro.e_Sklepy.PrestaShop.Model
{
    /// <summary>
    /// An address (resource addresses); every field but the id travels in Extra.
    /// </summary>
    [XmlType(Namespace = "tellatro.e_Sklepy/PrestaShop/Model")]
    public class address : PrestaShopEntity
    {
        public long? id { get; set; }
    }
}
