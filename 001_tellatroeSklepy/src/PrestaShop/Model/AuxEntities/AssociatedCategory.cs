using System.Xml.Serialization;

namespace tellatro.e_Sklepy.PrestaShop.Model.AuxEntities
{
    /// <summary>
    /// A category of a product (&lt;categories&gt;&lt;category&gt;); named apart from Model.category,
    /// since both namespaces are imported together.
    /// </summary>
    [XmlType(Namespace = "tellatro.e_Sklepy/PrestaShop/Model")]
    public class AssociatedCategory
    {
        public long id { get; set; }
    }
}
