using System;
using System.Collections.Generic;
using System.Linq;
using RestSharp;
using tellatro.e_Sklepy.PrestaShop.Model;

namespace tellatro.e_Sklepy.PrestaShop.Factories
{
    /// <summary>
    /// Create, read, update and delete of one webservice resource, e.g. "categories" holding
    /// &lt;category&gt; elements. Lists are read with display=full.
    /// </summary>
    public abstract class PrestaEntityFactory<T> : PrestaFactoryBase where T : PrestaShopEntity
    {
        private static readonly string[] NoFields = new string[0];
        private static readonly string[] IdField = { "id" };

        protected PrestaEntityFactory(string baseUrl, string account, string password, string logPath, string resource, string element)
            : base(baseUrl, account, password, logPath)
        {
            Resource = resource;
            Element = element;
        }

        protected string Resource { get; }
        protected string Element { get; }

        /// <summary>
        /// Fields the webservice returns but refuses on write.
        /// </summary>
        protected virtual string[] ReadOnlyFields => NoFields;

        public T Get(long id) => ReadOne(Execute(new RestRequest($"{Resource}/{id}", Method.GET)));

        public List<T> GetAll() => GetByFilter(null);

        /// <summary>
        /// One page of the list; pages are counted from 1.
        /// </summary>
        public List<T> GetAll(int page, int size) =>
            GetByFilter(null, "[id_ASC]", $"{(Math.Max(page, 1) - 1) * size},{size}");

        /// <summary>
        /// Filters by exact value: each pair becomes filter[key]=[value] (a value already written
        /// in the webservice's bracket syntax is sent as it is). An empty sort or limit is left
        /// out.
        /// </summary>
        public List<T> GetByFilter(Dictionary<string, string> filter, string sort = null, string limit = null)
        {
            var request = new RestRequest(Resource, Method.GET);
            request.AddQueryParameter("display", "full");
            foreach (var pair in filter ?? new Dictionary<string, string>())
                request.AddQueryParameter($"filter[{pair.Key}]", pair.Value != null && pair.Value.Contains("[") ? pair.Value : $"[{pair.Value}]");
            if (!string.IsNullOrEmpty(sort))
                request.AddQueryParameter("sort", sort);
            if (!string.IsNullOrEmpty(limit))
                request.AddQueryParameter("limit", limit);
            var list = PrestaXml.Root(Execute(request).Content).Element(Resource);
            return list == null ? new List<T>() : list.Elements(Element).Select(PrestaXml.Read<T>).ToList();
        }

        /// <summary>
        /// Creates the entity (any id it holds is not sent) and returns it as stored, with its id.
        /// </summary>
        public T Add(T entity)
        {
            var request = new RestRequest(Resource, Method.POST);
            OnAdd(request);
            return ReadOne(Execute(WithBody(request, entity, IdField)));
        }

        /// <summary>
        /// Replaces the entity with the id it holds and returns it as stored.
        /// </summary>
        public T Update(T entity)
        {
            var id = typeof(T).GetProperty("id")?.GetValue(entity);
            return ReadOne(Execute(WithBody(new RestRequest($"{Resource}/{id}", Method.PUT), entity, NoFields)));
        }

        public void Delete(long id) => Execute(new RestRequest($"{Resource}/{id}", Method.DELETE));

        protected virtual void OnAdd(RestRequest request)
        {
        }

        private RestRequest WithBody(RestRequest request, T entity, string[] skip)
        {
            request.AddParameter("application/xml", PrestaXml.Write(entity, Element, ReadOnlyFields.Concat(skip)), ParameterType.RequestBody);
            return request;
        }

        private T ReadOne(IRestResponse response)
        {
            var element = PrestaXml.Root(response.Content).Element(Element);
            if (element == null)
                throw new PrestaClientException($"{response.Request?.Method} {Resource}", response.StatusCode, response.Content,
                    $"Brak elementu <{Element}> w odpowiedzi.");
            return PrestaXml.Read<T>(element);
        }
    }
}
