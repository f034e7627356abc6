/*
 * Request body for posting a new attribute group; it has no id field and serializes Active as a
 * JSON boolean.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace tellatro.e_Sklepy.Shoper.Model.Common
{
    public class AttributeGroupForCreationDto : IShoperFactoryEntity
    {
        [JsonProperty("name")]
        public string Name { get; set; }
        [JsonProperty("lang_id")]
        public int LangId { get; set; }
        [JsonProperty("active")]
        public bool Active { get; set; }
        [JsonProperty("categories")]
        public List<int> Categories { get; set; }
    }
}
