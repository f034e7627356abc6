/*
 * Plain string record of an id, parent id, value and path, held by ProductCategory.Internal.
 */
namespace tellatro.e_Sklepy.WooCommerce.Model.Categories
{
    public class Internal
    {
        public string Id { get; set; }
        public string ParentId { get; set; }
        public string Value { get; set; }
        public string Path { get; set; }
    }
}
