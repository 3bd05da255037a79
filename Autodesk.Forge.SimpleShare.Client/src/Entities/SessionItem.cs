/*
 * Holds the state of an upload session as exchanged in JSON: its id and owner, status and progress
 * figures, polling limits and URLs, and the OSS bucket, token and object name for the file. Every
 * member has a camel-case JSON key, and null values are skipped when reading and writing.
 */
namespace Autodesk.Forge.SimpleShare.Client.Entities
{
    using Autodesk.Extensions;
    using Newtonsoft.Json;

    public class SessionItem
    {
        [JsonProperty("id", NullValueHandling = NullValueHandling.Ignore)]
        public string id { get; set; }

        /// <summary>
        /// status is an int, so it is always written. Because of NullValueHandling.Ignore, a JSON
        /// null is skipped on read and leaves it at 0 instead of failing.
        /// </summary>
        [JsonProperty("status", NullValueHandling = NullValueHandling.Ignore)]
        public int status { get; set; }

        [JsonProperty("uploadedFileSize", NullValueHandling = NullValueHandling.Ignore)]
        public string uploadedFileSize { get; set; }

        /// <summary>
        /// The progress values are held as strings, not numbers, so callers doing arithmetic on
        /// them must parse them first.
        /// </summary>
        [JsonProperty("uploadedPercent", NullValueHandling = NullValueHandling.Ignore)]
        public string uploadedPercent { get; set; }

        [JsonProperty("translatingPercent", NullValueHandling = NullValueHandling.Ignore)]
        public string translatingPercent { get; set; }

        [JsonProperty("viewerId", NullValueHandling = NullValueHandling.Ignore)]
        public string viewerId { get; set; }

        [JsonProperty("userId", NullValueHandling = NullValueHandling.Ignore)]
        public string userId { get; set; }

        [JsonProperty("userEmail", NullValueHandling = NullValueHandling.Ignore)]
        public string userEmail { get; set; }

        [JsonProperty("s3CheckSessionUrl", NullValueHandling = NullValueHandling.Ignore)]
        public string s3CheckSessionUrl { get; set; }

        /// <summary>
        /// The poll timing values are strings too, and nothing here parses or checks them.
        /// </summary>
        [JsonProperty("pollTimeOutInSeconds", NullValueHandling = NullValueHandling.Ignore)]
        public string pollTimeOutInSeconds { get; set; }

        [JsonProperty("pollGiveUpInSeconds", NullValueHandling = NullValueHandling.Ignore)]
        public string pollGiveUpInSeconds { get; set; }

        [JsonProperty("uploadProgressUrl", NullValueHandling = NullValueHandling.Ignore)]
        public string uploadProgressUrl { get; set; }

        /// <summary>
        /// ossBucket, ossAccessToken and ossFileName together name the OSS target and the token for
        /// it, and the token is held here as plain text.
        /// </summary>
        [JsonProperty("ossBucket", NullValueHandling = NullValueHandling.Ignore)]
        public string ossBucket { get; set; }

        [JsonProperty("ossAccessToken", NullValueHandling = NullValueHandling.Ignore)]
        public string ossAccessToken { get; set; }

        [JsonProperty("ossFileName", NullValueHandling = NullValueHandling.Ignore)]
        public string ossFileName { get; set; }
    }
}
