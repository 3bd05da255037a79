using System;

namespace Autodesk.Forge.SimpleShare.Client.Entities
{
    using System.IO;
    using System.Threading;

    /// <summary>
    /// Parameter to pass into UploadInBackground().
    /// </summary>
    public class UploadParameter
    {
        /// <summary>
        /// The name of the bucket containing the object to which data will be uploaded. 
        /// </summary>
        public string BucketName { get; set; }

        /// <summary>
        /// The object key identifier. String length must be between 1 and 1024 chars. Only a small set of symbols is supported. 
        /// In addition to 10 numeric digit, 52 upper and lower case alphabets, the following 30 symbols are allowed: !-_.*'()/&$@=;:+, ?
        /// </summary>
        public string ObjectKey { get; set; }

        /// <summary>
        /// Authentication access token 
        /// </summary>
        public string Token { get; set; }

        /// <summary>
        /// OSS Endpoint URL.
        /// </summary>
        public string OSSEndpoint { get; set; }

        /// <summary>
        /// The IO data stream to be uploaded to OSS. If the data size is more than 5MB, the stream should be seekable. It is important to ensure the position offset is at 0.
        /// </summary>
        public Stream IOStreamArray { get; set; }

        /// <summary>
        /// The CancellationToken object to cancel an operation.
        /// </summary>
        public CancellationTokenSource CancellationToken { get; set; }

        /// <summary>
        /// The callback to invoke for each onProgress event.
        /// </summary>
        public EventHandler<OSSProgressEventArgs> OnProgress { get; set; }

        /// <summary>
        /// Progress is made.
        /// </summary>
        /// <param name="e"></param>
        public void Progress(OSSProgressEventArgs e)
        {
            // Copying the delegate into a local before the null check means that a handler removed
            // on another thread between the check and the call cannot lead to a null invocation.
            var temp = OnProgress;
            if (temp != null)
            {
                // Handlers receive this parameter object as the sender, so they can read its
                // bucket and key.
                temp(this, e);
            }
        }

    }
}
