/*
 * Declares the SOAP client of the security service, the header it sends, and the access control
 * types the service exchanges. An ACL holds ACEs, each pairing a user or group id with permission
 * id and value pairs. EntsAndACLs returns those lists together with one EntACL per entity, which
 * names the entity's ACL and system ACL by id.
 */
using Connectivity.Proxies.Utils;

namespace Connectivity.Proxies.Security.SecurityServiceProxy
{
    /// <summary>The user and ticket sent with each call.</summary>
    public class SecurityHeader : System.Web.Services.Protocols.SoapHeader
    {
        public string Ticket { get; set; }
        public long UserId { get; set; }
    }

    /// <summary>Proxy of the security service.</summary>
    [System.Web.Services.WebServiceBindingAttribute(Name = "SecurityServiceSoap", Namespace = "http://AutodeskDM/Services/Security/1/25/2010/")]
    public class SecurityServiceWse : Microsoft.Web.Services3.WebServicesClientProtocol
    {
        public SecurityServiceWse()
        {
            Url = "http://localhost/AutodeskDM/Services/SecurityService.asmx";
        }

        public SecurityHeader SecurityHeaderValue { get; set; }
    }

    public class AccessPermis
    {
        public long Id { get; set; }
        public bool Val { get; set; }
    }

    public class ACE
    {
        public long UserGrpId { get; set; }
        public AccessPermis[] PermisArray { get; set; }
    }

    public class ACL
    {
        public long Id { get; set; }
        public ACE[] ACEArray { get; set; }
    }

    public class EntACL
    {
        public long EntId { get; set; }
        public long ACLId { get; set; }
        /// <summary>
        /// The id of the ACL that SetSystemACLs assigned.
        /// </summary>
        public long SysACLId { get; set; }
    }

    public class EntsAndACLs
    {
        public ACL[] ACLArray { get; set; }
        public EntACL[] EntACLArray { get; set; }
    }

    /// <summary>A reason an access control list cannot be changed.</summary>
    public class SecRestric
    {
        /// <summary>
        /// The entity whose ACL cannot be changed, with its name and a numeric code.
        /// </summary>
        public long EntId { get; set; }
        public string EntName { get; set; }
        public int Code { get; set; }
    }
}
