using System.Xml.Serialization;

namespace tellatro.e_Sklepy.PrestaShop.Model
{
    /// <summary>
    /// A manufacturer (resource manufacturers). Internal names the ERP's producer and is never
    /// sent to the shop.
    /// </summary>
    [XmlType(Namespace = "tellatro.e_Sklepy/PrestaShop/Model")]
    public class manufacturer : PrestaShopEntity
    {
        public long? id { get; set; }
        public string name { get; set; }
        public int? active { get; set; }

        [XmlIgnore]
        public InternalProducer Internal { get; set; }
    }
}
