/*
 * Binds WooCommerceGenericFactory to ProductAttribute with the resource path products/attributes.
 * The constructor passes the base URL and log path through unchanged.
 */
using tellatro.e_Sklepy.WooCommerce.Model.Products;

namespace tellatro.e_Sklepy.WooCommerce.Factories
{
    public class ProductAttributeFactory : WooCommerceGenericFactory<ProductAttribute>
    {
        public ProductAttributeFactory(string baseUrl, string logPath) :
            base(baseUrl, logPath)
        {
        }

        protected override string EntityName => "products/attributes";
    }
}
