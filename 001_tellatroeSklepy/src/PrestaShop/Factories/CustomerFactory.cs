/*
 * Reads, lists, creates, updates and deletes customers through the inherited webservice calls.
 */
using tellatro.e_Sklepy.PrestaShop.Model;

namespace tellatro.e_Sklepy.PrestaShop.Factories
{
    /// <summary>
    /// Resource customers.
    /// </summary>
    public class CustomerFactory : PrestaEntityFactory<customer>
    {
        /// <summary>
        /// "customers" forms request paths; "customer" names each XML element read or written.
        /// </summary>
        public CustomerFactory(string baseUrl, string account, string password, string logPath)
            : base(baseUrl, account, password, logPath, "customers", "customer")
        {
        }
    }
}
