using System;

namespace Connectivity.Explorer.Foundation
{
    public static partial class FoundationRequestWrapper
    {
        /// <summary>
        /// The address that opens an object in the explorer client: the server, the vault, the
        /// object's (URL-encoded) name and the query the caller adds ("&amp;ObjectType=...&amp;Command=...").
        /// </summary>
        public static string GenerateUrl(string encodedObjectName, string vault, string server, string query)
        {
            return string.Format("http://{0}/Explorer?Vault={1}&ObjectId={2}{3}", server, Uri.EscapeDataString(vault ?? string.Empty), encodedObjectName, query);
        }
    }
}
