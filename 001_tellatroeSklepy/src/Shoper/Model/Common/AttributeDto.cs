/*
 * Request body for creating an attribute in a group; Guid is kept locally and is never serialized.
 */
using Newtonsoft.Json;

namespace tellatro.e_Sklepy.Shoper.Model.Common
{
    public class AttributeDto : IShoperFactoryEntity
    {
        [JsonIgnore]
        public string Guid { get; set; }

        public int attribute_group_id { get; set; }

        public string name { get; set; }

        public bool active { get; set; }

        public int type { get; set; }

        /// <summary>
        /// default is a C# keyword, so the property has a different name and is mapped back to the
        /// JSON field.
        /// </summary>
        [JsonProperty("default")]
        public string Default { get; set; }
    }
}
