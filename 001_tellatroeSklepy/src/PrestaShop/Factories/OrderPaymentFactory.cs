/*
 * Reads and writes order_payment records through the inherited webservice calls.
 */
using tellatro.e_Sklepy.PrestaShop.Model;

namespace tellatro.e_Sklepy.PrestaShop.Factories
{
    /// <summary>
    /// Resource order_payments.
    /// </summary>
    public class OrderPaymentFactory : PrestaEntityFactory<order_payment>
    {
        /// <summary>
        /// "order_payments" forms request paths; "order_payment" names each XML element read or
        /// written.
        /// </summary>
        public OrderPaymentFactory(string baseUrl, string account, string password, string logPath)
            : base(baseUrl, account, password, logPath, "order_payments", "order_payment")
        {
        }
    }
}
