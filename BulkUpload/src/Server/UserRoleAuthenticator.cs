using System;
using System.Collections.Generic;
using Autodesk.Connectivity.WebServices;

namespace BulkUpload.Server
{
    /// <summary>
    /// This class is to check the user role of the current Vault user.
    /// </summary>
    public sealed class UserRoleAuthenticator
    {
        /// <summary>
        /// Private constructor: the class only exposes static checks.
        /// </summary>
        private UserRoleAuthenticator()
        {
        }

        public static bool IsAuthorizedUser()
        {
            return HasPermissions(VaultCoreServicesGateWay.GetUserPermssions());
        }

        /// <summary>
        /// A null permission list counts as unauthorized. Duplicate IDs collapse in the set, and
        /// extra IDs are allowed; every required ID must be present.
        /// </summary>
        private static bool HasPermissions(Permis[] permissions)
        {
            if (permissions == null)
            {
                return false;
            }

            HashSet<Int64> permissionSet = new HashSet<Int64>();
            foreach (Permis permission in permissions)
            {
                permissionSet.Add(permission.Id);
            }

            // Vault permission IDs used by Autoloader
            return userPermissionIds.IsSubsetOf(permissionSet);            
        }

        /// <summary>
        /// All seven IDs are required, so a user holding six of them is refused.
        /// </summary>
        private static HashSet<Int64> userPermissionIds = new HashSet<Int64>(
                new Int64[] { 1, 2, 3, 4, 6, 12, 77 });
    }
}
