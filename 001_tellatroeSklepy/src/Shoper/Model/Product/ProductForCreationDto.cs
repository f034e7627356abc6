/*
 * Payload for creating a product. Guid and Images stay out of JSON; every other member, including
 * stock and translations, is written.
 */
using tellatro.e_Sklepy.Helpers;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace tellatro.e_Sklepy.Shoper.Model.Product
{
    public class ProductForCreationDto
    {
        /// <summary>
        /// Pomoc do wyszukiwania odpowiednich zdjęć do produktu
        /// </summary>
        [JsonIgnore]
        public string Guid { get; set; }

        /// <summary>
        /// Because this is non-nullable, it is always sent; an unset category goes out as 0.
        /// </summary>
        public int category_id { get; set; }
        public string code { get; set; }
        public string pkwiu { get; set; }
        public string dimension_w { get; set; }
        public string dimension_h { get; set; }
        public string dimension_l { get; set; }
        public string vol_weight { get; set; }
        public List<int> categories { get; set; }
        public bool? is_product_of_day { get; set; }
        public StockForCreationDto stock { get; set; }

        [JsonIgnore]
        public List<ImageRequestDto> Images { get; set; }
        /// <summary>
        /// Created empty, so callers can add entries straight away.
        /// </summary>
        public SerializableDictionary<string, TranslationForCreationDto> translations { get; set; } = new SerializableDictionary<string, TranslationForCreationDto>();

    }
}
