/*
 * Product-side name for MetaData that adds nothing of its own.
 */
namespace tellatro.e_Sklepy.WooCommerce.Model
{
    public class ProductMeta : MetaData
    {
    }
}
