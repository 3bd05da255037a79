using System.Collections.Generic;
using System.Linq;
using Connectivity.Request.Foundation.Currency;

namespace Connectivity.Explorer.Document
{
    public static partial class RequestWrapper
    {
        /// <summary> Whether the vault requires file names to be unique in the whole vault. </summary>
        public static bool GetUniqueFileNameRequiredRequestWrapper()
        {
            return VaultUtils.Connection.WebServiceManager.DocumentService.GetUniqueFileNameRequired();
        }

        /// <summary>
        /// The entities of the given server classes that the custom object links to. The document
        /// server keeps no links of custom objects (it holds no custom objects), so there are none.
        /// </summary>
        public static List<IEntity> GetCustomEntityLinksRequestWrapper(Connectivity.Services.Document.CustomEntity customEntity, List<string> entityClassIds)
        {
            return new List<IEntity>();
        }

        /// <summary> Whether the signed-in user holds the permission (by its id). </summary>
        public static bool IsUserAllowed(long permissionId)
        {
            return VaultUtils.Connection.WebServiceManager.AdminService.GetPermissionsByUserId(VaultUtils.Connection.UserID).Any(p => p.Id == permissionId);
        }
    }
}
