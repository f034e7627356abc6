/*
 * Lists every shipping method by calling the inherited Get with no filter, one page at a time, and
 * gathering all ShippingDto entries.
 */
using tellatro.e_Sklepy.Shoper.Model;
using tellatro.e_Sklepy.Shoper.Model.Common;
using System.Collections.Generic;

namespace tellatro.e_Sklepy.Shoper.Factories
{
    public class ShippingFactory : ShoperGenericFactory<ListResponse<ShippingDto>>
    {
        public ShippingFactory(string baseUrl, string logPath = "") : base(baseUrl, logPath)
        {
        }

        public IEnumerable<ShippingDto> GetAllShippings(string accessToken)
        {
            List<ShippingDto> resultList = new List<ShippingDto>();
            bool hasNextPage = true;
            int pageNumber = 1;
            while (hasNextPage)
            {
                var result = Get(accessToken, "", page: pageNumber);
                resultList.AddRange(result.List);
                // The loop continues while Pages is greater than the current page, so an empty
                // result still costs one request for page 1.
                if (result.Pages > pageNumber)
                    pageNumber++;
                else
                    hasNextPage = false;
            }

            return resultList;
        }

        protected override string EntityName => "shippings";
    }
}
