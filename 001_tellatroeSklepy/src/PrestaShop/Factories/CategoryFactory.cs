/*
 * Reads, lists, creates, updates and deletes categories through the inherited webservice calls.
 */
using tellatro.e_Sklepy.PrestaShop.Model;

namespace tellatro.e_Sklepy.PrestaShop.Factories
{
    /// <summary>
    /// Resource categories.
    /// </summary>
    public class CategoryFactory : PrestaEntityFactory<category>
    {
        /// <summary>
        /// "categories" forms request paths; "category" names each XML element read or written.
        /// </summary>
        public CategoryFactory(string baseUrl, string account, string password, string logPath)
            : base(baseUrl, account, password, logPath, "categories", "category")
        {
        }
    }
}
