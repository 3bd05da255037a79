/*
 * Sends the folder ids in one server call, with the ids of the property definitions to add and to
 * remove, then reads each returned folder again by id to build the result list.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Request.Common;
using Connectivity.Request.Document.Internal.Utils;
using Connectivity.Request.Runtime;
using Connectivity.Services.Document;
using PropertyDefinition = Connectivity.Request.Foundation.Currency.PropertyDefinition;

namespace Connectivity.Request.DocumentPS.Requests.Folder
{
    using Folder = Connectivity.Services.Document.Folder;

    /// <summary> Adds and removes property definitions on folders; the result is the folders after the change. </summary>
    public class UpdateFolderPropertyDefinitions : CommonRequest<List<Folder>>
    {
        private readonly Connection m_connection;
        private readonly List<Folder> m_folders;
        private readonly List<PropertyDefinition> m_add;
        private readonly List<PropertyDefinition> m_remove;

        public UpdateFolderPropertyDefinitions(Connection connection, List<Folder> folders, List<PropertyDefinition> propDefsToAdd, List<PropertyDefinition> propDefsToRemove)
        {
            m_connection = connection;
            m_folders = folders;
            // Null add or remove lists become empty lists, so the server receives empty id arrays
            // rather than null.
            m_add = propDefsToAdd ?? new List<PropertyDefinition>();
            m_remove = propDefsToRemove ?? new List<PropertyDefinition>();
        }

        public override void Execute(RequestContext context)
        {
            // The folder list must not be null, because its ids are selected here.
            Autodesk.Connectivity.WebServices.Folder[] updated = m_connection.WebServiceManager.DocumentServiceExtensions.UpdateFolderPropertyDefinitions(
                m_folders.Select(f => f.Id).ToArray(), m_add.Select(p => p.Id).ToArray(), m_remove.Select(p => p.Id).ToArray());
            ProxyContext.Use(m_connection);
            // The result follows the order of the folders the server returned. Each one is read
            // again through FolderServices after the connection has been handed to ProxyContext.
            Result = updated.Select(f => FolderServices.Instance.GetFolder(f.Id)).ToList();
        }
    }
}
