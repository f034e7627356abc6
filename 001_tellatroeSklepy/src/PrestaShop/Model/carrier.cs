using System.Xml.Serialization;

namespace tellatro.e_Sklepy.PrestaShop.Model
{
    /// <summary>
    /// A delivery method (resource carriers). Its name is not translated.
    /// </summary>
    [XmlType(Namespace = "tellatro.e_Sklepy/PrestaShop/Model")]
    public class carrier : PrestaShopEntity
    {
        public long? id { get; set; }
        public string name { get; set; }
    }
}
