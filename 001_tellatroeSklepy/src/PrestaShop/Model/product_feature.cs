/*
 * Defines a feature whose name languages set the languages of the values FeateresDictionary
 * creates; AuxEntities.product_feature is a separate type, named associated_product_feature in
 * XML.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using tellatro.e_Sklepy.PrestaShop.Model.AuxEntities;

namespace tellatro.e_Sklepy.PrestaShop.Model
{
    /// <summary>
    /// A feature definition (resource product_features), e.g. "Kolor".
    /// </summary>
    [XmlType(Namespace = "tellatro.e_Sklepy/PrestaShop/Model")]
    public class product_feature : PrestaShopEntity
    {
        public long? id { get; set; }

        [XmlArrayItem("language")]
        public List<language> name { get; set; } = new List<language>();
    }
}
