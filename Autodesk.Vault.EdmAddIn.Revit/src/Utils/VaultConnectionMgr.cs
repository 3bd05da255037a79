using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using System.Linq;
using Connectivity.Application.VaultBase;
using Connectivity.Request.Runtime.Configuration;

namespace Autodesk.Vault.EdmAddIn.Revit.Utils
{
    /// <summary>
    /// The add-in's server session: signs in and out through the add-in's application object
    /// (VaultExplorerAppBase), says whether the add-in signs in when the host starts (the
    /// add-in's "AutoLogin" setting) and whether the signed-in user administers the
    /// configuration.
    /// </summary>
    internal class VaultConnectionMgr
    {
        private static readonly VaultConnectionMgr s_instance = new VaultConnectionMgr();

        public static VaultConnectionMgr Instance
        {
            get { return s_instance; }
        }

        /// <summary> The signed-in connection, or null. </summary>
        public Connection VaultConnection
        {
            get { return ConnectionManager.Instance.Connection; }
        }

        /// <summary> Whether the add-in signs in as the host starts. </summary>
        public bool IsAutoLogin
        {
            get
            {
                bool autoLogin;
                return bool.TryParse(ConfigUtil.GetApplicationSetting("AutoLogin"), out autoLogin) && autoLogin;
            }
        }

        /// <summary>
        /// Whether the signed-in user may change the vault's configuration (the folder mappings
        /// and the family search settings): one who holds the server's administrator role.
        /// </summary>
        public bool IsConfigurationAdmin
        {
            get
            {
                Connection connection = VaultConnection;
                return connection != null && connection.IsConnected
                    && connection.WebServiceManager.AdminService.GetRolesByUserId(connection.UserID).Any(r => r.Name == AdministratorRoleName);
            }
        }

        private const string AdministratorRoleName = "Administrator";

        /// <summary> Signs in; interactive shows the sign-in dialog, otherwise the last sign-in is restored where it can be. </summary>
        public void Login(bool interactive)
        {
            if (VaultConnection != null)
                return;
            VaultExplorerAppBase.Instance.SignIn(!interactive);
        }

        /// <summary> Signs out when signed in. </summary>
        public void Logout(bool interactive)
        {
            if (VaultConnection == null)
                return;
            VaultExplorerAppBase.Instance.SignOut();
        }
    }
}
