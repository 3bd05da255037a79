/*
 * Connection keeps the web service manager, vault, user and server passed to its constructor; the
 * other partial parts build their managers and keys from these values.
 */
using System;
using Autodesk.Connectivity.WebServicesTools;

namespace Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections
{
    /// <summary>
    /// A signed-in session with a vault on the document server: its web services, ticket and user.
    /// </summary>
    public partial class Connection
    {
        public Connection(WebServiceManager webServiceManager, string vault, long userId, string userName, string server)
        {
            WebServiceManager = webServiceManager;
            Vault = vault;
            UserID = userId;
            UserName = userName;
            Server = server;
        }

        public WebServiceManager WebServiceManager { get; private set; }
        public string Vault { get; private set; }
        public long UserID { get; private set; }
        public string UserName { get; private set; }
        public string Server { get; private set; }

        /// <summary>
        /// Read through WebServiceManager each time, so it follows that manager's current ticket;
        /// with a null manager this throws, unlike IsConnected.
        /// </summary>
        public string Ticket
        {
            get { return WebServiceManager.Ticket; }
        }
    }
}
