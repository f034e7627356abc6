/*
 * Reads, lists, creates, updates and deletes carriers through the inherited webservice calls.
 */
using tellatro.e_Sklepy.PrestaShop.Model;

namespace tellatro.e_Sklepy.PrestaShop.Factories
{
    /// <summary>
    /// Resource carriers.
    /// </summary>
    public class CarrierFactory : PrestaEntityFactory<carrier>
    {
        /// <summary>
        /// "carriers" forms request paths; "carrier" names each XML element read or written.
        /// </summary>
        public CarrierFactory(string baseUrl, string account, string password, string logPath)
            : base(baseUrl, account, password, logPath, "carriers", "carrier")
        {
        }
    }
}
