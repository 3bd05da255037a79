/*
 * Input for the one-call SimpleShare upload: the file to send, an optional OSS environment and
 * progress callback, and the display name and viewer tool switches for the share.
 */
namespace Autodesk.Forge.SimpleShare.Client.Entities
{
    using Autodesk.Extensions;
    using Newtonsoft.Json;
    using System;
    using Autodesk.Http.Fluent;

    public class UploadFileToSimpleShareRequest
    {
        /// <summary>
        /// Required.Always makes Json.NET throw when filePath is missing or null on read, and when
        /// it is null on write. The other members are just skipped when null.
        /// </summary>
        [JsonProperty("filePath", Required = Required.Always)]
        public string filePath { get; set; }

        [JsonProperty("ossEnv", NullValueHandling = NullValueHandling.Ignore)]
        public string ossEnv { get; set; }

        /// <summary>
        /// Progress callback, with no JsonProperty attribute, unlike the members around it.
        /// </summary>
        public EventHandler<OSSProgressEventArgs> OnUploadProgress { get; set; }

        [JsonProperty("displayName", NullValueHandling = NullValueHandling.Ignore)]
        public string displayName { get; set; }

        /// <summary>
        /// The show* switches are held as strings, not booleans.
        /// </summary>
        [JsonProperty("showExplode", NullValueHandling = NullValueHandling.Ignore)]
        public string showExplode { get; set; }

        [JsonProperty("showMeasure", NullValueHandling = NullValueHandling.Ignore)]
        public string showMeasure { get; set; }

        [JsonProperty("showSection", NullValueHandling = NullValueHandling.Ignore)]
        public string showSection { get; set; }

        [JsonProperty("showModelBrowser", NullValueHandling = NullValueHandling.Ignore)]
        public string showModelBrowser { get; set; }
    }
}
