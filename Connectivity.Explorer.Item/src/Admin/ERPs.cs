/*
 * Gives subclasses the connection held by the shared ConnectionManager singleton. The connection
 * is read again on every access and is not stored here.
 */
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Services.Item;

namespace Connectivity.Explorer.Item.Admin
{
    public class ERPs
    {
        public ERPs()
        {
        }

        protected static Connection Connection
        {
            get
            {
                return Connectivity.Application.VaultBase.ConnectionManager.Instance.Connection;
            }
        }
    }
}
