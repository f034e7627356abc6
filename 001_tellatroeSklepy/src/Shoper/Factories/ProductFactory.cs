/*
 * Creates, reads and updates products and their stock. A stock update depends on whether a stock
 * id is known: without one, the whole DTO is PUT to the product itself; with one, only the nested
 * stock part goes to "product-stocks". Product reads come in two shapes from the same URL.
 * GetAllProducts returns one page chosen by the caller, plus a total count, instead of looping.
 */
using RestSharp;
using tellatro.e_Sklepy.Shoper.Model;
using tellatro.e_Sklepy.Shoper.Model.Product;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace tellatro.e_Sklepy.Shoper.Factories
{
    public class ProductFactory: ShoperGenericFactory<ListResponse<Model.Product.Product>>
    {
        public ProductFactory(string baseUrl, string logPath = "") : base(baseUrl, logPath)
        {
        }

        public int Add(ProductDto product, string accessToken)
        {
            return Post<int>(accessToken, product);
        }

        public void UpdateStockInfo(ProductStockForUpdateDto stockAvailable, string accessToken)
        {
            // A null stock_id selects the product-level PUT, which needs product_id to be set,
            // because Value throws InvalidOperationException when the id is null.
            if (!stockAvailable.stock_id.HasValue)
            {
                var request = new RestRequest($"{EntityName}/{stockAvailable.product_id.Value}", Method.PUT);
                // Default serializer settings apply here, so null fields of the DTO are sent as
                // explicit nulls.
                request.AddParameter("application/json", JsonConvert.SerializeObject(stockAvailable), ParameterType.RequestBody);
                Execute(request, accessToken);
            }
            else
            {
                UpdateVariantStockInfo(stockAvailable.stock_id.Value, stockAvailable.stock, accessToken);
            }
        }

        private void UpdateVariantStockInfo(int stockId, StockForUpdateDto stock, string accessToken)
        {
            var request = new RestRequest($"product-stocks/{stockId}", Method.PUT);
            // Only nulls are dropped, so every non-null stock field is sent, including zeros.
            request.AddParameter("application/json", JsonConvert.SerializeObject(stock,
                new JsonSerializerSettings
                {
                    NullValueHandling = NullValueHandling.Ignore
                }), ParameterType.RequestBody);
            Execute(request, accessToken);
        }

        public void UpdateProduct(ProductDto productDto, string accessToken)
        {
            var request = new RestRequest($"{EntityName}/{productDto.product_id}", Method.PUT);
            // Nulls and type defaults are dropped, so a field set to 0 or false is left out of the
            // update.
            request.AddParameter("application/json", JsonConvert.SerializeObject(productDto, new JsonSerializerSettings
            {
                NullValueHandling = NullValueHandling.Ignore,
                DefaultValueHandling = DefaultValueHandling.Ignore
            }), ParameterType.RequestBody);
           Execute(request, accessToken);
        }

        public ProductDtoDownload GetProduct(int productId, string accessToken)
        {
            var request = new RestRequest($"{EntityName}/{productId}", Method.GET);
            return Execute<ProductDtoDownload>(request, accessToken);
        }

        /// <summary>
        /// Sends the same GET as GetProduct but deserializes the result into SingleProductDto; it
        /// overloads the inherited filtered Get through its different parameter types.
        /// </summary>
        public SingleProductDto Get(int productId, string accessToken)
        {
            var request = new RestRequest($"{EntityName}/{productId}", Method.GET);
            return Execute<SingleProductDto>(request, accessToken);
        }

        public IEnumerable<ProductForMappingDto> GetAllProducts(int page, int pageSize, string accessToken, out int totalCount)
        {
            // The arguments are positional: resource, empty filter, page size, then page number.
            // The caller drives paging with totalCount, which comes from the response's Count.
            var products = SpecifiedGet<ListResponse<ProductForMappingDto>>(accessToken, EntityName , string.Empty, pageSize, page);
            totalCount = products.Count;
            return products.List;
        }

        protected override string EntityName => "products";
    }
}
