/*
 * Image entity that carries only a numeric id and is XML-serialized under the model namespace.
 */
using System.Xml.Serialization;

namespace tellatro.e_Sklepy.PrestaShop.Model
{
    [XmlType(Namespace = "tellatro.e_Sklepy/PrestaShop/Model")]
    public class image : PrestaShopEntity
    {
        public long id { get; set; }
    }
}
