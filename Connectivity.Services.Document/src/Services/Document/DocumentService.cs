using System;
using System.Collections.Generic;

using securityproxy = Connectivity.Proxies.Security.SecurityServiceProxy;
using secproxy = Connectivity.Proxies.Security.SecurityServiceProxy;
using secmethod = Connectivity.Proxies.Security.SecurityServiceMethods;
using docproxy = Connectivity.Proxies.Document.DocumentServiceProxy;
using docmethod = Connectivity.Proxies.Document.DocumentServiceMethods;
using proxyinfo = Connectivity.Proxies.Utils.CommonProxyInfo;

using Connectivity.Common.Windows;
using Connectivity.Services.Foundation;
using Connectivity.Common;

namespace Connectivity.Services.Document
{
    /// <summary>
    /// Lazily built shared Acls bound to the global proxy info; dropped when the security context
    /// changes so the next access builds a fresh one.
    /// </summary>
    public static class AclServices
    {
        private static Acls m_service;

        public static Acls Instance
        {
            get 
            {
                if (m_service == null)
                {
                    m_service = new Acls(proxyinfo.Instance);
                    proxyinfo.Instance.SecurityContextChanged += new EventHandler(Proxy_SecurityContextChanged);
                }

                return m_service; 
            }
        }


        private static void Proxy_SecurityContextChanged(object sender, EventArgs e)
        {
            // Unsubscribing with a new delegate instance works because static method delegates
            // compare equal by target method.
            m_service = null;
            proxyinfo.Instance.SecurityContextChanged -= new EventHandler(Proxy_SecurityContextChanged);
        }
    }

    public class Acls
    {
        private proxyinfo m_proxyInfo;

        public Acls(proxyinfo proxyInfo)
        {
            m_proxyInfo = proxyInfo;
        }


        /// <summary>
        /// Updates the security settings (ACL: Access Control List) on the
        /// specified entity.
        ///     An ACL consists of a list of 'ACE's (Access Control Entries).
        /// </summary>
        /// <param name="entityId">Entity on which access is being granted, revoked, or modified.</param>
        /// <param name="aces">List of ACEs granting access.</param>
        /// <param name="prpg">Determines how the security settings
        /// will be propagated up or down the hierarchy.</param>
        /// <returns>ACL object for the new settings, or null if the server returned none.</returns>
        public Acl UpdateACL(long entityId,
                             List<Ace> aces,
                             PropagateType prpg)
        {
            // A null ace list throws here before any server call.
            secproxy.ACE[] serverAces = ConvertToProxyAceArray(aces);

            secproxy.ACL serverAcl = 
                secmethod.UpdateACL(m_proxyInfo.SecurityContext,
                                entityId, serverAces, prpg);

            // A null ACL from the server becomes null rather than an empty Acl.
            if (serverAcl != null)
                return new Acl(serverAcl.Id, BuildAceListFromACL(serverAcl));
            else
                return null;
        }


        /// <summary>
        /// Returns a list of impacted restrictions based on the passed set of 
        /// new ACE entries.
        /// </summary>
        /// <param name="entityId">Entity on which security is being changed.</param>
        /// <param name="aces">List of ACEs granting access.</param>
        /// <returns>Restrictions (references to documents or items) whose security is getting
        /// superceded by the new settings.</returns>
        public securityproxy.SecRestric[] GetACLUpdateRestrictions(long entityId, List<Ace> aces)
        {
            secproxy.ACE[] serverAces = ConvertToProxyAceArray(aces);

            secproxy.SecRestric[] restricts = 
                secmethod.GetACLUpdateRestrictions(
                        m_proxyInfo.SecurityContext, entityId, serverAces);

            return restricts;
        }


        /// <summary>
        /// Returns the ACLs for the specified entities.
        /// </summary>
        /// <param name="entityIds">Entity ids for the ACL retrieval request.</param>
        /// <returns>ACL for the entities requested.</returns>
        public Acl[] GetACLsByEntityIds(long[] entityIds)
        {
            // The result array keeps the server's order; a null entry stays null in the same slot.
            secproxy.ACL[] aclArray = secmethod.GetACLsByEntityIds(
                                        m_proxyInfo.SecurityContext, entityIds);
            
            // A null array from the server would throw here.
            Acl[] retArray = new Acl[aclArray.Length];

            for (int i = 0; i < aclArray.Length; i++)
            {
                securityproxy.ACL serverAcl = aclArray[i];

                if (serverAcl == null)
                {
                    retArray[i] = null;
                }
                else
                {
                    List <Ace> aces = BuildAceListFromACL(serverAcl);
                    Acl acl = new Acl(serverAcl.Id, aces);
                    retArray[i] = acl;
                }
            }

            return retArray;
        }

        /// <summary>
        /// Gets the entities and their ACLs for the list of entity ids.
        /// </summary>
        /// <param name="entityIds">Id of entities</param>
        /// <returns>The entity ACL sets</returns>
        public EntAclSets GetEntityAclSets(long[] entityIds)
        {
            secproxy.EntsAndACLs serverEntsAndAcls =
                secmethod.GetEntACLsByEntityIds(m_proxyInfo.SecurityContext, entityIds);
            return new EntAclSets(serverEntsAndAcls);
        }

        /// <summary>
        /// Sets the system ACL with the specified aclId on all the entities in the list.
        /// </summary>
        /// <param name="entityIds">Entity Ids to change</param>
        /// <param name="aclId">Id of the system acl to be set for all the entities in the list</param>
        public void SetSystemAcl(long[] entityIds, long aclId)
        {
            secmethod.SetSystemAcls(m_proxyInfo.SecurityContext, entityIds, aclId);
        }


        /// <summary>
        /// Create a system ACL from an array of ACEs.
        /// </summary>
        /// <param name="entries">ACE entires in an array.</param>
        /// <returns>ACL object reflecting the new ACL</returns>
        public Acl CreateSystemACL(Ace[] entries)
        {
            // Null entries give null without calling the server; an empty array still creates an
            // ACL.
            Acl acl = null;
            if (entries != null)
            {
                secproxy.ACE[] serverAces = ConvertToProxyAceArray(entries);

                secproxy.ACL serverAcl =
                    secmethod.AddSystemACL(m_proxyInfo.SecurityContext, serverAces);

                // The server reply is used without a null check, unlike UpdateACL.
                acl = new Acl(serverAcl.Id, BuildAceListFromACL(serverAcl));
            }
            return acl;
        }

        /// <summary>
        /// Each ACE copies the user or group id and all its permissions one for one.
        /// </summary>
        private secproxy.ACE[] BuildACEArrayFromAcl(Acl acl)
        {
            secproxy.ACE[] entries = new secproxy.ACE[acl.Aces.Count];
            int idx = 0;
            foreach (Ace ace in acl.Aces)
            {
                secproxy.ACE serverAce = new secproxy.ACE();

                serverAce.UserGrpId = ace.GroupUserId;

                serverAce.PermisArray = new secproxy.AccessPermis[ace.AccessPermissions.Count];

                int ix = 0;
                foreach (AccessPermission accPerms in ace.AccessPermissions)
                {
                    secproxy.AccessPermis serverAccPerm = new secproxy.AccessPermis();
                    serverAccPerm.Id = accPerms.Id;
                    serverAccPerm.Val = accPerms.Value;
                    serverAce.PermisArray[ix++] = serverAccPerm;
                }
                entries[idx++] = serverAce;
            }
            return entries;
        }

        /// <summary>
        /// Builds the ACE list from the ACL.
        /// </summary>
        /// <param name="serverAcl">The ACL.</param>
        /// <returns>ACE list</returns>
        public List<Ace> BuildAceListFromACL(secproxy.ACL serverAcl)
        {
            // A null ACL or missing ACE array yields an empty list, and an ACE without permissions
            // gets an empty permission list, so callers can iterate without checks.
            List<Ace> aceList = new List<Ace>();
            if (serverAcl != null && serverAcl.ACEArray != null)
            {
                foreach (secproxy.ACE serverAce in serverAcl.ACEArray)
                {
                    Ace ace = new Ace();
                    ace.GroupUserId = serverAce.UserGrpId;
                    ace.AccessPermissions = new List<AccessPermission>();
                    if (serverAce.PermisArray != null)
                    {
                        foreach (secproxy.AccessPermis serverAccessPerm in serverAce.PermisArray)
                        {
                            ace.AccessPermissions.Add(
                                new AccessPermission(serverAccessPerm.Id, serverAccessPerm.Val));
                        }
                    }
                    aceList.Add(ace);
                }
            }
            return aceList;
        }

        /// <summary>
        /// Builds the proxy array from an external access permission list.
        /// </summary>
        /// <param name="accessPermissions">List of AccessPermissions</param>
        /// <returns>Array of proxy AccessPermis objects.</returns>
        public secproxy.AccessPermis[] BuildPermissionArrayFromList(List<AccessPermission> accessPermissions)
        {
            // A null permission list throws; an empty one yields an empty array.
            secproxy.AccessPermis[] permisArray = new secproxy.AccessPermis[accessPermissions.Count];

            int idx = 0;
            foreach (AccessPermission accPerms in accessPermissions)
            {
                secproxy.AccessPermis serverAccPerm = new secproxy.AccessPermis();
                serverAccPerm.Id = accPerms.Id;
                serverAccPerm.Val = accPerms.Value;
                permisArray[idx] = serverAccPerm;
                idx++;
            }

            return permisArray;
        }

        /// <summary>
        /// Builds a proxy array object (ACE) from a list of permissions.
        /// </summary>
        /// <param name="entries">List of entries to be made into an array.</param>
        /// <returns>an array of entries</returns>
        public secproxy.ACE[] ConvertToProxyAceArray(IList<Ace> entries)
        {
            // Order is kept: element i of the result comes from entries[i].
            secproxy.ACE[] aces = new secproxy.ACE[entries.Count];
            for (int i = 0; i < entries.Count; i++)
            {
                secproxy.ACE aceData = new secproxy.ACE();
                aceData.UserGrpId = entries[i].GroupUserId;
                aceData.PermisArray = BuildPermissionArrayFromList(entries[i].AccessPermissions);
                aces[i] = aceData;
            }
            return aces;
        }
    }
}
