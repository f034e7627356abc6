/*
 * Paged list result read from JSON by Newtonsoft: count, pages and page describe the paging, and
 * list holds items of type T, itself an IShoperFactoryEntity.
 */
namespace tellatro.e_Sklepy.Shoper.Model
{
    using Newtonsoft.Json;
    using System.Collections.Generic;

    public class ListResponse<T> : IShoperFactoryEntity where T : IShoperFactoryEntity
    {
        [JsonProperty("count")]
        public int Count { get; set; }

        [JsonProperty("pages")]
        public int Pages { get; set; }

        [JsonProperty("page")]
        public int Page { get; set; }
        
        [JsonProperty("list")]
        public List<T> List { get; set; }
    }
}
