/*
 * Looks up one vault folder by path by using the folder services' multi-path lookup with a
 * one-element array and taking its only entry. The connection is selected first, and the flag
 * decides between returning null and throwing.
 */
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Request.Document.Internal.Utils;
using Connectivity.Request.Runtime;
using Connectivity.Services.Document;

namespace Connectivity.Request.Document.Request.Folder
{
    /// <summary> The folder at the vault path; null when there is none, unless asked to throw. </summary>
    public class GetFolderByPath : RequestBase
    {
        private readonly Connection m_connection;
        private readonly string m_path;
        private readonly bool m_throwIfNotFound;

        public GetFolderByPath(Connection connection, string folderPath, bool throwIfNotFound)
        {
            m_connection = connection;
            m_path = folderPath;
            m_throwIfNotFound = throwIfNotFound;
        }

        public global::Connectivity.Services.Document.Folder Result { get; private set; }

        public override void Execute(RequestContext context)
        {
            ProxyContext.Use(m_connection);
            Result = FolderServices.Instance.FindFoldersByPaths(new[] { m_path })[0];
            // Result is assigned before the throw, so a caller that catches
            // DirectoryNotFoundException (whose message is the path) still sees null in Result.
            if (Result == null && m_throwIfNotFound)
                throw new System.IO.DirectoryNotFoundException(m_path);
        }
    }
}
