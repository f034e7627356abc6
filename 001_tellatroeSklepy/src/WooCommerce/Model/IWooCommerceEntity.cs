namespace tellatro.e_Sklepy.WooCommerce.Model
{
    /// <summary>
    /// Marker for the types that the WooCommerce factories read and write.
    /// </summary>
    public interface IWooCommerceEntity
    {
    }
}
