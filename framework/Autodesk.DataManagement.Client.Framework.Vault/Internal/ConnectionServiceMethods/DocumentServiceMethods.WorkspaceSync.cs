using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;

namespace Autodesk.DataManagement.Client.Framework.Vault.Internal.ConnectionServiceMethods
{
    public partial class DocumentServiceMethods
    {
        /// <summary> The most files a workspace sync lists before it warns; 0 for no limit. </summary>
        public uint GetWorkspaceSyncFileLimit(Connection conn)
        {
            return Service(conn).GetWorkspaceSyncFileLimit();
        }
    }
}
