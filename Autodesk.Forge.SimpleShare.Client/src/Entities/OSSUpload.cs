namespace Autodesk.Forge.SimpleShare.Client.Entities
{
    using Newtonsoft.Json;
    using System;
    using System.Collections.Generic;

    /// <summary> The signed links an object's bytes are sent to, and the key that completes the upload. </summary>
    public class GetOSSUploadUrlResponse
    {
        [JsonProperty("uploadKey")]
        public string UploadKey { get; set; }

        [JsonProperty("urls")]
        public List<string> Urls { get; set; }
    }

    /// <summary> Completes a signed upload. </summary>
    public class CompleteOSSUploadRequest
    {
        [JsonProperty("uploadKey")]
        public string UploadKey { get; set; }
    }

    /// <summary> How much of an upload has been sent, in percent. </summary>
    public class OSSProgressEventArgs : EventArgs
    {
        public OSSProgressEventArgs(int progress)
        {
            Progress = progress;
        }

        public int Progress { get; }
    }
}
