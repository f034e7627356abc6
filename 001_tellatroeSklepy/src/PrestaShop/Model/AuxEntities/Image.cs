using System.Xml.Serialization;

namespace tellatro.e_Sklepy.PrestaShop.Model.AuxEntities
{
    /// <summary>
    /// An image of a product (&lt;images&gt;&lt;image&gt;).
    /// </summary>
    [XmlType(Namespace = "tellatro.e_Sklepy/PrestaShop/Model")]
    public class Image
    {
        public long id { get; set; }
    }
}
