using System;
using System.Configuration;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Forms.Settings;
using Connectivity.Explorer.Framework;
using Connectivity.Request.Runtime;

namespace Connectivity.Application.VaultBase
{
    /// <summary>
    /// The explorer application of the vault: sign-in and sign-out of the connection, the About
    /// box's common parts and the hooks the editions override.
    /// </summary>
    public partial class ApplicationClass : ExplorerApp
    {
        public static string AboutBoxTitlePrefix
        {
            get { return "About"; }
        }

        /// <summary> The signed-in connection, or null. </summary>
        public Connection Connection { get; private set; }

        /// <summary> Raised after a sign-in. </summary>
        public event EventHandler AppSignin;

        /// <summary> Raised after a sign-out. </summary>
        public event EventHandler AppSignout;

        /// <summary> Raised before signing out; a handler may cancel it (an open edit dialog that is not closed). </summary>
        public event System.ComponentModel.CancelEventHandler AppSigningOut;

        /// <summary> The main window. </summary>
        public IWin32Window MainWindow
        {
            get { return ExplorerForm; }
        }

        /// <summary> The UI-automation configuration file registered by the edition, or null. </summary>
        public string CIPConfigurationPath { get; private set; }

        protected string VaultOfficeApplicationName
        {
            get { return "Vault Office"; }
        }

        public override Connection GetVdfConnection()
        {
            return Connection;
        }

        /// <summary>
        /// Sets names, commands and plug-ins; runs before the main window is created. Starts the
        /// request libraries the edition's config names (setting RequestLibraries), whose handlers
        /// the file commands reach, as the job-handler host does, and loads the user's saved preferences.
        /// </summary>
        public virtual void Initialize()
        {
            Autodesk.DataManagement.Client.Framework.Forms.Library.ApplicationPreferences.Load();
            foreach (string library in (ConfigurationManager.AppSettings["RequestLibraries"] ?? string.Empty).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                RequestRuntime.Start(Assembly.Load(library));
        }

        /// <summary> Runs when the main window is first activated: gives the sign-in and sign-out buttons their commands. </summary>
        protected virtual void OnInitialActivate(EventArgs e)
        {
            SetFrameworkItemCommand(ExplorerForm.FrameworkItem.SignIn, new SignInCommand(false));
            SetFrameworkItemCommand(ExplorerForm.FrameworkItem.SignOut, new SignOutCommand());
        }

        /// <summary> Adds the edition's groups to the navigation pane. </summary>
        protected virtual void OnInitializeNavBar(ExplorerNavBarControl navBarControl)
        {
        }

        /// <summary> Runs after the main window has closed: signs out, stops the request libraries and saves the user's preferences. </summary>
        protected virtual void OnApplicationExit(EventArgs e)
        {
            if (Connection != null)
                SignOut();
            RequestRuntime.Stop();
            Autodesk.DataManagement.Client.Framework.Forms.Library.ApplicationPreferences.Save();
            Connectivity.Common.XmlPersister.SaveAll();
        }

        protected virtual string GetApplicationNativeName()
        {
            return ProductNameNoVersion;
        }

        /// <summary> The licence agreement file beside the program. </summary>
        public string GetLicenseAgreementLocation()
        {
            return Path.Combine(System.Windows.Forms.Application.StartupPath, "EULA.rtf");
        }

        public void RegisterCIPService(string configFilePath)
        {
            CIPConfigurationPath = configFilePath;
            Services.Add(CIPService.GetInstance());
        }

        /// <summary>
        /// Shows the sign-in dialog and, when the user signs in, keeps the connection and reloads
        /// the main window. (Silent sign-in needs saved credentials, which this client does not keep,
        /// so the dialog shows either way.)
        /// </summary>
        public void SignIn(bool silentLogon)
        {
            Connection connection = Autodesk.DataManagement.Client.Framework.Vault.Forms.Library.Login(
                new LoginSettings { DialogCaption = "Sign In - " + Title });
            if (connection == null)
                return;
            Connection = connection;
            UseDocumentServices(connection);
            AppSignin?.Invoke(this, EventArgs.Empty);
            // The navigation pane is built again: its groups follow the vault's settings, which the plug-ins read at sign-in.
            if (ExplorerForm != null)
            {
                ExplorerForm.NavigationControl.ClearGroups();
                OnInitializeNavBar(ExplorerForm.NavigationControl);
            }
            RefreshForm();
        }

        /// <summary> Ends the connection's session and clears the main window. </summary>
        public void SignOut()
        {
            System.ComponentModel.CancelEventArgs signingOut = new System.ComponentModel.CancelEventArgs();
            AppSigningOut?.Invoke(this, signingOut);
            if (signingOut.Cancel)
                return;
            Connection connection = Connection;
            Connection = null;
            Autodesk.DataManagement.Client.Framework.Vault.Library.ConnectionManager.LogOut(connection);
            // Items and change orders are off until a sign-in reads the vault's settings again (their groups then show no root).
            ItemCOUIEnablementCache.Instance.ItemEnabled = ItemCOUIEnablementCache.Instance.COEnabled = false;
            AppSignout?.Invoke(this, EventArgs.Empty);
            RefreshForm();
        }
    }
}
