/*
 * Binds WooCommerceGenericFactory to ProductCategory with the resource path products/categories.
 * The constructor passes the base URL and log path through unchanged.
 */
using tellatro.e_Sklepy.WooCommerce.Model.Categories;

namespace tellatro.e_Sklepy.WooCommerce.Factories
{
    public class CategoryFactory : WooCommerceGenericFactory<ProductCategory>
    {
        public CategoryFactory(string baseUrl, string logPath) :
            base(baseUrl, logPath)
        {
        }

        protected override string EntityName => "products/categories";
    }
}
