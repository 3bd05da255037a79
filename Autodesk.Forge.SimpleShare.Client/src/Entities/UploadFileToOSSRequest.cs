/*
 * Carries what a direct upload to OSS takes: the local file path, the target bucket and object
 * key, an access token, an environment name and a progress callback.
 */
namespace Autodesk.Forge.SimpleShare.Client.Entities
{
    using Autodesk.Extensions;
    using Autodesk.Http.Fluent;
    using Newtonsoft.Json;
    using System;

    public class UploadFileToOSSRequest
    {
        [JsonProperty("filePath", NullValueHandling = NullValueHandling.Ignore)]
        // Required to attach file while uploading
        public string filePath { get; set; }

        /// <summary>
        /// BucketName and ObjectKey keep PascalCase JSON keys, unlike the camel-case filePath,
        /// token and ossEnv.
        /// </summary>
        [JsonProperty("BucketName", NullValueHandling = NullValueHandling.Ignore)]
        public string BucketName { get; set; }

        [JsonProperty("ObjectKey", NullValueHandling = NullValueHandling.Ignore)]
        public string ObjectKey { get; set; }

        [JsonProperty("token", NullValueHandling = NullValueHandling.Ignore)]
        public string token { get; set; }

        [JsonProperty("ossEnv", NullValueHandling = NullValueHandling.Ignore)]
        public string ossEnv { get; set; }

        /// <summary>
        /// Progress callback for the upload. Unlike the other members, it has no JsonProperty
        /// attribute.
        /// </summary>
        public EventHandler<OSSProgressEventArgs> OnUploadProgress { get; set; }
    }
}
