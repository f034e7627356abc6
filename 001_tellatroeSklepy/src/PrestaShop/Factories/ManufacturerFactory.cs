/*
 * Reads, lists, creates, updates and deletes manufacturers through the inherited webservice calls.
 */
using tellatro.e_Sklepy.PrestaShop.Model;

namespace tellatro.e_Sklepy.PrestaShop.Factories
{
    /// <summary>
    /// Resource manufacturers.
    /// </summary>
    public class ManufacturerFactory : PrestaEntityFactory<manufacturer>
    {
        /// <summary>
        /// "manufacturers" forms request paths; "manufacturer" names each XML element read or
        /// written.
        /// </summary>
        public ManufacturerFactory(string baseUrl, string account, string password, string logPath)
            : base(baseUrl, account, password, logPath, "manufacturers", "manufacturer")
        {
        }
    }
}
