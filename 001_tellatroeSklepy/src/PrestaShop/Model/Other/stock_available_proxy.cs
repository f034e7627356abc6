using System.Xml.Serialization;

namespace tellatro.e_Sklepy.PrestaShop.Model.Other
{
    /// <summary>
    /// A stock level from an integrator row (&lt;stock_available&gt;), matched to the shop's
    /// record by product and combination (0 for the product itself).
    /// </summary>
    [XmlRoot("stock_available")]
    public class stock_available_proxy
    {
        public long id_product { get; set; }
        public long id_product_attribute { get; set; }
        public int quantity { get; set; }
        public int depends_on_stock { get; set; }
        public int out_of_stock { get; set; }
    }
}
