/*
 * Reads, lists, creates, updates and deletes addresses through the inherited webservice calls.
 */
using tellatro.e_Sklepy.PrestaShop.Model;

namespace tellatro.e_Sklepy.PrestaShop.Factories
{
    /// <summary>
    /// Resource addresses.
    /// </summary>
    public class AddressFactory : PrestaEntityFactory<address>
    {
        /// <summary>
        /// "addresses" forms request paths; "address" names each XML element read or written.
        /// </summary>
        public AddressFactory(string baseUrl, string account, string password, string logPath)
            : base(baseUrl, account, password, logPath, "addresses", "address")
        {
        }
    }
}
