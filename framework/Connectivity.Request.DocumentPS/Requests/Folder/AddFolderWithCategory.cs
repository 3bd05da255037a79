/*
 * Creates a folder under the parent's id through the document service. When a category is given,
 * it is set with a one-folder category update, and the folder that update returns becomes the
 * result.
 */
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Connectivity.Request.Common;
using Connectivity.Request.Runtime;
using WsFolder = Autodesk.Connectivity.WebServices.Folder;

namespace Connectivity.Request.DocumentPS.Requests.Folder
{
    /// <summary>
    /// Adds a folder (a library folder or not) under the parent and gives it the category, when one
    /// is given; the result is the new folder.
    /// </summary>
    public class AddFolderWithCategory : CommonRequest<WsFolder>
    {
        private readonly Connection m_connection;
        private readonly WsFolder m_parent;
        private readonly EntityCategory m_category;
        private readonly string m_name;
        private readonly bool m_isLibrary;

        public AddFolderWithCategory(Connection connection, WsFolder parentFolder, EntityCategory category, string folderName, bool isLibrary)
        {
            m_connection = connection;
            m_parent = parentFolder;
            m_category = category;
            m_name = folderName;
            m_isLibrary = isLibrary;
        }

        public override void Execute(RequestContext context)
        {
            WsFolder folder = m_connection.WebServiceManager.DocumentService.AddFolder(m_name, m_parent.Id, m_isLibrary);
            // A null category skips the update, leaving the folder as AddFolder returned it.
            if (m_category != null)
                folder = m_connection.WebServiceManager.DocumentServiceExtensions.UpdateFolderCategories(new[] { folder.Id }, new[] { m_category.ID })[0];
            Result = folder;
        }
    }
}
