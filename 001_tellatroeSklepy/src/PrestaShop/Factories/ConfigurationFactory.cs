/*
 * Reads, lists, creates, updates and deletes configuration entries through the inherited
 * webservice calls.
 */
using tellatro.e_Sklepy.PrestaShop.Model;

namespace tellatro.e_Sklepy.PrestaShop.Factories
{
    /// <summary>
    /// Resource configurations, usually filtered by name.
    /// </summary>
    public class ConfigurationFactory : PrestaEntityFactory<configuration>
    {
        /// <summary>
        /// A filter such as name=X is sent as filter[name]=[X] together with display=full.
        /// </summary>
        public ConfigurationFactory(string baseUrl, string account, string password, string logPath)
            : base(baseUrl, account, password, logPath, "configurations", "configuration")
        {
        }
    }
}
