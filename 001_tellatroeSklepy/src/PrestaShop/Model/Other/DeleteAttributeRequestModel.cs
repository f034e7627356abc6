namespace tellatro.e_Sklepy.PrestaShop.Model.Other
{
    /// <summary>
    /// A feature definition to delete in the shop, read from an integrator row
    /// (&lt;DeleteAttributeRequestModel&gt;&lt;ExternalId&gt;).
    /// </summary>
    public class DeleteAttributeRequestModel
    {
        public long ExternalId { get; set; }
    }
}
