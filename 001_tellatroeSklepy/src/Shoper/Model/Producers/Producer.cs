/*
 * Producer record with an id, a name and translations keyed by string.
 */
using Newtonsoft.Json;
using tellatro.e_Sklepy.Helpers;

namespace tellatro.e_Sklepy.Shoper.Model.Producers
{
    public class Producer : IShoperFactoryEntity
    {
        public string producer_id { get; set; }

        public string name { get; set; }
        
        /// <summary>
        /// JsonIgnore affects JSON only, so XmlSerializer still writes this member.
        /// </summary>
        [JsonIgnore]
        public InternalProducer Internal { get; set; }

        /// <summary>
        /// Created empty so translations can be added without a null check.
        /// </summary>
        public SerializableDictionary<string, ProducerTranslationDto> translations { get; set; } = new SerializableDictionary<string, ProducerTranslationDto>();
    }
}
