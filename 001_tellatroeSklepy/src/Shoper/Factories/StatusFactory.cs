/*
 * Finds a status by fetching every page of statuses filtered on type 2 and active 1, then
 * returning the first match.
 */
using tellatro.e_Sklepy.Shoper.Model;
using tellatro.e_Sklepy.Shoper.Model.Statuses;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace tellatro.e_Sklepy.Shoper.Factories
{
    public class StatusFactory : ShoperGenericFactory<ListResponse<Status>>
    {
        public StatusFactory(string baseUrl, string logPath = "") : base(baseUrl, logPath)
        {
        }

        public Status GetOrderOpenedStatus(string accessToken)
        {
            List<Status> resultList = new List<Status>();
            bool hasNextPage = true;
            // Integer values keep the filter as JSON numbers, {"type":2,"active":1}, before it is
            // URL-encoded.
            Dictionary<string, int> filter = new Dictionary<string, int> { { "type", 2 }, { "active", 1 } };
            var filters = HttpUtility.UrlEncode(JsonConvert.SerializeObject(filter));
            int pageNumber = 1;
            while (hasNextPage)
            {
                var result = Get(accessToken, filters, page: pageNumber);
                resultList.AddRange(result.List);
                if (result.Pages > pageNumber)
                    pageNumber++;
                else
                    hasNextPage = false;
            }

            // First throws InvalidOperationException when no status matches. With several matches,
            // the first in API order is used, and all pages have already been read by then.
            return resultList.First();
        }

        protected override string EntityName => "statuses";
    }
}
