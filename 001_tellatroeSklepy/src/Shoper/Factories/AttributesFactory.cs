/*
 * Creates attributes by posting an AttributeDto to the "attributes" resource through the inherited
 * Post; Guid stays out of the body because AttributeDto marks it JsonIgnore.
 */
using RestSharp;
using tellatro.e_Sklepy.Shoper.Model;
using tellatro.e_Sklepy.Shoper.Model.Common;
using Newtonsoft.Json;

namespace tellatro.e_Sklepy.Shoper.Factories
{
    public class AttributesFactory: ShoperGenericFactory<ListResponse<AttributeDto>>
    {
        public AttributesFactory(string baseUrl, string logPath = "") : base(baseUrl, logPath)
        {
        }

        public int Add(AttributeDto attribute, string accessToken)
        {
            return Post<int>(accessToken, attribute);
        }

        protected override string EntityName => "attributes";
    }
}
