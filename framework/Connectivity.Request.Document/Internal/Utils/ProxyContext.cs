using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Proxies.Utils;

namespace Connectivity.Request.Document.Internal.Utils
{
    /// <summary>
    /// Points the document services (Connectivity.Services.Document) at the connection's sign-in,
    /// so the requests that hand back their types call under it.
    /// </summary>
    internal static class ProxyContext
    {
        public static void Use(Connection connection)
        {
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
