/*
 * Reads and writes order_invoice records through the inherited webservice calls.
 */
using tellatro.e_Sklepy.PrestaShop.Model;

namespace tellatro.e_Sklepy.PrestaShop.Factories
{
    /// <summary>
    /// Resource order_invoices, filtered by id_order.
    /// </summary>
    public class OrderInvoiceFactory : PrestaEntityFactory<order_invoice>
    {
        /// <summary>
        /// Filtering by id_order sends filter[id_order]=[id]; a response without matches gives an
        /// empty list.
        /// </summary>
        public OrderInvoiceFactory(string baseUrl, string account, string password, string logPath)
            : base(baseUrl, account, password, logPath, "order_invoices", "order_invoice")
        {
        }
    }
}
