/*
 * Lists every payment method by calling the inherited Get with no filter, one page at a time, and
 * gathering all PaymentDto entries.
 */
using tellatro.e_Sklepy.Shoper.Model;
using tellatro.e_Sklepy.Shoper.Model.Common;
using System.Collections.Generic;

namespace tellatro.e_Sklepy.Shoper.Factories
{
    public class PaymentFactory : ShoperGenericFactory<ListResponse<PaymentDto>>
    {
        public PaymentFactory(string baseUrl, string logPath = "") : base(baseUrl, logPath)
        {
        }

        public IEnumerable<PaymentDto> GetAllPayments(string accessToken)
        {
            List<PaymentDto> resultList = new List<PaymentDto>();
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

        protected override string EntityName => "payments";
    }
}
