/*
 * Maps a category read from the API, with ids and flags kept as strings and names held in a
 * dictionary of translations.
 */
using tellatro.e_Sklepy.Helpers;
using Newtonsoft.Json;

namespace tellatro.e_Sklepy.Shoper.Model.Categories
{
    public class Category: IShoperFactoryEntity
    {
        [JsonProperty("category_id")]
        public string CategoryId { get; set; }
        [JsonProperty("order")]
        public string Order { get; set; }
        [JsonProperty("root")]
        public string Root { get; set; }
        [JsonProperty("in_loyalty")]
        public string InLoyalty { get; set; }
        /// <summary>
        /// CategoryComposite.Path builds one path for each key of this dictionary.
        /// </summary>
        [JsonProperty("translations")]
        public SerializableDictionary<string, TranslationForCreationDto> Translations { get; set; }
    }

    public class Translations
    {
        [JsonProperty("pl_PL")]
        public TranslationForCreationDto Pl { get; set; }
    }
}
