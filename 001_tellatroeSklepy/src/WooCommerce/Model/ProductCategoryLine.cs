/*
 * Category reference on a product; its id is not nullable, so it defaults to 0 when absent.
 */
using Newtonsoft.Json;

namespace tellatro.e_Sklepy.WooCommerce.Model
{
    public class ProductCategoryLine
    {
        public int id { get; set; }
        public string name { get; set; }
        public string slug { get; set; }

    }
}
