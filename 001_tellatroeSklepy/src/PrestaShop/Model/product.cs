using System.Collections.Generic;
using System.Xml.Serialization;
using tellatro.e_Sklepy.PrestaShop.Model.AuxEntities;

namespace tellatro.e_Sklepy.PrestaShop.Model
{
    /// <summary>
    /// A product (resource products). Every member is nullable: the ERP's version of a product is
    /// merged into the shop's one by copying only the members it sets. state "1" marks a finished
    /// product rather than a draft.
    /// </summary>
    [XmlType(Namespace = "tellatro.e_Sklepy/PrestaShop/Model")]
    public class product : PrestaShopEntity
    {
        public long? id { get; set; }
        public long? id_manufacturer { get; set; }
        public long? id_category_default { get; set; }
        public long? id_default_image { get; set; }
        public long? id_tax_rules_group { get; set; }
        public string reference { get; set; }
        public string ean13 { get; set; }
        public decimal? price { get; set; }
        public decimal? wholesale_price { get; set; }
        public decimal? weight { get; set; }
        public int? active { get; set; }
        public string state { get; set; }
        public int? available_for_order { get; set; }
        public int? show_price { get; set; }
        public int? minimal_quantity { get; set; }

        [XmlArrayItem("language")]
        public List<language> name { get; set; }

        [XmlArrayItem("language")]
        public List<language> description { get; set; }

        [XmlArrayItem("language")]
        public List<language> description_short { get; set; }

        [XmlArrayItem("language")]
        public List<language> link_rewrite { get; set; }

        public AssociationsProduct associations { get; set; }
    }
}
