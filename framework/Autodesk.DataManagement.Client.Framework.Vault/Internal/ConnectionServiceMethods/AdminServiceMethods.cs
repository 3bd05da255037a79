/*
 * Static wrappers that forward each call to the administration or knowledge vault service of the
 * given connection's web service manager, passing arguments and results through unchanged.
 */
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;

namespace Autodesk.DataManagement.Client.Framework.Vault.Internal.ConnectionServiceMethods
{
    /// <summary>The administration service's calls made under a connection.</summary>
    public static partial class AdminServiceMethods
    {
        /// <summary>
        /// No checks or caching happen here, so each call goes straight to the service and any
        /// exception it throws reaches the caller unchanged.
        /// </summary>
        public static Role[] GetRolesByUserId(Connection conn, long userId)
        {
            return conn.WebServiceManager.AdminService.GetRolesByUserId(userId);
        }

        public static Permis[] GetPermissionsByUserId(Connection conn, long userId)
        {
            return conn.WebServiceManager.AdminService.GetPermissionsByUserId(userId);
        }

        public static Group[] GetAllGroups(Connection conn)
        {
            return conn.WebServiceManager.AdminService.GetAllGroups();
        }

        public static GroupInfo[] GetGroupInfosByGroupIds(Connection conn, long[] groupIds)
        {
            return conn.WebServiceManager.AdminService.GetGroupInfosByGroupIds(groupIds);
        }
    }

    public static partial class KnowledgeVaultServiceMethods
    {
        public static string GetVaultOption(Connection conn, string name)
        {
            return conn.WebServiceManager.KnowledgeVaultService.GetVaultOption(name);
        }

        /// <summary>
        /// Returns nothing, so a failed write shows only as an exception from the service.
        /// </summary>
        public static void SetVaultOption(Connection conn, string name, string value)
        {
            conn.WebServiceManager.KnowledgeVaultService.SetVaultOption(name, value);
        }
    }
}
