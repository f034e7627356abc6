/*
 * Request body for creating a category; its lowercase property names serialize directly as the API
 * field names.
 */
using tellatro.e_Sklepy.Helpers;

namespace tellatro.e_Sklepy.Shoper.Model.Categories
{
    public class CategoryForCreationDto: IShoperFactoryEntity
    {

        public string parent_id { get; set; }
        public string order { get; set; }
        /// <summary>
        /// Starts empty, so translations can be added without a null check.
        /// </summary>
        public SerializableDictionary<string, TranslationForCreationDto> translations { get; set; } =
            new SerializableDictionary<string, TranslationForCreationDto>();
    }
}
