/*
 * Each wrapper asks GetService for a new proxy configured from the context, calls the named web
 * method through SyncWebService, and casts the untyped result. SignIn must run before the other
 * calls, because it fills in the Ticket and UserID that their headers carry.
 */
using Connectivity.Proxies.Security.SecurityServiceProxy;
using Connectivity.Proxies.Utils;
using Connectivity.Services.Foundation;

namespace Connectivity.Proxies.Security
{
    /// <summary>Static wrappers over the security web service, each call under the caller's security context.</summary>
    public static class SecurityServiceMethods
    {
        /// <summary>
        /// A WebMethodTimeout setting that does not parse leaves the proxy's default. The header is
        /// a copy made now, so a later SignIn on the same context does not change a proxy that
        /// already exists.
        /// </summary>
        public static SecurityServiceWse GetService(SecurityContext secCtxt)
        {
            SecurityServiceWse wse = new SecurityServiceWse();
            wse.Url = SecurityUtilities.AdjustWebMethodUrlHostName(wse.Url, secCtxt.RemoteHost);
            wse.Timeout = SecurityUtilities.GetWebMethodTimeout(wse.Timeout);
            wse.SecurityHeaderValue = new SecurityHeader { Ticket = secCtxt.Ticket, UserId = secCtxt.UserID };
            return wse;
        }

        /// <summary>Signs in with the context's account and stores the new ticket and user id in it.</summary>
        public static void SignIn(SecurityContext secCtxt)
        {
            object argOut = null;
            // The method's out values come back in argOut as an object array.
            string ticket = (string)new SyncWebService(GetService(secCtxt)).CallMethod("SignIn",
                new object[] { secCtxt.UserName, secCtxt.Password, secCtxt.KnowledgeVault }, ref argOut);
            secCtxt.Ticket = ticket;
            // The first out value of SignIn is the user id.
            secCtxt.UserID = (long)((object[])argOut)[0];
        }

        /// <summary>
        /// Signs in again with the stored name and password, which replaces the context's ticket
        /// and user id.
        /// </summary>
        public static void ReSignIn(SecurityContext secCtxt)
        {
            SignIn(secCtxt);
        }

        public static ACL UpdateACL(SecurityContext secCtxt, long entityId, ACE[] aces, PropagateType prpg)
        {
            return (ACL)new SyncWebService(GetService(secCtxt)).CallMethod("UpdateACL", entityId, aces, prpg);
        }

        public static SecRestric[] GetACLUpdateRestrictions(SecurityContext secCtxt, long entityId, ACE[] aces)
        {
            return (SecRestric[])new SyncWebService(GetService(secCtxt)).CallMethod("GetACLUpdateRestrictions", entityId, aces);
        }

        /// <summary>
        /// A long[] cannot convert to object[], so params passes entityIds as one argument.
        /// </summary>
        public static ACL[] GetACLsByEntityIds(SecurityContext secCtxt, long[] entityIds)
        {
            return (ACL[])new SyncWebService(GetService(secCtxt)).CallMethod("GetACLsByEntityIds", entityIds);
        }

        public static EntsAndACLs GetEntACLsByEntityIds(SecurityContext secCtxt, long[] entityIds)
        {
            return (EntsAndACLs)new SyncWebService(GetService(secCtxt)).CallMethod("GetEntACLsByEntityIds", entityIds);
        }

        /// <summary>
        /// The service operation is named by this string, so the string must match the operation
        /// exactly, whatever this wrapper is called.
        /// </summary>
        public static void SetSystemAcls(SecurityContext secCtxt, long[] entityIds, long aclId)
        {
            new SyncWebService(GetService(secCtxt)).CallMethod("SetSystemACLs", entityIds, aclId);
        }

        public static ACL AddSystemACL(SecurityContext secCtxt, ACE[] aces)
        {
            // ACE[] converts to object[], so passing aces directly would send each ACE as its own
            // argument; wrapping the array makes it a single argument.
            return (ACL)new SyncWebService(GetService(secCtxt)).CallMethod("AddSystemACL", new object[] { aces });
        }
    }
}
