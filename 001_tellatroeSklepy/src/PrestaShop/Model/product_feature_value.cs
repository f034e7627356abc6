using System.Collections.Generic;
using System.Xml.Serialization;
using tellatro.e_Sklepy.PrestaShop.Model.AuxEntities;

namespace tellatro.e_Sklepy.PrestaShop.Model
{
    /// <summary>
    /// A value of a feature (resource product_feature_values); custom 0 makes it a predefined
    /// value that products can share.
    /// </summary>
    [XmlType(Namespace = "tellatro.e_Sklepy/PrestaShop/Model")]
    public class product_feature_value : PrestaShopEntity
    {
        public long? id { get; set; }
        public long? id_feature { get; set; }
        public int? custom { get; set; }

        [XmlArrayItem("language")]
        public List<language> value { get; set; } = new List<language>();
    }
}
