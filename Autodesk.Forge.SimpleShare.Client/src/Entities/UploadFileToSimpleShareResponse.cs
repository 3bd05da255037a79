/*
 * Result of the one-call SimpleShare upload: the session id, the viewer and thumbnail URLs, and
 * the share, session and file objects.
 */
namespace Autodesk.Forge.SimpleShare.Client.Entities
{
    using Autodesk.Extensions;
    using Newtonsoft.Json;

    public class UploadFileToSimpleShareResponse
    {
        [JsonProperty("sessionId", NullValueHandling = NullValueHandling.Ignore)]
        public string sessionId { get; set; }

        [JsonProperty("viewerUrl", NullValueHandling = NullValueHandling.Ignore)]
        public string viewerUrl { get; set; }

        [JsonProperty("thumbnailUrl", NullValueHandling = NullValueHandling.Ignore)]
        public string thumbnailUrl { get; set; }

        /// <summary>
        /// These three have no JsonProperty attribute, so Json.NET uses the property names as
        /// written and includes them even when null.
        /// </summary>
        public CreateShareResponse shareItem { get; set; }

        public SessionItem sessionItem { get; set; }

        public FileItem fileItem { get; set; }
    }
}
