using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Proxies.Utils;

namespace Connectivity.Application.VaultBase
{
    public partial class ApplicationClass
    {
        /// <summary>
        /// Points the document services (Connectivity.Services.Document, which call the server under
        /// the proxies' security context) at the connection's sign-in, so that objects the application
        /// turns into document-service objects are read under it.
        /// </summary>
        private static void UseDocumentServices(Connection connection)
        {
            if (connection == null)
                return;
            SecurityContext current = CommonProxyInfo.Instance.SecurityContext;
            if (current != null && current.Ticket == connection.Ticket && current.KnowledgeVault == connection.Vault)
                return;
            CommonProxyInfo.Instance.SecurityContext = new SecurityContext(connection.Server, connection.Vault, connection.UserName, null)
            {
                Ticket = connection.Ticket,
                UserID = connection.UserID
            };
        }
    }
}
