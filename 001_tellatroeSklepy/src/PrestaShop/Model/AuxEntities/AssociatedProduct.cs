using System.Xml.Serialization;

namespace tellatro.e_Sklepy.PrestaShop.Model.AuxEntities
{
    /// <summary>
    /// An accessory of a product (&lt;accessories&gt;&lt;product&gt;); named apart from Model.product.
    /// </summary>
    [XmlType(Namespace = "tellatro.e_Sklepy/PrestaShop/Model")]
    public class AssociatedProduct
    {
        public long id { get; set; }
    }
}
