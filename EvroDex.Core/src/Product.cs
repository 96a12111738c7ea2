/*
 * Catalog record for a device product, filled from JSON through the lower-case property names
 * given in the attributes.
 */
using Newtonsoft.Json;

namespace EvroDex.Core
{
    public class Product
    {
        /// <summary>
        /// Id is a read-only alias of DeviceId, so lookups by Id match the JSON deviceId key.
        /// </summary>
        public string Id
        {
            get { return DeviceId; }
        }

        /// <summary>
        /// Json.NET fills the private setter because of the JsonProperty attribute; nothing in the
        /// class sets it, so the value comes from deserialization.
        /// </summary>
        [JsonProperty(PropertyName = "deviceId")]
        public string DeviceId { get; private set; }

        [JsonProperty(PropertyName = "descriptionLine1")]
        public string DescriptionLine1 { get; set; }

        [JsonProperty(PropertyName = "descriptionLine2")]
        public string DescriptionLine2 { get; set; }

        [JsonProperty(PropertyName = "category")]
        public string Category { get; set; }

        [JsonProperty(PropertyName = "family")]
        public string Family { get; set; }

		[JsonProperty(PropertyName = "name")]
		public string Name { get; set; }

        [JsonProperty(PropertyName = "previewImage")]
        public string PreviewImage { get; set; }

		[JsonProperty(PropertyName = "csdd")]
		public string CsddPath { get; set; }
    }
}
