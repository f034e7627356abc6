/*
 * Binds the product_features resource to product_feature entities, which FeateresDictionary
 * receives and reads for each feature's id and name languages.
 */
using tellatro.e_Sklepy.PrestaShop.Model;

namespace tellatro.e_Sklepy.PrestaShop.Factories
{
    /// <summary>
    /// Resource product_features (feature definitions).
    /// </summary>
    public class ProductFeatureFactory : PrestaEntityFactory<product_feature>
    {
        public ProductFeatureFactory(string baseUrl, string account, string password, string logPath)
            : base(baseUrl, account, password, logPath, "product_features", "product_feature")
        {
        }
    }
}
