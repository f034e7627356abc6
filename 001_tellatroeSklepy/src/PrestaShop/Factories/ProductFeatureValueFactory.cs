/*
 * Serves feature values per feature: FeateresDictionary reads them once with GetByFilter on
 * id_feature, keeps them, and creates any missing value through Add with custom 0.
 */
using tellatro.e_Sklepy.PrestaShop.Model;

namespace tellatro.e_Sklepy.PrestaShop.Factories
{
    /// <summary>
    /// Resource product_feature_values, filtered by id_feature.
    /// </summary>
    public class ProductFeatureValueFactory : PrestaEntityFactory<product_feature_value>
    {
        public ProductFeatureValueFactory(string baseUrl, string account, string password, string logPath)
            : base(baseUrl, account, password, logPath, "product_feature_values", "product_feature_value")
        {
        }
    }
}
