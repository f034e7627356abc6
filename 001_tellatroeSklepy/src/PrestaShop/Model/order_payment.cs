using System.Xml.Serialization;

namespace tellatro.e_Sklepy.PrestaShop.Model
{
    /// <summary>
    /// A payment (resource order_payments), tied to its order by the order's reference.
    /// </summary>
    [XmlType(Namespace = "tellatro.e_Sklepy/PrestaShop/Model")]
    public class order_payment : PrestaShopEntity
    {
        public long? id { get; set; }
        public string order_reference { get; set; }
        public decimal amount { get; set; }
    }
}
