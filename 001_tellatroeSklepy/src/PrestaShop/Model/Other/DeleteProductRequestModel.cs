namespace tellatro.e_Sklepy.PrestaShop.Model.Other
{
    /// <summary>
    /// A product to delete in the shop, read from an integrator row
    /// (&lt;DeleteProductRequestModel&gt;&lt;ExternalId&gt;).
    /// </summary>
    public class DeleteProductRequestModel
    {
        public long ExternalId { get; set; }
    }
}
