/*
 * Signs in to the vault server and makes the new connection the active data controller's. Missing
 * connect info is filled from the remembered sign-in. It first tries a direct log-in when the
 * parameters are silent, or automatic with auto-login remembered. If that fails and Interactive is
 * set, it falls back to the sign-in dialog. After a success the settings the connection reports
 * are written back as the remembered sign-in.
 */
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Addin.Vault;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Forms.Settings;
using Autodesk.DataManagement.Client.Framework.Vault.Library;
using Autodesk.DataManagement.Client.Framework.Vault.Results;
using VaultEntry = Autodesk.DataManagement.Addin.Vault.Entry;
using FrameworkEntry = Autodesk.DataManagement.Addin.Framework.Entry;

namespace Autodesk.DataManagement.Addin.Workflow
{
    /// <summary>
    /// The add-ins' sign-in: signs in to the document server with the data provider's connect
    /// info (what is missing there is taken from the remembered sign-in), or, when interactive and
    /// that does not sign in, through the sign-in dialog. The connection becomes the active data
    /// controller's and the sign-in is remembered. Execute answers true when signed in.
    /// </summary>
    public class Login
    {
        public bool Interactive { get; set; }

        public LoginDataProvider DataProvider { get; set; }

        public object Execute(object context)
        {
            DataController controller = VaultEntry.ActiveConnection;
            // When already signed in, it returns at once. The provider is not read and nothing is
            // saved.
            if (controller.IsConnected)
                return true;
            controller.Init();

            // Without a provider, IsAuto and IsSilent are both false. Then only the dialog can
            // sign in.
            ConnectParam param = DataProvider != null ? DataProvider.Param : new ConnectParam();
            // The provider's ConnectInfo is filled in place, so the caller sees the merged and
            // final values.
            ConnectInfo info = param.ConnectInfo ?? new ConnectInfo();
            // The remembered sign-in is always read under the default key.
            ConnectInfo remembered = VdfExtension.Preferenes.GetConnectionInfo(FrameworkEntry.Preferences);
            // Only empty fields are filled. For example, a provider with Server "S" and an empty
            // Vault keeps "S" and takes the remembered vault.
            if (string.IsNullOrEmpty(info.Server))
                info.Server = remembered.Server;
            if (string.IsNullOrEmpty(info.Vault))
                info.Vault = remembered.Vault;
            if (string.IsNullOrEmpty(info.UserName))
                info.UserName = remembered.UserName;
            info.Password = info.Password ?? string.Empty;

            Connection connection = null;
            bool haveSettings = !string.IsNullOrEmpty(info.Server) && !string.IsNullOrEmpty(info.Vault);
            // A silent sign-in is tried even without a server or vault. An automatic one needs
            // auto-login remembered and both names set.
            if (param.IsSilent || (param.IsAuto && remembered.IsAutoLogin && haveSettings))
            {
                // Windows authentication wins when both it and anonymous are set. Anonymous logs
                // in read-only.
                AuthenticationFlags flags = AuthenticationFlags.Standard;
                if (info.IsWindowsAuthentication)
                    flags = AuthenticationFlags.WindowsAuthentication;
                else if (info.IsAnonymous)
                    flags = AuthenticationFlags.ReadOnly;
                LogInResult result = ConnectionManager.LogIn(info.Server, info.Vault, info.UserName, info.Password, flags, null);
                // A failed log-in is dropped without a message, so the dialog can still be tried.
                if (result.Success)
                    connection = result.Connection;
            }
            // A silent sign-in that failed returns false even when Interactive is set.
            if (connection == null && Interactive && !param.IsSilent)
            {
                connection = Autodesk.DataManagement.Client.Framework.Vault.Forms.Library.Login(new LoginSettings
                {
                    DialogCaption = info.ConnectionName,
                    ServerName = info.Server,
                    VaultName = info.Vault,
                    UserName = info.UserName,
                });
            }
            if (connection == null)
                return false;

            // Taking the names from the connection means the values remembered are the ones
            // actually used, including any changed in the dialog.
            info.Server = connection.Server;
            info.Vault = connection.Vault;
            info.UserName = connection.UserName;
            controller.Connect(connection, info);
            // The settings are saved only after Connect. A failed sign-in returns false before
            // this point and leaves the remembered settings unchanged.
            VdfExtension.Preferenes.SaveConnectionInfo(FrameworkEntry.Preferences, info);
            return true;
        }
    }
}
