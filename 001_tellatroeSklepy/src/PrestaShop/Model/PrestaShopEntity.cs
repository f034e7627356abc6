using System.Xml;
using System.Xml.Serialization;

namespace tellatro.e_Sklepy.PrestaShop.Model
{
    /// <summary>
    /// Base of the webservice entities. Fields of a resource that the model does not name are kept
    /// in Extra when read, so an entity fetched and sent back with PUT loses none of them.
    /// </summary>
    [XmlType(Namespace = "tellatro.e_Sklepy/PrestaShop/Model")]
    public abstract class PrestaShopEntity
    {
        /// <summary>
        /// A field rather than a property, so that property copying and the RestSharp
        /// deserializer leave it alone.
        /// </summary>
        [XmlAnyElement]
        public XmlElement[] Extra;
    }
}
