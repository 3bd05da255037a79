/*
 * Sets folder categories in one server call from a folder-to-category map, then reads each
 * returned folder again through the folder services. The result holds those request-layer folder
 * objects.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Connectivity.Request.Common;
using Connectivity.Request.Document.Internal.Utils;
using Connectivity.Request.Runtime;
using Connectivity.Services.Document;

namespace Connectivity.Request.DocumentPS.Requests.Categories
{
    using Folder = Connectivity.Services.Document.Folder;

    /// <summary> Gives each folder its category; the result is the folders read again after the change. </summary>
    public class UpdateFolderCategories : CommonRequest<List<Folder>>
    {
        private readonly Connection m_connection;
        private readonly Dictionary<Folder, EntityCategory> m_folderCategories;

        public UpdateFolderCategories(Connection connection, Dictionary<Folder, EntityCategory> folderCategories)
        {
            m_connection = connection;
            m_folderCategories = folderCategories;
        }

        public override void Execute(RequestContext context)
        {
            // A single snapshot of the pairs keeps the two id arrays aligned, so the i-th folder
            // id and the i-th category id come from the same entry.
            List<KeyValuePair<Folder, EntityCategory>> pairs = m_folderCategories.ToList();
            Autodesk.Connectivity.WebServices.Folder[] updated = m_connection.WebServiceManager.DocumentServiceExtensions.UpdateFolderCategories(
                pairs.Select(p => p.Key.Id).ToArray(), pairs.Select(p => p.Value.ID).ToArray());
            // Bound after the update call and before the folder services read the folders back.
            ProxyContext.Use(m_connection);
            // Each returned folder is fetched again by id, one call apiece. The list follows the
            // order of the server's returned array.
            Result = updated.Select(f => FolderServices.Instance.GetFolder(f.Id)).ToList();
        }
    }
}
