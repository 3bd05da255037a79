/*
 * Wraps Vault Role records in SvrRole objects that expose each role's name, with a static lookup
 * that fetches a user's roles through VaultCoreServicesGateWay.
 */
using System.Collections.Generic;
using Autodesk.Connectivity.WebServices;


namespace BulkUpload.Server
{
    /// <summary>
    /// This is a wrapper class for the Autodesk.Connectivity.Webservices.Role class
    /// </summary>

    public class SvrRole
    {
        // member field
        private Role m_userRole;

        public SvrRole(Role userRole)
        {
            m_userRole = userRole;
        }

        // static methods
        public static List<SvrRole> GetUserRoles(long userId)
        {
            // A null array from the gateway gives null rather than an empty list, so callers must
            // check; otherwise there is one wrapper per Role in the gateway's order.
            Role[] m_SvrRoles = VaultCoreServicesGateWay.GetUserRoles(userId);

            // load roles
            if (m_SvrRoles != null)
            {
                List<SvrRole> m_aRoles = new List<SvrRole>();
                foreach (Role svrRole in m_SvrRoles)
                {
                    SvrRole aRole = new SvrRole(svrRole);
                    m_aRoles.Add(aRole);
                }
                return m_aRoles;
            }
            return null;
        }

        // properties
        public string Name
        {
            get { return m_userRole.Name; }
        }
    }
}
