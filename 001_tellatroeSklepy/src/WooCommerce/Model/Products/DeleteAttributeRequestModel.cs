/*
 * Request model that carries a single string, ExternalId.
 */
namespace tellatro.e_Sklepy.WooCommerce.Model.Products
{
    public class DeleteAttributeRequestModel
    {
        public string ExternalId { get; set; }
    }
}
