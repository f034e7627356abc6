/*
 * Generic base binding Shoper REST calls to one entity path given by EntityName: paged GET with
 * optional filters, POST and PUT with a JSON body on that path, and DELETE on EntityName/id.
 */
using RestSharp;
using tellatro.e_Sklepy.Shoper.Model;
using Newtonsoft.Json;

namespace tellatro.e_Sklepy.Shoper.Factories
{
    public abstract class ShoperGenericFactory<T> : ShoperFactory where T : IShoperFactoryEntity, new()
    {
        protected abstract string EntityName { get; }

        protected ShoperGenericFactory(string baseUrl, string logPath = "") : base(baseUrl, logPath)
        {
        }

        /// <summary>
        /// Uses EntityName and deserializes into T itself.
        /// </summary>
        public T Get(string accessToken, string filters = "", int limit = 50, int page = 1) =>
            SpecifiedGet<T>(accessToken, EntityName, filters, limit, page);

        public TGet SpecifiedGet<TGet>(
            string accessToken, string entityName, string filters = "", int limit = 50, int page = 1)
        {
            // E.g. entityName "categories", page 2, limit 50 gives "categories?page=2&limit=50";
            // filters are appended as given, with no encoding by this code.
            var requestUrl = $"{entityName}?page={page}&limit={limit}";
            if (!string.IsNullOrWhiteSpace(filters))
                requestUrl += $"&filters={filters}";

            var request = new RestRequest(requestUrl, Method.GET);

            return Execute<TGet>(request, accessToken);
        }

        public TEntity Post<TEntity>(string accessToken, object body)
        {
            var request = new RestRequest(EntityName, Method.POST) {RequestFormat = DataFormat.Json};
            // RestSharp uses the parameter name as the body's content type; the body is the object
            // serialized by Newtonsoft.Json.
            request.AddParameter("application/json", JsonConvert.SerializeObject(body), ParameterType.RequestBody);

            return Execute<TEntity>(request, accessToken);
        }

        public TEntity Put<TEntity>(string accessToken, object body)
        {
            // Sent to the bare entity path, with no id in the URL.
            var request = new RestRequest(EntityName, Method.PUT) {RequestFormat = DataFormat.Json};
            request.AddParameter("application/json", JsonConvert.SerializeObject(body),
                ParameterType.RequestBody);

            return Execute<TEntity>(request, accessToken);
        }

        public void Delete(int id, string accessToken)
        {
            // Goes through the non-generic Execute, so a 404 raises ResourceNotFoundException and
            // other error statuses ShoperClientException.
            var request = new RestRequest($"{EntityName}/{id}", Method.DELETE);
            Execute(request, accessToken);
        }
    }
}
