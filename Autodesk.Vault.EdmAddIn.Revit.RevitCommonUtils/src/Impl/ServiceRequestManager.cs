/*
 * Builds Revit Server admin REST URIs and performs GET requests against them, returning the JSON
 * reply through a caller-supplied converter. IRevitServerPathManager parses a server path into
 * host and path. The path's '/' separators are then swapped for '|' and formatted into a request
 * schema under the base URI. Each request carries the user name, machine name and a fresh GUID
 * taken from ISystemEnv.
 */
using Autodesk.Vault.EdmAddIn.Revit.AddinIOC;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils.Objects;
using System;
using System.Net;
using System.IO;
using System.Text;
using System.Web.Script.Serialization;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils.Utils;

namespace Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils.Impl
{
    [ActiveClass(typeof(IServiceRequestManager))]
   public class ServiceRequestManager : IServiceRequestManager
    {
        #region --- Constant definition ---
        static string BASEURI = "http://{0}/RevitServerAdminRESTService" + 2024 + "/AdminRESTService.svc";
        const char PATH_SEPARATOR_REQUEST = '|';
        const char PATH_SEPARATOR_SERVERPATH = '/';
        const string REQUEST_SCHEMA_CONTENTS = "{0}/{1}/contents";
        const string REQUEST_SCHEMA_MODELINFO = "{0}/{1}/modelInfo";
        const string REQUEST_SCHEMA_SERVERPROP = "{0}/serverProperties";
        const string USER_NAME = "User-Name";
        const string USER_MACHINE_NAME = "User-Machine-Name";
        const string OPERATION_GUID = "Operation-GUID";
        /// <summary>
        /// Milliseconds, so 50 seconds per request.
        /// </summary>
        const int TIME_OUT = 50000;
        #endregion

        #region --- Field definition ---
    	private ISystemEnv _systemEnv = null;
        private IRevitServerPathManager _revitServerPathManager = null;
		#endregion

        #region --- Constructor ---
        public ServiceRequestManager(ISystemEnv systemEnv,
			IRevitServerPathManager revitServerPathManager)
        {
			this._systemEnv = systemEnv;
            this._revitServerPathManager = revitServerPathManager;
		}
        #endregion
	
		#region --- Support methods ---
		/// <summary>
		/// Every failure ends in default(T): an exception from the request, the read, the
		/// deserializer or the converter, a status of 400 or more, an empty body, or a null parse
		/// result. The response is closed in finally on each path.
		/// </summary>
		public T RequestRevitServerRestfulService<T>(string requestUri, Func<dynamic, T> convertor)
		{
            // Get response for rest service
            HttpWebRequest webRequest = WebRequest.Create(requestUri) as
                HttpWebRequest;
            // KeepAlive false closes the connection after each call instead of reusing it.
            webRequest.KeepAlive = false;
            webRequest.Timeout = TIME_OUT;
            webRequest.Headers.Add(USER_NAME, _systemEnv.GetUserName());
            webRequest.Headers.Add(USER_MACHINE_NAME, _systemEnv.GetUserMachineName());
            // GetGUID creates a new value on each call, so each request gets its own operation id.
            webRequest.Headers.Add(OPERATION_GUID, _systemEnv.GetGUID());

            HttpWebResponse response = null;
            try
            {
                response = webRequest.GetResponse() as HttpWebResponse;
                if ((int)response.StatusCode < 400)
                {
                    // Convert the response to JSon
                    string respText = "";
                    using (StreamReader sr = new StreamReader(response.GetResponseStream(),
                                Encoding.UTF8))
                    {
                        respText = sr.ReadToEnd(); // Response text in the JSon format

                        if (!String.IsNullOrEmpty(respText))
                        {
                            // Convert JSON string into object of dynamic type
                            JavaScriptSerializer jSerializer = new JavaScriptSerializer();
                            // DynamicJsonConverter lets the parsed JSON reach the converter as a
                            // dynamic object.
                            jSerializer.RegisterConverters(new[] { new DynamicJsonConverter() });
                            dynamic result = jSerializer.Deserialize(respText, typeof(object)); //Response in the object format

                            if (result != null)
                            {
                                return convertor(result);
                            }
                        }
                    }
                }
            }
            catch (Exception)
            { }
            finally
            {
                if (response != null)
                {
                    response.Close();
                }
            }
            return default(T);
		}
	
		public string GetRequestBasicURI(string revitServerHost)
		{
			return string.Format(BASEURI, revitServerHost);
		}
	
        public string GetFolderContentsRequestURI(string revitServerFolderPath)
        {
            return GetRSObjectRequestURI(REQUEST_SCHEMA_CONTENTS, revitServerFolderPath);
        }

        public string GetFileModelInfoRequestURI(string revitServerFilePath)
        {
            return GetRSObjectRequestURI(REQUEST_SCHEMA_MODELINFO, revitServerFilePath);
        }

        public string GetRSPropertiesRequestURI(string revitServerHost)
        {
            string revitServerHostRootUri = GetRequestBasicURI(revitServerHost);
            // The server-properties URI carries no path: it is the base URI followed by
            // /serverProperties.
            return string.Format(REQUEST_SCHEMA_SERVERPROP, revitServerHostRootUri);
        }
		#endregion

        #region --- Private method ---
        private string GetRequestPath(string revitServerPath)
        {
            // For example, Projects/Tower/A.rvt becomes Projects|Tower|A.rvt.
            return revitServerPath.Replace(PATH_SEPARATOR_SERVERPATH, PATH_SEPARATOR_REQUEST);
        }

        private string GetRSObjectRequestURI(string requestSchema, string revitServerObjectPath)
        {
            RevitServerPath path = _revitServerPathManager.GetRevitServerPath(revitServerObjectPath);
            string revitServerHostRootUri = GetRequestBasicURI(path.RevitServer);
            string path4Request = GetRequestPath(path.Path);
            return string.Format(requestSchema,
                                    revitServerHostRootUri,
                                    path4Request);
        }
        #endregion
    }
}
