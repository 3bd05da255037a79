// Added for the job processor: the client's keeper of its vault connection.
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;

namespace Connectivity.Common.Vault
{
    /// <summary> Keeps the vault connection of the running product. </summary>
    public class VaultConnectionManager
    {
        public Connection Connection { get; private set; }

        /// <summary> Takes up a connection once its sign-in has succeeded. </summary>
        public void PostSignIn(Connection connection)
        {
            Connection = connection;
        }

        /// <summary> Raised when the connection has been given up at sign-out. </summary>
        public event System.EventHandler VaultSignout;

        /// <summary> Ends the connection's server session before the program signs out or closes (nothing without a connection). </summary>
        public void PreSignOut(Connection connection)
        {
            if (connection != null)
                Autodesk.DataManagement.Client.Framework.Vault.Library.ConnectionManager.LogOut(connection);
        }

        /// <summary> Gives up the connection once the product has signed out. </summary>
        public void PostSignOut()
        {
            Connection = null;
            VaultSignout?.Invoke(this, System.EventArgs.Empty);
        }
    }
}
