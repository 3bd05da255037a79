/*
 * Declares the SOAP client for the administration service, the header it sends, the server
 * configuration types it returns, and a static wrapper that fetches that configuration.
 * GetServerConfiguration builds a new proxy for each call, moves its URL to the context's host,
 * attaches the context's ticket and user id as the header, and runs the call through
 * SyncWebService, casting the untyped result to ServerCfg. An empty proxy class for the credential
 * management service is declared as well.
 */
using Connectivity.Proxies.Utils;

namespace Connectivity.Proxies.Admin.AdminServiceProxy
{
    /// <summary>The user and ticket sent with each call.</summary>
    public class SecurityHeader : System.Web.Services.Protocols.SoapHeader
    {
        public string Ticket { get; set; }
        public long UserId { get; set; }
    }

    /// <summary>Proxy of the administration service.</summary>
    [System.Web.Services.WebServiceBindingAttribute(Name = "AdminServiceSoap", Namespace = "http://AutodeskDM/Services/Admin/1/25/2010/")]
    public class AdminServiceWse : Microsoft.Web.Services3.WebServicesClientProtocol
    {
        public AdminServiceWse()
        {
            // The host and port of this default are replaced for each call by
            // AdjustWebMethodUrlHostName; a null or empty RemoteHost keeps it as it is.
            Url = "http://localhost/AutodeskDM/Services/AdminService.asmx";
        }

        public SecurityHeader SecurityHeaderValue { get; set; }
    }

    /// <summary>A content source: the application that reads and writes a file's properties.</summary>
    public class CtntSrc
    {
        public long Id { get; set; }
        public string SysName { get; set; }
        public string DispName { get; set; }
    }

    public class ServerCfg
    {
        public CtntSrc[] CtntSrcArray { get; set; }
    }
}

namespace Connectivity.Proxies.Admin
{
    using Connectivity.Proxies.Admin.AdminServiceProxy;

    /// <summary>Static wrappers over the administration web service.</summary>
    public static class AdminServiceMethods
    {
        public static ServerCfg GetServerConfiguration(SecurityContext secCtxt)
        {
            AdminServiceWse wse = new AdminServiceWse();
            // For example, a RemoteHost of "srv:8080" keeps the default path but sets host srv and
            // port 8080.
            wse.Url = SecurityUtilities.AdjustWebMethodUrlHostName(wse.Url, secCtxt.RemoteHost);
            // The header copies the ticket from the last SignIn, so a context that never signed in
            // sends a null ticket and user id 0.
            wse.SecurityHeaderValue = new SecurityHeader { Ticket = secCtxt.Ticket, UserId = secCtxt.UserID };
            // AdminServiceWse is not an ISecurityService, so SyncWebService rethrows a bad-ticket
            // fault here instead of signing in again.
            return (ServerCfg)new SyncWebService(wse).CallMethod("GetServerConfiguration");
        }
    }
}

namespace Connectivity.Proxies.Security.CredentialManagementServiceProxy
{
    /// <summary>Proxy of the credential management service.</summary>
    [System.Web.Services.WebServiceBindingAttribute(Name = "CredentialManagementServiceSoap", Namespace = "http://AutodeskDM/Services/CredentialManagement/1/25/2010/")]
    public class CredentialManagementServiceWse : Microsoft.Web.Services3.WebServicesClientProtocol
    {
    }
}
