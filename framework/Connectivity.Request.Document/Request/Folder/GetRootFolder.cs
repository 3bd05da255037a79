/*
 * Fetches the vault's root folder through the folder services after selecting the stored
 * connection, and keeps it in Result.
 */
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Request.Document.Internal.Utils;
using Connectivity.Request.Runtime;
using Connectivity.Services.Document;

namespace Connectivity.Request.Document.Request.Folder
{
    /// <summary> The vault's root folder ("$"). </summary>
    public class GetRootFolder : RequestBase
    {
        private readonly Connection m_connection;

        public GetRootFolder(Connection connection)
        {
            m_connection = connection;
        }

        public global::Connectivity.Services.Document.Folder Result { get; private set; }

        public override void Execute(RequestContext context)
        {
            ProxyContext.Use(m_connection);
            // FindFoldersBySearchConditions uses the same call as its starting point when it is
            // given no folders.
            Result = FolderServices.Instance.GetRootFolder();
        }
    }
}
