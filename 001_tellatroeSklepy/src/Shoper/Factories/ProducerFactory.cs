/*
 * Creates producers through the inherited Post and lists all of them by walking the unfiltered
 * producer pages with the inherited Get, starting at page 1.
 */
using RestSharp;
using tellatro.e_Sklepy.Shoper.Model;
using tellatro.e_Sklepy.Shoper.Model.Producers;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace tellatro.e_Sklepy.Shoper.Factories
{
    public class ProducerFactory : ShoperGenericFactory<ListResponse<Producer>>
    {
        public ProducerFactory(string baseUrl, string logPath = "") : base(baseUrl, logPath)
        {
        }

        public int Add(Producer producer, string accessToken)
        {
            return Post<int>(accessToken, producer);
        }

        public IEnumerable<Producer> GetAllProducers(string accessToken)
        {
            List<Producer> resultList = new List<Producer>();
            bool hasNextPage = true;
            int pageNumber = 1;
            while (hasNextPage)
            {
                var result = Get(accessToken, "", page: pageNumber);
                resultList.AddRange(result.List);
                // With Pages = 2 the loop fetches pages 1 and 2 and then stops; AddRange throws if
                // a page's List is null.
                if (result.Pages > pageNumber)
                    pageNumber++;
                else
                    hasNextPage = false;
            }

            return resultList;
        }

        protected override string EntityName => "producers";
    }
}
