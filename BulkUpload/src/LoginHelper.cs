using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Forms.Settings;
using Autodesk.DataManagement.Client.Framework.Vault.Library;

namespace BulkUpload
{
    /// <summary>
    /// The wizard's one vault connection: signed in through the framework's sign-in dialog at the
    /// Start step and signed out when the wizard closes.
    /// </summary>
    public sealed class LoginHelper
    {
        private static readonly LoginHelper s_instance = new LoginHelper();

        private LoginHelper()
        {
        }

        public static LoginHelper Instance
        {
            get { return s_instance; }
        }

        public Connection Connection { get; set; }

        /// <summary>Shows the sign-in dialog; false when the user cancels it.</summary>
        public bool LogIn()
        {
            LoginSettings settings = new LoginSettings { DialogCaption = GeneralUtils.ResourceUtil.GetString("IDS_VAULT") };
            Connection = Autodesk.DataManagement.Client.Framework.Vault.Forms.Library.Login(settings);
            return Connection != null;
        }

        public void LogOut()
        {
            if (Connection == null)
                return;
            ConnectionManager.LogOut(Connection);
            Connection = null;
        }
    }
}
