using System.Xml.Serialization;

namespace tellatro.e_Sklepy.PrestaShop.Model
{
    /// <summary>
    /// A shop setting (resource configurations), e.g. PS_LANG_DEFAULT.
    /// </summary>
    [XmlType(Namespace = "tellatro.e_Sklepy/PrestaShop/Model")]
    public class configuration : PrestaShopEntity
    {
        public long? id { get; set; }
        public string name { get; set; }
        public string value { get; set; }
    }
}
