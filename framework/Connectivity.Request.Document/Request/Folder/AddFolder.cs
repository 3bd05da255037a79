/*
 * Creates a folder under a parent in the vault. The constructor stores the connection, parent,
 * name and library flag. Execute selects the connection, then asks the folder services to add the
 * folder and keeps the returned folder in Result.
 */
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Request.Document.Internal.Utils;
using Connectivity.Request.Runtime;
using Connectivity.Services.Document;

namespace Connectivity.Request.Document.Request.Folder
{
    /// <summary> Adds a child folder (a library folder or not) under the parent; the result is the new folder. </summary>
    public class AddFolder : RequestBase
    {
        private readonly Connection m_connection;
        private readonly global::Connectivity.Services.Document.Folder m_parent;
        private readonly string m_name;
        private readonly bool m_isLibrary;

        public AddFolder(Connection connection, global::Connectivity.Services.Document.Folder parentFolder, string folderName, bool isLibrary)
        {
            m_connection = connection;
            m_parent = parentFolder;
            m_name = folderName;
            m_isLibrary = isLibrary;
        }

        public global::Connectivity.Services.Document.Folder Result { get; private set; }

        public override void Execute(RequestContext context)
        {
            ProxyContext.Use(m_connection);
            // Result stays null until this call returns, so it should be read only after Execute
            // has completed.
            Result = FolderServices.Instance.AddFolder(m_parent, m_name, m_isLibrary);
        }
    }
}
