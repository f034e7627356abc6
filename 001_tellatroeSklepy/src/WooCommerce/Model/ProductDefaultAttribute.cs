/*
 * Default option chosen for one attribute of a product.
 */
namespace tellatro.e_Sklepy.WooCommerce.Model
{
    public class ProductDefaultAttribute
    {
        public int? id { get; set; }
        public string name { get; set; }
        public string option { get; set; }

    }
}
