using System.Xml.Serialization;

namespace tellatro.e_Sklepy.PrestaShop.Model
{
    /// <summary>
    /// A customer (resource customers); fields not named here travel in Extra.
    /// </summary>
    [XmlType(Namespace = "tellatro.e_Sklepy/PrestaShop/Model")]
    public class customer : PrestaShopEntity
    {
        public long? id { get; set; }
        public int is_guest { get; set; }
    }
}
