/*
 * An existing attribute group, as read and sent back by AttributeGroupsFactory; Active is an int
 * here, unlike the bool in the creation DTO.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace tellatro.e_Sklepy.Shoper.Model.Common
{
    public class AttributeGroupDto : IShoperFactoryEntity
    {
        [JsonProperty("attribute_group_id")]
        public int AttributeGroupId { get; set; }
        [JsonProperty("name")]
        public string Name { get; set; }
        [JsonProperty("lang_id")]
        public int LangId { get; set; }
        [JsonProperty("active")]
        public int Active { get; set; }
        [JsonProperty("categories")]
        public List<int> Categories { get; set; }
    }
}
