namespace Autodesk.Forge.SimpleShare.Client.Entities
{
    using Autodesk.Extensions;
    using Newtonsoft.Json;

    /// <summary>
    /// Response describing an object stored in cloud object storage, read from the storage
    /// service's JSON.
    /// </summary>
    public class UploadFileToOSSResponse
    {

        /// <summary>
        /// The key of the bucket containing the object
        /// </summary>
        [JsonProperty("bucketKey", NullValueHandling = NullValueHandling.Ignore)]
        public string bucketKey { get; set; }

        /// <summary>
        /// The object's resource id.
        /// </summary>
        [JsonProperty("objectId", NullValueHandling = NullValueHandling.Ignore)]
        public string objectId { get; set; }
        /// <summary>
        /// The object's storage id.
        /// </summary>
        [JsonProperty("objectKey", NullValueHandling = NullValueHandling.Ignore)]
        public string objectKey { get; set; }

        /// <summary>
        /// A unique sha1 hash of the object
        /// </summary>
        [JsonProperty("sha1", NullValueHandling = NullValueHandling.Ignore)]
        public string sha1 { get; set; }

        /// <summary>
        /// The size of the object in bytes
        /// </summary>
        [JsonProperty("size", NullValueHandling = NullValueHandling.Ignore)]
        public long size { get; set; }

        /// <summary>
        /// Gets or sets the Content Type
        /// </summary>
        [JsonProperty("contentType", NullValueHandling = NullValueHandling.Ignore)]
        public string contentType { get; set; }

        /// <summary>
        /// the HTTP location of the object
        /// </summary>
        [JsonProperty("location", NullValueHandling = NullValueHandling.Ignore)]
        public string location { get; set; }
    }
}
