/*
 * Finds a folder on behalf of a given connection. It first makes sure the shared proxy security
 * context matches that connection, then runs the id-only lookup.
 */
namespace Connectivity.Services.Document
{
    using Connectivity.Proxies.Utils;
    using Connection = Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections.Connection;

    /// <summary> The folder lookup in the form later callers use: the signed-in connection comes first. </summary>
    public partial class Folders
    {
        public Folder GetFolder(Connection connection, long folderId)
        {
            SecurityContext current = m_proxyInfo.SecurityContext;
            // A context with the same ticket and vault is kept. Any other context is replaced,
            // which also changes it for every later call made through m_proxyInfo.
            if (current == null || current.Ticket != connection.Ticket || current.KnowledgeVault != connection.Vault)
            {
                m_proxyInfo.SecurityContext = new SecurityContext(connection.Server, connection.Vault, connection.UserName, null)
                {
                    Ticket = connection.Ticket,
                    UserID = connection.UserID
                };
            }
            return GetFolder(folderId);
        }
    }
}
