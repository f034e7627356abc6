/*
 * Binds the stock_availables resource to stock_available records, one per product and combination,
 * against which stock_available_proxy rows from the integrator are matched.
 */
using tellatro.e_Sklepy.PrestaShop.Model;

namespace tellatro.e_Sklepy.PrestaShop.Factories
{
    /// <summary>
    /// Resource stock_availables, filtered by id_product.
    /// </summary>
    public class StockAvailableFactory : PrestaEntityFactory<stock_available>
    {
        public StockAvailableFactory(string baseUrl, string account, string password, string logPath)
            : base(baseUrl, account, password, logPath, "stock_availables", "stock_available")
        {
        }
    }
}
