/*
 * Lists and adds product images. GetAllProductImages filters by a numeric product_id, URL-encodes
 * the JSON filter and gathers every page through the inherited Get. Add posts one ImageRequestDto
 * through the inherited Post.
 */
using RestSharp;
using tellatro.e_Sklepy.Shoper.Model;
using tellatro.e_Sklepy.Shoper.Model.Product;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Web;

namespace tellatro.e_Sklepy.Shoper.Factories
{
    public class ProductImagesFactory: ShoperGenericFactory<ListResponse<ImageRequestDto>>
    {
        public ProductImagesFactory(string baseUrl, string logPath = "") : base(baseUrl, logPath)
        {
        }

        public IEnumerable<ImageRequestDto> GetAllProductImages(string accessToken, int productId)
        {
            List<ImageRequestDto> resultList = new List<ImageRequestDto>();
            bool hasNextPage = true;
            // An object-valued dictionary keeps product_id a JSON number, for example
            // {"product_id":15} before URL encoding.
            Dictionary<string, object> filter = new Dictionary<string, object> { { "product_id", productId } };
            var filters = HttpUtility.UrlEncode(JsonConvert.SerializeObject(filter));
            int pageNumber = 1;
            while (hasNextPage)
            {
                var result = Get(accessToken, filters, page: pageNumber);
                resultList.AddRange(result.List);
                // A Pages value of 1 or 0 ends the loop after the first request; larger values
                // fetch each following page in order.
                if (result.Pages > pageNumber)
                    pageNumber++;
                else
                    hasNextPage = false;
            }
            return resultList;
        }

        public int Add(ImageRequestDto image, string accessToken)
        {
            return Post<int>(accessToken, image);
        }

        protected override string EntityName => "product-images";
    }
}
