/*
 * Passes through to the connection's document service the names of the external file uploaders
 * registered with the server.
 */
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;

namespace Autodesk.DataManagement.Client.Framework.Vault.Internal.ConnectionServiceMethods
{
    public partial class DocumentServiceMethods
    {
        public string[] GetRegisteredExternalFileUploaderNames(Connection conn)
        {
            return Service(conn).GetRegisteredExternalFileUploaderNames();
        }
    }
}
