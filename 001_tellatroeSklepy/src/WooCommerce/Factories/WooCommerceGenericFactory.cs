/*
 * Generic REST operations over the shop endpoint named by EntityName: paged and single reads,
 * create, update and forced delete. Each method builds a RestSharp request and hands it with the
 * consumer key and secret to the inherited Execute, which sends it and deserializes the reply.
 * Create and update send JSON bodies that leave out null and default-valued members.
 */
using System.Collections.Generic;
using System.Linq;
using RestSharp;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using tellatro.e_Sklepy.WooCommerce.Model;

namespace tellatro.e_Sklepy.WooCommerce.Factories
{
    public abstract class WooCommerceGenericFactory<T> : WooCommerceFactory where T : IWooCommerceEntity, new()
    {
        protected abstract string EntityName { get; }

        protected WooCommerceGenericFactory(string baseUrl, string logPath) : base(baseUrl, logPath)
        {
        }

        /// <summary>
        /// Requests pages from 1 upward with the default page size of 50 and stops at the first
        /// empty page. Example: 120 items arrive as pages of 50, 50 and 20, and page 4 is empty, so
        /// four requests return 120 items.
        /// </summary>
        public List<T> GetAll(string consumerKey, string consumerSecret, Dictionary<string, List<string>> filters=null)
        {
            var result = new List<T>();

            var isNext = true;
            var counter = 1;
            while (isNext)
            {
                var workResult = SpecifiedGet<List<T>>(consumerKey, consumerSecret, filters, page: counter);
                if (workResult.Any())
                {
                    result.AddRange(workResult);
                    counter++;
                }
                else
                    isNext = false;
            }

            return result;
        }

        public List<T> GetAll(int page, int pageSize, string consumerKey, string consumerSecret, Dictionary<string, List<string>> filters = null)
        {
            return SpecifiedGet<List<T>>(consumerKey, consumerSecret, filters, per_page: pageSize, page: page);
        }

        public T Get(string consumerKey, string consumerSecret, Dictionary<string, List<string>> filters = null, int limit = 50, int page = 1)
        {
            return SpecifiedGet<T>(consumerKey, consumerSecret, filters, per_page: limit, page: page);
        }

        /// <summary>
        /// Each filter becomes one query parameter with its values joined by commas; for example,
        /// key "include" with values "3" and "9" gives include=3,9.
        /// </summary>
        public TGet SpecifiedGet<TGet>(string consumerKey, string consumerSecret, Dictionary<string, List<string>> filters = null, int per_page = 50, int page = 1)
        {
            var request = new RestRequest(EntityName, Method.GET);
            request.AddQueryParameter("page", page.ToString());
            request.AddQueryParameter("per_page", per_page.ToString());

            if (filters != null && filters.Any())
                foreach (var filter in filters)
                    request.AddQueryParameter(filter.Key, string.Join(",",filter.Value));

            return Execute<TGet>(request, consumerKey, consumerSecret);
        }

        public T GetSingle(int id, string consumerKey, string consumerSecret)
        {
            var request = new RestRequest(string.Format("{0}/{1}", EntityName, id), Method.GET);

            return Execute<T>(request, consumerKey, consumerSecret);
        }

        public TEntity Post<TEntity>(string consumerKey, string consumerSecret, TEntity body)
        {
            var request = new RestRequest(EntityName, Method.POST)
            {
                RequestFormat = DataFormat.Json
            };

            // DefaultValueHandling.Ignore also drops members equal to their type's default, such
            // as 0 or false, so those values cannot be sent explicitly.
            request.AddParameter("application/json", JsonConvert.SerializeObject(body, new JsonSerializerSettings() { NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore }), ParameterType.RequestBody);

            return Execute<TEntity>(request, consumerKey, consumerSecret);
        }

        /// <summary>
        /// Metoda odpowiada za operacje modyfikacji wybranej instancji (o okeślonym ID)
        /// </summary>
        public virtual TEntity Put<TEntity>(string consumerKey, string consumerSecret, string entityId, TEntity body)
        {
            var request = new RestRequest(EntityName + "/" + entityId, Method.PUT)
            {
                RequestFormat = DataFormat.Json
            };

            request.AddParameter("application/json", JsonConvert.SerializeObject(body, new JsonSerializerSettings() { NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore }), ParameterType.RequestBody);

            return Execute<TEntity>(request, consumerKey, consumerSecret);
        }

        public void Delete(string id, string consumerKey, string consumerSecret)
        {
            var request = new RestRequest(EntityName + "/" + id, Method.DELETE);
            // force=true asks the API to delete outright rather than move the entity to trash.
            request.AddQueryParameter("force", "true");

            Execute(request, consumerKey, consumerSecret);
        }
    }
}
