/*
 * Reads and writes order_carrier records through the inherited webservice calls.
 */
using tellatro.e_Sklepy.PrestaShop.Model;

namespace tellatro.e_Sklepy.PrestaShop.Factories
{
    /// <summary>
    /// Resource order_carriers, filtered by id_order.
    /// </summary>
    public class OrderCarrierFactory : PrestaEntityFactory<order_carrier>
    {
        /// <summary>
        /// Filtering by id_order sends filter[id_order]=[id]; a response without matches gives an
        /// empty list.
        /// </summary>
        public OrderCarrierFactory(string baseUrl, string account, string password, string logPath)
            : base(baseUrl, account, password, logPath, "order_carriers", "order_carrier")
        {
        }
    }
}
