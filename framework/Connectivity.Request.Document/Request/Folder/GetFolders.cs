/*
 * Lists the folders below a parent through the folder services, after selecting the stored
 * connection. The recurse flag is passed straight through and decides between direct children and
 * every folder below.
 */
using System.Collections.Generic;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Request.Document.Internal.Utils;
using Connectivity.Request.Runtime;
using Connectivity.Services.Document;

namespace Connectivity.Request.Document.Request.Folder
{
    /// <summary> The child folders of a folder, or all folders below it when recursing. </summary>
    public class GetFolders : RequestBase
    {
        private readonly Connection m_connection;
        private readonly global::Connectivity.Services.Document.Folder m_parent;
        private readonly bool m_recurse;

        public GetFolders(Connection connection, global::Connectivity.Services.Document.Folder parentFolder, bool recurse)
        {
            m_connection = connection;
            m_parent = parentFolder;
            m_recurse = recurse;
        }

        public List<global::Connectivity.Services.Document.Folder> Result { get; private set; }

        public override void Execute(RequestContext context)
        {
            ProxyContext.Use(m_connection);
            // FindFoldersBySearchConditions and FindLinksBySearchConditions call the same service
            // with recurse set to true to widen their searches.
            Result = FolderServices.Instance.GetFolders(m_parent, m_recurse);
        }
    }
}
