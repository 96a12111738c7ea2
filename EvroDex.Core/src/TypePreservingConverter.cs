/*
 * Newtonsoft.Json converter for exactly type T, so a nullable float, for example, is not matched.
 * It writes each value wrapped with its runtime type name.
 */
using System;
using Newtonsoft.Json;

namespace EvroDex.Core
{
    public class TypePreservingConverter<T> : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof (T);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // For example, a float 1.5 is written as {"$type":"System.Single","$value":1.5}.
            writer.WriteStartObject();
            writer.WritePropertyName("$type");
            writer.WriteValue(value.GetType().FullName);
            writer.WritePropertyName("$value");
            writer.WriteValue(value);
            writer.WriteEndObject();
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue,
            JsonSerializer serializer)
        {
            // Do nothing. Return existing value.
            return existingValue;
        }
    }
}
