/*
 * Product length, width and height as strings, held in public fields.
 */
namespace tellatro.e_Sklepy.WooCommerce.Model
{
    public class ProductDimension
    {
        public string length;
        public string width;
        public string height;
    }
}
