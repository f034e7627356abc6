/*
 * Looks up, updates and creates attribute groups through the shop REST API on top of the shared
 * generic factory. Lookup builds a URL-encoded JSON name filter and walks every result page with
 * the inherited Get. Updates build a PUT request by hand and run it with the inherited Execute.
 * Creation goes through the inherited Post.
 */
using RestSharp;
using tellatro.e_Sklepy.Shoper.Model;
using tellatro.e_Sklepy.Shoper.Model.Common;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Web;
using System.Linq;

namespace tellatro.e_Sklepy.Shoper.Factories
{
    public class AttributeGroupsFactory : ShoperGenericFactory<ListResponse<AttributeGroupDto>>
    {
        public AttributeGroupsFactory(string baseUrl, string logPath = "") : base(baseUrl, logPath)
        {
        }

        /// <summary>
        /// Collects all pages that match the exact name, then returns the first entry, or null when
        /// none match; if several groups share the name, the first in API order wins.
        /// </summary>
        public AttributeGroupDto GetAttributeGroupByName(string accessToken, string name)
        {
            List<AttributeGroupDto> resultList = new List<AttributeGroupDto>();
            bool hasNextPage = true;
            Dictionary<string, object> filter = new Dictionary<string, object> { { "name", name } };
            var filters = HttpUtility.UrlEncode(JsonConvert.SerializeObject(filter));
            int pageNumber = 1;
            while (hasNextPage)
            {
                var result = Get(accessToken, filters, page: pageNumber);
                resultList.AddRange(result.List);
                // Pages is the total page count. With Pages = 3 the loop requests pages 1, 2 and
                // 3; with Pages of 0 or 1 it stops after page 1.
                if (result.Pages > pageNumber)
                    pageNumber++;
                else
                    hasNextPage = false;
            }
            return resultList.FirstOrDefault();
        }

        public void UpdateGroup(AttributeGroupDto attributeGroupDto, string accessToken)
        {
            var request = new RestRequest(string.Format("{0}/{1}", EntityName, attributeGroupDto.AttributeGroupId), Method.PUT);
            // DefaultValueHandling.Ignore drops fields left at their default, so an Active or
            // LangId of 0 and a null Categories list are not sent.
            request.AddParameter("application/json", JsonConvert.SerializeObject(attributeGroupDto,
                new JsonSerializerSettings
                {
                    NullValueHandling = NullValueHandling.Ignore,
                    DefaultValueHandling = DefaultValueHandling.Ignore
                }), ParameterType.RequestBody);
            Execute(request, accessToken);
        }

        public int Add(AttributeGroupForCreationDto attributeGroup, string accessToken)
        {
            return Post<int>(accessToken, attributeGroup);
        }

        protected override string EntityName => "attribute-groups";
    }
}
