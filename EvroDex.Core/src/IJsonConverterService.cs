using System.Threading.Tasks;

namespace EvroDex.Core
{
    /// <summary>
    /// Service to convert to and from Json strings.
    /// </summary>
    public interface IJsonConverterService
    {
        /// <summary>
        /// Serializes an object to a json string.
        /// </summary>
        /// <returns>The serialize.</returns>
        /// <param name="o">O.</param>
        string Serialize(object o);

        /// <summary>
        /// Asynchronously serialize an object to a json string.
        /// </summary>
        /// <returns>The serialize async.</returns>
        /// <param name="o">O.</param>
        Task<string> SerializeAsync(object o);

        /// <summary>
        /// Deserializes a json string to a strongly typed object.
        /// </summary>
        /// <returns>The deserialize.</returns>
        /// <param name="jsonString">Json string.</param>
        /// <typeparam name="T">The strongly typed object.</typeparam>
        T Deserialize<T>(string jsonString);

        /// <summary>
        /// Asynchronously deserializes a json string to a strongly typed object.
        /// </summary>
        /// <returns>The deserialize async.</returns>
        /// <param name="jsonString">Json string.</param>
        /// <typeparam name="T">The strongly typed object.</typeparam>
        Task<T> DeserializeAsync<T>(string jsonString);
    }
}
