using System;
using System.Net;

namespace DynamoServiceHost
{
    /// <summary>
    /// Asks a model server whether a model exists: RSN://server/folder/model.rvt is looked up with
    /// the server's REST "modelInfo" request (the request RevitCommonUtils' ServiceRequestManager
    /// builds), and exists when the server answers it.
    /// </summary>
    public class RevitServerRequestManager
    {
        private const string Prefix = "RSN://";
        private const string BaseUri = "http://{0}/RevitServerAdminRESTService2024/AdminRESTService.svc/{1}/modelInfo";

        public bool IsRevitServerFileExisted(string rsnPath)
        {
            if (string.IsNullOrEmpty(rsnPath) || !rsnPath.StartsWith(Prefix, StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }
            string serverPath = rsnPath.Substring(Prefix.Length);
            int slash = serverPath.IndexOf('/');
            if (slash <= 0)
            {
                return false;
            }
            var request = (HttpWebRequest)WebRequest.Create(string.Format(BaseUri, serverPath.Substring(0, slash), serverPath.Substring(slash).Replace('/', '|')));
            request.Headers.Add("User-Name", Environment.UserName);
            request.Headers.Add("User-Machine-Name", Environment.MachineName);
            request.Headers.Add("Operation-GUID", Guid.NewGuid().ToString());
            try
            {
                using (request.GetResponse())
                {
                    return true;
                }
            }
            catch (WebException)
            {
                return false;
            }
        }
    }
}
