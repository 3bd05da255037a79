/*
 * Holds the signed-in vault connection and explorer helper in one shared, settable instance;
 * WebServiceManager is read through the connection each time.
 */
using Autodesk.Connectivity.Explorer.ExtensibilityTools;
using Autodesk.Connectivity.WebServicesTools;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;

namespace Common.Vault
{
    /// <summary>The signed-in vault as the scripts get it; set by the extension at log-on.</summary>
    public class VaultServices
    {
        private static readonly VaultServices s_instance = new VaultServices();

        public static VaultServices Instance
        {
            get { return s_instance; }
        }

        public Connection VaultConnection { get; set; }

        public WebServiceManager WebServiceManager
        {
            // This is null until a connection is set, and it follows any later change of
            // VaultConnection.
            get { return VaultConnection == null ? null : VaultConnection.WebServiceManager; }
        }

        public IExplorerUtil ExplorerUtil { get; set; }
    }
}
