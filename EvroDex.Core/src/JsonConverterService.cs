/*
 * Serializes and deserializes JSON with Newtonsoft.Json, always passing the same two
 * type-preserving converters. These make float and TimeSpan values serialize as objects holding a
 * type name and a value.
 */
using System;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace EvroDex.Core
{
    public class JsonConverterService : IJsonConverterService
    {
        // DONT CHANGE!
        // If you changing something adapt the @TypePreservingConverter as well..
        readonly JsonConverter[] converter;

        public JsonConverterService()
        {
            // The array is built once per service instance and shared by every call.
            this.converter = new JsonConverter[] { new TypePreservingConverter<float>(), new TypePreservingConverter<TimeSpan>() };
        }

        public string Serialize(object o)
        {
            return JsonConvert.SerializeObject(o, converter);
        }

        public async Task<string> SerializeAsync(object o)
        {
            // The async variants run the synchronous call on the thread pool.
            // ConfigureAwait(false) means the continuation does not return to the caller's
            // context.
            return await Task.Run(() =>
            {
                return Serialize(o);
            }).ConfigureAwait(false);
        }

        public T Deserialize<T>(string jsonString)
        {
            return JsonConvert.DeserializeObject<T>(jsonString, converter);
        }

        public async Task<T> DeserializeAsync<T>(string jsonString)
        {
            return await Task.Run(() =>
            {
                return this.Deserialize<T>(jsonString);
            }).ConfigureAwait(false);
        }
    }
}
