/*
 * One value of a product attribute, as posted by ProductAttributeTermFactory; its nullable fields
 * let unset values be left out of the JSON.
 */
namespace tellatro.e_Sklepy.WooCommerce.Model.Products
{
    public class ProductAttributeTerm : IWooCommerceEntity
    {
        public int? id { get; set; }
        public string name { get; set; }
        public string slug { get; set; }
        public string description { get; set; }
        public int? menu_order { get; set; }
        public int? count { get; set; }
    }
}
