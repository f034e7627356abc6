/*
 * Fetches orders for the configured statuses, updates an order's status, and lists the products of
 * one order. GetAllOrders turns each SysZewnStatus into its own status_id filter and pages through
 * the filters one after another, adding the results in status order. GetAllOrderProducts uses
 * SpecifiedGet against the "order-products" resource with its own list type. UpdateOrder sends a
 * PUT whose URL carries the order id and whose body carries the rest of UpdateOrderDto.
 */
using System;
using System.Collections.Generic;
using RestSharp;
using tellatro.e_Sklepy.Shoper.Model;
using tellatro.e_Sklepy.Shoper.Model.Orders;
using Newtonsoft.Json;
using System.Web;
using System.Linq;
using tellatro.e_Sklepy.Shoper.Model.Product;
using Soneta.Core;
using Soneta.Kasa.Extensions;
using Soneta.Tools;

namespace tellatro.e_Sklepy.Shoper.Factories
{
    public class OrderFactory : ShoperGenericFactory<ListResponse<Order>>
    {
        public OrderFactory(string baseUrl, string logPath = "") : base(baseUrl, logPath)
        {
        }

        public IEnumerable<Order> GetAllOrders(string accessToken, List<SysZewnStatus> searchCriteria)
        {
            List<Order> resultList = new List<Order>();
            List<Dictionary<string, object>> filters = new List<Dictionary<string, object>>();
            // An empty list throws with a translated configuration message, and a null list fails
            // inside Any. Each StatusPrzed value becomes a separate filter, so a status listed
            // twice returns its orders twice.
            if (searchCriteria.Any()) searchCriteria.ForEachElement(e => filters.Add(new Dictionary<string, object> { { "status_id", e.StatusPrzed } }));
            else throw new Exception(CoreTools.Translate("W konfiguracji e-sklepu nie określono statusów zamówień, które mają być pobierane."));
            foreach (var filter in filters)
            {
                var encodedFilter = HttpUtility.UrlEncode(JsonConvert.SerializeObject(filter));
                // Paging restarts at page 1 for every filter. With two statuses that span 2 pages
                // and 1 page, Get is called three times.
                int pageNumber = 1;
                bool hasNextPage = true;
                while (hasNextPage)
                {
                    var result = Get(accessToken, encodedFilter, page: pageNumber);
                    resultList.AddRange(result.List);
                    if (result.Pages > pageNumber)
                        pageNumber++;
                    else
                        hasNextPage = false;
                }
            }

            return resultList;
        }

        public bool UpdateOrder(UpdateOrderDto orderUpdateDto, string accessToken)
        {
            var request = new RestRequest(EntityName + "/" + orderUpdateDto.order_id, Method.PUT);
            // order_id is JsonIgnore on UpdateOrderDto, so the body holds only status_id, which is
            // written as null when unset.
            request.AddParameter("application/json", JsonConvert.SerializeObject(orderUpdateDto), ParameterType.RequestBody);
            return Execute<bool>(request, accessToken);
        }

        public IEnumerable<OrderProduct> GetAllOrderProducts(string accessToken, string orderId)
        {
            List<OrderProduct> resultList = new List<OrderProduct>();
            bool hasNextPage = true;
            // Because the dictionary holds strings, order_id is serialized as a JSON string,
            // unlike the numeric filters in the other factories.
            Dictionary<string, string> filter = new Dictionary<string, string> { { "order_id", orderId } };
            var filters = HttpUtility.UrlEncode(JsonConvert.SerializeObject(filter));
            int pageNumber = 1;
            while (hasNextPage)
            {
                var result = SpecifiedGet<ListResponse<OrderProduct>>(accessToken, "order-products", filters,
                    page: pageNumber);
                resultList.AddRange(result.List);
                if (result.Pages > pageNumber)
                    pageNumber++;
                else
                    hasNextPage = false;
            }

            return resultList;
        }

        protected override string EntityName => "orders";
    }
}
