using System.Xml.Serialization;

namespace tellatro.e_Sklepy.PrestaShop.Model
{
    /// <summary>
    /// The carrier record of an order (resource order_carriers). id_order is text, as callers
    /// use it as a filter value.
    /// </summary>
    [XmlType(Namespace = "tellatro.e_Sklepy/PrestaShop/Model")]
    public class order_carrier : PrestaShopEntity
    {
        public long? id { get; set; }
        public string id_order { get; set; }
        public long? id_carrier { get; set; }
        public decimal? weight { get; set; }
        public string tracking_number { get; set; }
    }
}
