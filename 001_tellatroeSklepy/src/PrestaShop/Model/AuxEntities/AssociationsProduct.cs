using System.Collections.Generic;
using System.Xml.Serialization;

namespace tellatro.e_Sklepy.PrestaShop.Model.AuxEntities
{
    /// <summary>
    /// The &lt;associations&gt; of a product. An empty list is sent as an empty element, which
    /// clears that association in the shop.
    /// </summary>
    [XmlType(Namespace = "tellatro.e_Sklepy/PrestaShop/Model")]
    public class AssociationsProduct
    {
        [XmlArrayItem("category")]
        public List<AssociatedCategory> categories { get; set; } = new List<AssociatedCategory>();

        [XmlArrayItem("image")]
        public List<Image> images { get; set; } = new List<Image>();

        [XmlArrayItem("product_feature")]
        public List<product_feature> product_features { get; set; } = new List<product_feature>();

        [XmlArrayItem("product")]
        public List<AssociatedProduct> accessories { get; set; } = new List<AssociatedProduct>();

        [XmlArrayItem("combination")]
        public List<combination> combinations { get; set; } = new List<combination>();
    }
}
