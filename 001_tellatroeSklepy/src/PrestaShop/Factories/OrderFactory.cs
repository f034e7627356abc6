/*
 * Reads, lists, creates, updates and deletes orders through the inherited webservice calls.
 */
using tellatro.e_Sklepy.PrestaShop.Model;

namespace tellatro.e_Sklepy.PrestaShop.Factories
{
    /// <summary>
    /// Resource orders.
    /// </summary>
    public class OrderFactory : PrestaEntityFactory<order>
    {
        /// <summary>
        /// "orders" forms request paths; "order" names each XML element read or written.
        /// </summary>
        public OrderFactory(string baseUrl, string account, string password, string logPath)
            : base(baseUrl, account, password, logPath, "orders", "order")
        {
        }
    }
}
