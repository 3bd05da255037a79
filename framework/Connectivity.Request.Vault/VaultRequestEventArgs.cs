using System;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;

namespace Connectivity.Request.Vault
{
    /// <summary> The arguments of a request against the vault: the connection it runs on (a request context's RequestArgs). </summary>
    public class VaultRequestEventArgs : Connectivity.Request.Common.CommonRequestEventArgs
    {
        public VaultRequestEventArgs(Connection connection)
        {
            VDFConnection = connection;
        }

        public Connection VDFConnection { get; private set; }
    }
}
