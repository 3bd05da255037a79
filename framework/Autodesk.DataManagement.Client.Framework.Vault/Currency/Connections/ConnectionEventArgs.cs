using System;

namespace Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections
{
    /// <summary> A connection that was opened or closed. </summary>
    public class ConnectionEventArgs : EventArgs
    {
        public ConnectionEventArgs(Connection connection)
        {
            Connection = connection;
        }

        public Connection Connection { get; private set; }
    }
}
