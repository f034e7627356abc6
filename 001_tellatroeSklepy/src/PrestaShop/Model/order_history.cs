using System.Xml.Serialization;

namespace tellatro.e_Sklepy.PrestaShop.Model
{
    /// <summary>
    /// A status change of an order (resource order_histories); adding one sets the order's
    /// current state.
    /// </summary>
    [XmlType(Namespace = "tellatro.e_Sklepy/PrestaShop/Model")]
    public class order_history : PrestaShopEntity
    {
        public long? id { get; set; }
        public long? id_order { get; set; }
        public long? id_order_state { get; set; }
        public string date_add { get; set; }
    }
}
