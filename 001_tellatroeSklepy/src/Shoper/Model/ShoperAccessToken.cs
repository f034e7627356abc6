using Newtonsoft.Json;

namespace tellatro.e_Sklepy.Shoper.Model
{
    /// <summary>
    /// Answer of the auth call: the bearer token sent with every later call.
    /// </summary>
    public class ShoperAccessToken : IShoperFactoryEntity
    {
        [JsonProperty("access_token")]
        public string AccessToken { get; set; }
    }
}
