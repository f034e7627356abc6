/*
 * Order-side name for MetaData that adds nothing of its own.
 */
namespace tellatro.e_Sklepy.WooCommerce.Model.Orders
{
    public class OrderMeta : MetaData
    {
    }
}
