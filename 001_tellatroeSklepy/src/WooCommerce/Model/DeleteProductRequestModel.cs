/*
 * Holds one external product identifier, set after the empty constructor runs.
 */
namespace tellatro.e_Sklepy.WooCommerce.Model
{
    public class DeleteProductRequestModel
    {
        public string ExternalId { get; set; }

        public DeleteProductRequestModel()
        { }
    }
}
