/*
 * Status read from JSON, with status_id, active and type each mapped to an int property.
 */
namespace tellatro.e_Sklepy.Shoper.Model.Statuses
{
    using Newtonsoft.Json;

    public class Status : IShoperFactoryEntity
    {
        [JsonProperty("status_id")] public int StatusId { get; set; }
        [JsonProperty("active")] public int Active { get; set; }
        [JsonProperty("type")] public int Type { get; set; }
    }
}
