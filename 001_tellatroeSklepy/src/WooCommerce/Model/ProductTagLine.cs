/*
 * Tag reference on a product by int id, name and slug.
 */
namespace tellatro.e_Sklepy.WooCommerce.Model
{
    public class ProductTagLine
    {
        public int id { get; set; }
        public string name { get; set; }
        public string slug { get; set; }

    }
}
