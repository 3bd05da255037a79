namespace Autodesk.Forge.SimpleShare.Client.Entities
{
    using Newtonsoft.Json;

    /// <summary> Opens an upload session for one file. </summary>
    public class CreateSessionRequest
    {
        [JsonProperty("filename", NullValueHandling = NullValueHandling.Ignore)]
        public string filename { get; set; }
    }

    /// <summary> Reads an upload session back. </summary>
    public class GetSessionRequest
    {
        [JsonProperty("sessionId", NullValueHandling = NullValueHandling.Ignore)]
        public string sessionId { get; set; }
    }

    /// <summary> Makes a viewer link for an uploaded object of a session. </summary>
    public class CreateShareRequest
    {
        [JsonProperty("ossUploadObjectId", NullValueHandling = NullValueHandling.Ignore)]
        public string ossUploadObjectId { get; set; }

        [JsonProperty("ossUploadSize", NullValueHandling = NullValueHandling.Ignore)]
        public string ossUploadSize { get; set; }

        [JsonProperty("uploadSessionTokenId", NullValueHandling = NullValueHandling.Ignore)]
        public string uploadSessionTokenId { get; set; }

        [JsonProperty("displayName", NullValueHandling = NullValueHandling.Ignore)]
        public string displayName { get; set; }

        [JsonProperty("showExplode", NullValueHandling = NullValueHandling.Ignore)]
        public string showExplode { get; set; }

        [JsonProperty("showMeasure", NullValueHandling = NullValueHandling.Ignore)]
        public string showMeasure { get; set; }

        [JsonProperty("showModelBrowser", NullValueHandling = NullValueHandling.Ignore)]
        public string showModelBrowser { get; set; }

        [JsonProperty("showSection", NullValueHandling = NullValueHandling.Ignore)]
        public string showSection { get; set; }
    }

    /// <summary> The share made for an upload: its viewer id and links. </summary>
    public class CreateShareResponse
    {
        [JsonProperty("viewerId", NullValueHandling = NullValueHandling.Ignore)]
        public string ViewerId { get; set; }

        [JsonProperty("viewerUrl", NullValueHandling = NullValueHandling.Ignore)]
        public string ViewerUrl { get; set; }

        [JsonProperty("thumbnailUrl", NullValueHandling = NullValueHandling.Ignore)]
        public string ThumbnailUrl { get; set; }
    }

    /// <summary> Removes a share. </summary>
    public class DeleteShareRequest
    {
        [JsonProperty("designShareId", NullValueHandling = NullValueHandling.Ignore)]
        public string designShareId { get; set; }
    }

    /// <summary> Asks the short link of a share. </summary>
    public class GetShareUrlRequest
    {
        [JsonProperty("designShareId", NullValueHandling = NullValueHandling.Ignore)]
        public string designShareId { get; set; }
    }

    /// <summary> A file uploaded into a session. </summary>
    public class FileItem
    {
        [JsonProperty("id", NullValueHandling = NullValueHandling.Ignore)]
        public string id { get; set; }

        [JsonProperty("fileName", NullValueHandling = NullValueHandling.Ignore)]
        public string fileName { get; set; }
    }
}
