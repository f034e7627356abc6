/*
 * Reads a JSON object into a SerializableDictionary keyed by property name, converting each value
 * to T.
 */
using System;
using tellatro.e_Sklepy.Helpers;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace tellatro.e_Sklepy.Shoper.Model.Converters
{
    internal class TranslationsConverter<T> : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            // Accepts every type, so it only affects the members it is explicitly attached to.
            return true;
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // JObject.Load throws if the token is not an object. For example, {"pl_PL":{...}}
            // yields one entry with the key pl_PL.
            JObject jsonObject = JObject.Load(reader);

            var result = new SerializableDictionary<string, T>();

            foreach (var property in jsonObject.Properties())
            {
                result.Add(property.Name, property.Value.ToObject<T>());
            }

            return result;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotImplementedException("Unnecessary ");
        }
    }
}
