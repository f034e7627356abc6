using tellatro.e_Sklepy.PrestaShop.Model;

namespace tellatro.e_Sklepy.PrestaShop.Factories
{
    /// <summary>
    /// Resource products. manufacturer_name and quantity come with a product but the webservice
    /// refuses them on write, so they are not sent back.
    /// </summary>
    public class ProductFactory : PrestaEntityFactory<product>
    {
        private static readonly string[] NotWritable = { "manufacturer_name", "quantity" };

        public ProductFactory(string baseUrl, string account, string password, string logPath)
            : base(baseUrl, account, password, logPath, "products", "product")
        {
        }

        protected override string[] ReadOnlyFields => NotWritable;
    }
}
