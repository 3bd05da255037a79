// Added for the job processor (issue 9): the client's keeper of its vault connection.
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
    }
}
