/*
 * Binds the generic factory to attribute terms and adds Post, which creates a term under one
 * attribute. Post fills in the attribute id in the path, sends the term as JSON and returns the
 * term built from the response.
 */
using RestSharp;
using Newtonsoft.Json;
using tellatro.e_Sklepy.WooCommerce.Model.Products;

namespace tellatro.e_Sklepy.WooCommerce.Factories
{
    public class ProductAttributeTermFactory : WooCommerceGenericFactory<ProductAttributeTerm>
    {
        public ProductAttributeTermFactory(string baseUrl, string logPath) :
            base(baseUrl, logPath)
        {
        }

        /// <summary>
        /// The literal {attributeId} placeholder has to be replaced before the path is usable; for
        /// example, attribute 7 gives products/attributes/7/terms.
        /// </summary>
        protected override string EntityName => "products/attributes/{attributeId}/terms";

        public ProductAttributeTerm Post(string consumerKey, string consumerSecret, int attributeId, ProductAttributeTerm body)
        {
            var request = new RestRequest(EntityName.Replace("{attributeId}", attributeId.ToString()), Method.POST)
            {
                RequestFormat = DataFormat.Json
            };

            // Null and default values are left out of the JSON, so only the term fields that were
            // set are sent.
            request.AddParameter("application/json", JsonConvert.SerializeObject
            (body, new JsonSerializerSettings
            {
                DefaultValueHandling = DefaultValueHandling.Ignore,
                NullValueHandling = NullValueHandling.Ignore
            }), ParameterType.RequestBody);

            // The request and credentials go to Execute<T>, which returns the result as a
            // ProductAttributeTerm.
            return Execute<ProductAttributeTerm>(request, consumerKey, consumerSecret);
        }
    }
}
