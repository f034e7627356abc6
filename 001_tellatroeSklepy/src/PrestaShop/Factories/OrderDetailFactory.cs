using tellatro.e_Sklepy.PrestaShop.Model;

namespace tellatro.e_Sklepy.PrestaShop.Factories
{
    /// <summary>
    /// Resource order_details, filtered by id_order, product_id and product_attribute_id.
    /// </summary>
    public class OrderDetailFactory : PrestaEntityFactory<order_detail>
    {
        public OrderDetailFactory(string baseUrl, string account, string password, string logPath)
            : base(baseUrl, account, password, logPath, "order_details", "order_detail")
        {
        }
    }
}
