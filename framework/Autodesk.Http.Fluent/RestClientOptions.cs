using System;

namespace Autodesk.Http
{
    /// <summary> Where a REST client sends its requests, and how long it waits for an answer. </summary>
    public class RestClientOptions
    {
        public UriFragment Host { get; set; }

        public TimeSpan Timeout { get; set; } = TimeSpan.FromSeconds(100);
    }

    /// <summary> The scheme, host and port that a request's path is appended to. </summary>
    public class UriFragment
    {
        public string Scheme { get; set; } = "https";

        public string Host { get; set; }

        /// <summary> -1 keeps the scheme's default port. </summary>
        public int Port { get; set; } = -1;

        public Uri ToUri()
        {
            return new UriBuilder(Scheme, Host, Port).Uri;
        }
    }
}
