/*
 * Looks up a single file by its vault path. Execute selects the connection and then asks the
 * document services for the file at that path, keeping whatever comes back, null included.
 */
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Request.Document.Internal.Utils;
using Connectivity.Request.Runtime;
using Connectivity.Services.Document;

namespace Connectivity.Request.Document.Request.File
{
    /// <summary> The file at the vault path ("$/folder/name"); null when there is none. </summary>
    public class FindFileByPath : RequestBase
    {
        private readonly Connection m_connection;
        private readonly string m_path;

        public FindFileByPath(Connection Connection, string virtualPath)
        {
            m_connection = Connection;
            m_path = virtualPath;
        }

        public global::Connectivity.Services.Document.File Result { get; private set; }

        public override void Execute(RequestContext context)
        {
            // The DocServices call on the next line runs after this connection is selected.
            ProxyContext.Use(m_connection);
            Result = DocServices.Instance.FindFilebyPath(m_path);
        }
    }
}
