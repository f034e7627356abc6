using RestSharp;
using tellatro.e_Sklepy.PrestaShop.Model;

namespace tellatro.e_Sklepy.PrestaShop.Factories
{
    /// <summary>
    /// Resource order_histories. A new entry is posted with sendemail=1, so the shop mails the
    /// customer about the new status as its back office would.
    /// </summary>
    public class OrderHistoryFactory : PrestaEntityFactory<order_history>
    {
        public OrderHistoryFactory(string baseUrl, string account, string password, string logPath)
            : base(baseUrl, account, password, logPath, "order_histories", "order_history")
        {
        }

        protected override void OnAdd(RestRequest request) => request.AddQueryParameter("sendemail", "1");
    }
}
