/*
 * Binds the generic factory to products and adds Put, which updates either a product or one of its
 * variations. A non-blank body.variation_id sends the request to the variation subresource, and
 * before that the body's variations and id are cleared. The body is serialized without nulls or
 * defaults and sent through Execute<T>.
 */
using RestSharp;
using Newtonsoft.Json;
using System;

namespace tellatro.e_Sklepy.WooCommerce.Factories
{
    public class ProductFactory : WooCommerceGenericFactory<Model.Product>
    {
        public ProductFactory(string baseUrl, string logPath) :
            base(baseUrl, logPath)
        {
        }

        protected override string EntityName => "products";

        public Model.Product Put(string consumerKey, string consumerSecret, string entityId, Model.Product body)
        {
            // Example: entityId 15 with variation_id 42 gives products/15/variations/42, while a
            // blank variation_id gives products/15.
            var isVariation = !String.IsNullOrWhiteSpace(body.variation_id);
            if (isVariation)
            {
                // Both fields are set to null so that NullValueHandling.Ignore drops them from the
                // JSON; this also changes the caller's object.
                body.variations = null;
                body.id = null;
            }
            var request = GetPutRestRequest(entityId, isVariation, body.variation_id);
            request.AddParameter("application/json", JsonConvert.SerializeObject(
                body, new JsonSerializerSettings
                {
                    DefaultValueHandling = DefaultValueHandling.Ignore,
                    NullValueHandling = NullValueHandling.Ignore

                }), ParameterType.RequestBody);

            return Execute<Model.Product>(request, consumerKey, consumerSecret);
        }

        /// <summary>
        /// variationId is read only when isVariation is true, and a JSON PUT request is built for
        /// the chosen path.
        /// </summary>
        private RestRequest GetPutRestRequest(string entityId, bool isVariation, string variationId = null)
        {
            var resourceName = !isVariation ? $"{EntityName}/{entityId}" : $"{EntityName}/{entityId}/variations/{variationId}";
            return new RestRequest(resourceName, Method.PUT)
            {
                RequestFormat = DataFormat.Json
            };
        }
    }
}
