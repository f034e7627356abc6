using System.Xml.Serialization;

namespace tellatro.e_Sklepy.PrestaShop.Model.AuxEntities
{
    /// <summary>
    /// A feature of a product with its chosen value (&lt;product_features&gt;&lt;product_feature&gt;).
    /// </summary>
    [XmlType("associated_product_feature", Namespace = "tellatro.e_Sklepy/PrestaShop/Model")]
    public class product_feature
    {
        public long id { get; set; }
        public long id_feature_value { get; set; }
    }
}
