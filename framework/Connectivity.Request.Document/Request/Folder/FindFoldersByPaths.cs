/*
 * Looks up vault folders by path in a single call to the folder services, after selecting the
 * stored connection. Result holds the returned list, which matches the input paths by position.
 */
using System.Collections.Generic;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Request.Document.Internal.Utils;
using Connectivity.Request.Runtime;
using Connectivity.Services.Document;

namespace Connectivity.Request.Document.Request.Folder
{
    /// <summary> The folders at the vault paths, in order; a path with no folder gives null. </summary>
    public class FindFoldersByPaths : RequestBase
    {
        private readonly Connection m_connection;
        private readonly string[] m_paths;

        public FindFoldersByPaths(Connection connection, string[] folderPaths)
        {
            m_connection = connection;
            m_paths = folderPaths;
        }

        public List<global::Connectivity.Services.Document.Folder> Result { get; private set; }

        public override void Execute(RequestContext context)
        {
            ProxyContext.Use(m_connection);
            // GetFolderByPath also relies on this call, passing a one-path array and taking its
            // first entry.
            Result = FolderServices.Instance.FindFoldersByPaths(m_paths);
        }
    }
}
