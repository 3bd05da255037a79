/*
 * Describes one file upload: the local path, an optional parent file, the owning session id, and
 * an optional hook that builds the multipart body from the request.
 */
namespace Autodesk.Forge.SimpleShare.Client.Entities
{
    using Autodesk.Extensions;
    using Autodesk.Http.Fluent;
    using Newtonsoft.Json;
    using System;
    using System.Net.Http;

    public class UploadFileRequest
    {
        [JsonProperty("filePath", NullValueHandling = NullValueHandling.Ignore)]
        // Required to attach file while uploading
        public string filePath { get; set; }

        [JsonProperty("parentFile", NullValueHandling = NullValueHandling.Ignore)]
        public string parentFile { get; set; }

        /// <summary>
        /// The id of the session the upload belongs to, such as SessionItem.id.
        /// </summary>
        [JsonProperty("sessionId", NullValueHandling = NullValueHandling.Ignore)]
        public string sessionId { get; set; }

        // Optional Content Stream MultipartFormDataContent Marshaller
        public Func<UploadFileRequest, MultipartFormDataContent> ContentStreamMarshaller { get; set; }
    }
}
