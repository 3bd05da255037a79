/*
 * Manages Inventor's sign-in to Vault and to the content library through a lazily created
 * singleton that holds the Inventor application object, a table of registered add-ins and a
 * separate content connection. Login and SignOut choose between one combined workflow and separate
 * vault and content connections according to SeparateLogin. PostLogin or FireLogoutEvent then
 * raise the matching event through FireEdmEvent and log usage when CIPService is enabled.
 * SetInventorApplicationObject must be called before Init, which reads the application's theme.
 * Registered add-ins decide whether anonymous login is offered, and two change definitions replay
 * recorded login and logout requests.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

using Autodesk.Connectivity.WebServices;
using Connectivity.Application.VaultBase;

using Autodesk.DataManagement.Addin.Framework;
using Autodesk.DataManagement.Addin.Framework.Currency;
using Autodesk.DataManagement.Addin.Vault;
using Autodesk.DataManagement.Addin.Vault.Configuration;
using Autodesk.DataManagement.Addin.Workflow;
using Autodesk.DataManagement.Client.Framework;
using Autodesk.DataManagement.Client.Framework.Internal.Automation;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Forms;
using Autodesk.DataManagement.Client.Framework.Vault.Forms.Settings;
using Autodesk.DataManagement.Client.Framework.Vault.Internal.ConnectionServiceMethods;
using Autodesk.DataManagement.Client.Framework.Vault.Results;
using Connectivity.Explorer.Framework;
using Connectivity.Common;

namespace Connectivity.InventorAddin.EdmAddin
{
    public partial class EdmSecurity
    {
        /// <summary>
        /// Event data for AddinRegistered and AddinUnregistered; the add-in name is set once in the
        /// constructor and is read-only afterwards.
        /// </summary>
        public class AddinRegistryationEventArgs : EventArgs
        {
            public AddinRegistryationEventArgs(string addinName)
            {
                AddinName = addinName;
            }
            public string AddinName
            { get; private set; }
        }

        #region "Events"

        /// <summary>
        /// These public sign-in, sign-out and load events are raised only through FireEdmEvent, so
        /// a subscriber that throws does not stop later subscribers. EdmSignIn and EdmSignOut are
        /// used when SeparateLogin is false, and the Vault and Content pairs when it is true.
        /// </summary>
        public event EventHandler EdmSignIn;
        public event EventHandler EdmSignOut;
        public event EventHandler VaultSignIn;
        public event EventHandler VaultSignOut;
        public event EventHandler ContentSignIn;
        public event EventHandler ContentSignOut;
        public event EventHandler AddinLoaded;

        /// <summary>
        /// Fires after connection to vault has been established but before
        /// any sign-in processing has taken place. NOTE: Data Standard will
        /// not have finished initializing when this event fires. If application
        /// requires fully initialized data standard, use the EdmSignIn event.
        /// </summary>
        public event EventHandler PreSignIn;

        /// <summary>
        /// Raised by ConnectionOptionsDialog only when the user confirms with OK and the
        /// separate-login option differs from its value before the dialog opened.
        /// </summary>
        internal event EventHandler SeparateLoginChanged;

        /// <summary>
        /// These two are raised by direct invocation rather than through FireEdmEvent. If a handler
        /// throws, the caller's empty catch absorbs the exception, and any handlers later in the
        /// invocation list are not called.
        /// </summary>
        internal event EventHandler<AddinRegistryationEventArgs> AddinRegistered;
        internal event EventHandler<AddinRegistryationEventArgs> AddinUnregistered;

        #endregion

        /// <summary>
        /// Invokes each subscriber of the given event one at a time with (sender, e), so an
        /// exception from one handler is caught and ignored here and the rest still run. A null
        /// delegate means there are no subscribers and nothing happens.
        /// </summary>
        private void FireEdmEvent(MulticastDelegate multicastDelegate, object sender, EventArgs e) 
        {
            if (multicastDelegate == null)
                return;

            Delegate[] delegate_list = multicastDelegate.GetInvocationList();
            foreach (Delegate theDelegate in delegate_list)
            {
                object[] theArgs = new object[2];
                theArgs[0] = sender;
                theArgs[1] = e;

                try
                {
                    // DynamicInvoke wraps a handler's exception in TargetInvocationException; the
                    // empty catch discards it either way.
                    theDelegate.DynamicInvoke(theArgs);
                }
                catch
                {
                }
            }
        }

        private void FireEdmSignIn()
        {
            FireEdmEvent(EdmSignIn, this, EventArgs.Empty);
        }

        private void FireEdmSignOut()
        {
            FireEdmEvent(EdmSignOut, this, EventArgs.Empty);
        }

        private void FireVaultSignIn()
        {
            FireEdmEvent(VaultSignIn, this, EventArgs.Empty);
        }

        private void FireVaultSignOut()
        {
            FireEdmEvent(VaultSignOut, this, EventArgs.Empty);
        }

        private void FireContentSignIn()
        {
            FireEdmEvent(ContentSignIn, this, EventArgs.Empty);
        }

        private void FireContentSignOut()
        {
            FireEdmEvent(ContentSignOut, this, EventArgs.Empty);
        }

        /// <summary>
        /// Public, unlike the other Fire methods, so code outside this class can raise AddinLoaded
        /// with the same per-handler exception isolation.
        /// </summary>
        public void FireAddinLoaded()
		{
            FireEdmEvent(AddinLoaded, this, EventArgs.Empty);
		}

        /// <summary>
        /// The single shared instance, created on first access to Instance. ClearInstance empties
        /// its fields but leaves this reference in place.
        /// </summary>
        static EdmSecurity m_instance = null;
        /// <summary>
        /// Maps an add-in Guid to its RegisteredAddin. ClearInstance sets it to null, after which
        /// UnregisterAddin returns false.
        /// </summary>
        protected Hashtable m_registeredAddins = new Hashtable();
        /// <summary>
        /// Null until SetInventorApplicationObject is called, and null again after ClearInstance.
        /// IsLoaded and the Execute request methods test it.
        /// </summary>
        protected Inventor.Application m_InventorApp = null;
        private ResourceUtil m_resourceUtil = new ResourceUtil(System.Reflection.Assembly.GetExecutingAssembly());

        /// <summary>
        /// Private, so the only way to obtain an instance is through Instance.
        /// </summary>
        private EdmSecurity()
        {
        }

        /// <summary>
        /// Configures the Vault entry point's options for Inventor. It requires Instance to exist
        /// and SetInventorApplicationObject to have been called, because the theme lookup reads the
        /// application's active theme through m_instance.
        /// </summary>
        public static void Init(int majorVer)
        {
            // inventor product name required for EDM login dialog title
            Autodesk.DataManagement.Addin.Framework.Entry.Init(EdmFrameworkUtil.GetAppName(majorVer));

            Autodesk.DataManagement.Addin.Vault.Entry.ActiveConnection.VaultOptions.SupportRevision = true;
            Autodesk.DataManagement.Addin.Vault.Entry.ActiveConnection.VaultOptions.SupportItem = true;
            Autodesk.DataManagement.Addin.Vault.Entry.ActiveConnection.VaultOptions.DisplayStatusIcon = true;

            // Maps Inventor's active theme name onto the Vault dialog theme so the sign-in dialogs
            // match the host UI.
            UITheme theme = GetThemeByName(m_instance.m_InventorApp.ThemeManager.ActiveTheme.Name);
            Autodesk.DataManagement.Addin.Vault.Entry.ActiveConnection.VaultOptions.Theme = theme;
            Autodesk.DataManagement.Addin.Vault.Entry.ActiveConnection.VaultOptions.ContentSource = "Inventor";
            // must use "INV" for help files to be registered correctly
            Autodesk.DataManagement.Addin.Vault.Entry.ActiveConnection.VaultOptions.HelpDomainId = "INV";

            // get EDM login dialog to be parented by main Inventor frame window
            // must call these after Entry.Init so the EDM main window handle won't
            // be replaced by OnSetUISettings
            Autodesk.DataManagement.Addin.Vault.Entry.ActiveConnection.VaultOptions.SystemOptions.MainWindow = EdmFrameworkUtil.GetMainWindowHandle();
        }

        /// <summary>
        /// Only the exact names DarkTheme and LightTheme are recognized. Any other name falls back
        /// to QuartzLite, the same result as LightTheme.
        /// </summary>
        private static UITheme GetThemeByName(string themeName)
        {
            switch (themeName)
            {
                case "DarkTheme":
                    return UITheme.QuartzDark;
                case "LightTheme":
                    return UITheme.QuartzLite;
            }
            return UITheme.QuartzLite;
        }

        /// <summary>
        /// Creates the instance on first read and returns that same object on every later read.
        /// </summary>
        public static EdmSecurity Instance
        {
            get
            {
                if (m_instance == null)
                {
                    m_instance = new EdmSecurity();
                }
                return m_instance;
            }
        }


        /// <summary>
        /// Releases the add-in table and the application object without discarding the instance, so
        /// a later Instance read returns this same object with those fields null. Does nothing if
        /// no instance was ever created.
        /// </summary>
        internal static void ClearInstance()
        {
            if (m_instance == null)
                return;
            m_instance.m_registeredAddins = null;
            m_instance.m_InventorApp = null;
        }


        internal void SetInventorApplicationObject(Inventor.Application appl)
        {
            m_InventorApp = appl;
        }

        /// <summary>
        /// Throws InvalidOperationException when no Inventor application object has been set;
        /// otherwise it returns without changing any state.
        /// </summary>
        public static void SetVaultAddinLoaded()
        {
            // Check that the Inventor Application is set before testing loaded state
            if (Instance.InventorApp == null)
                throw new System.InvalidOperationException();
        }

        public Inventor.Application InventorApp
        {
            get { return m_InventorApp; }
        }
        
        private static byte[] _key = new byte[] {0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00};
        private static byte[] _IV = new byte[] {0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00};

        internal static byte[] Key
        {
            get { return _key; }
        }
        internal static byte[] IV
        {
            get { return _IV; }
        }

        #region Login properties & methods

        /// <summary>
        /// The preferences key under which content-library connection settings are stored. It keeps
        /// them apart from the vault settings, which are read without a key.
        /// </summary>
        private const string PersistenceKeyContent = "ContentLogin";
        /// <summary>
        /// When true, the vault and the content library have separate connections and events. When
        /// false, one login covers both and EffectiveContentConnection returns the vault
        /// connection.
        /// </summary>
        private bool m_separateLogin = false;
        /// <summary>
        /// Snapshot of the last successful content login. Login sets it, and so does an interactive
        /// SignOut whose dialog logs in again; it is cleared when the content connection is
        /// dropped. GetContentLoginPreferences returns it only when SeparateLogin is true.
        /// </summary>
        private EdmLoginPreferences _contentLoginPreferences = null;

        public bool SeparateLogin
        {
            get { return m_separateLogin; }
            set { m_separateLogin = value; }
        }

        /// <summary>
        /// Register an Addin so that it appears in the "Addin Status" applet. 
        /// Addins that are not registered will not appear in the list.
        /// </summary>
        /// <returns>False if addin was already registered</returns>
        public bool RegisterAddin(Guid addinId, string addinName, ProductRequirement[] requiredProducts, bool allowAnonymous)
        {
            // The record is built before the duplicate check. On a duplicate it is discarded and
            // the first registration stays, so a repeated call with a new name or anonymous flag
            // changes nothing.
            RegisteredAddin addin = new RegisteredAddin(addinId, addinName, requiredProducts, allowAnonymous);

            if (m_registeredAddins.Contains(addinId))
                return false;

            m_registeredAddins.Add(addinId, addin);

            // Handler exceptions are swallowed, so the add-in stays registered and the call still
            // returns true.
            try
            {
                // Fire event
                if (AddinRegistered != null)
                    AddinRegistered(this, new AddinRegistryationEventArgs(addinName));
            }
            catch (Exception)
            { }

            return true;
        }

        /// <summary>
        /// Unregister an Addin so that it is removed from the "Addin Status" applet.
        /// </summary>
        /// <returns>False if addin was not previously registered</returns>
        public bool UnregisterAddin(Guid addinId)
        {
            // Returns false instead of throwing once ClearInstance has set the table to null.
            if (m_registeredAddins == null)
                return false;

            if (!m_registeredAddins.ContainsKey(addinId))
                return false;

            // The record is fetched before it is removed so its name can be passed to
            // AddinUnregistered.
            RegisteredAddin addin = m_registeredAddins[addinId] as RegisteredAddin;
            m_registeredAddins.Remove(addinId);

            try
            {
                // Fire event
                if (AddinUnregistered != null)
                    AddinUnregistered(this, new AddinRegistryationEventArgs(addin.AddinName));
            }
            catch (Exception)
            { }

            return true;
        }

        /// <summary>
        /// Reflects the data controller's connection, which is the vault or combined login, not a
        /// separate content connection.
        /// </summary>
        public bool IsSignedIn()
        {
            return Autodesk.DataManagement.Addin.Framework.Entry.ActiveDataController.IsConnected;
        }

        public bool IsLoaded()
        {
            return (m_InventorApp != null);
        }

        /// <summary>
        /// ContentConnection is assigned only in the content branches of Login and SignOut, so a
        /// combined login through the base workflow does not make this true.
        /// </summary>
        public bool IsCCSignedIn()
        {
            return ContentConnection != null && ContentConnection.IsConnected;
        }

        /// <summary>
        /// Both anonymous checks treat a missing connection as not anonymous.
        /// </summary>
        public bool IsSignedInAsAnonymous()
        {
            return VaultConnection != null && VaultConnection.IsAnonymousConnection;
        }


        public bool IsCCSignedInAsAnonymous()
        {
            return ContentConnection != null && ContentConnection.IsAnonymousConnection;
        }


        /// <summary>
        /// Any exception thrown while reading the active connection is reported as false rather
        /// than propagated.
        /// </summary>
        public bool IsReplicationEnabled()
        {
            try
            {
                return Autodesk.DataManagement.Addin.Vault.Entry.ActiveConnection.IsReplicationEnabled;
            }
            catch (System.Exception)
            {
            }
            return false;
        }


        /// <summary>
        /// Records a LOGIN usage waypoint that tags the repository type and whether the server
        /// looks local. Does nothing when CIPService is disabled.
        /// </summary>
        private void LogCIPInformation(string server_name, string login_type)
        {
            if (CIPService.GetInstance().IsEnabled)
            {
                string remote_string = "Remote";
                if (server_name == "localhost" || server_name == "127.0.0.1" || server_name == System.Net.Dns.GetHostName())
                {
                    remote_string = "Local";
                }

                System.Collections.Generic.Dictionary<string, string> cip_info = new System.Collections.Generic.Dictionary<string, string>
                {
                    { "repository", login_type },
                    { "server", remote_string }
                };

                CIPService.GetInstance().RecordCustomWaypoint("ADMS", cip_info, "LOGIN", false);
            }
        }

        /// <summary>
        /// Which data source a logged server served; it maps to the ServerUse value Vault, Content
        /// or Both.
        /// </summary>
        enum CIPServerUse : int
        {
            eVault,
            eContent,
            eBoth
        }
        /// <summary>
        /// Finds the highest-ranked Vault product the server reports and records its name, version
        /// and display name together with the server use. Any exception, such as a failed product
        /// query, is swallowed so a logging failure does not propagate into the login path.
        /// </summary>
        private void LogCIPServerInformation(string server, CIPServerUse server_use)
        {
            try
            {
                Product[] products = InformationServiceMethods.GetSupportedProducts(server);

                // We specifically want to test "Collaboration" and "Productstream", and any 
                // Collaboration bits of "Professional" before considering that the server running is "Vault", 
                // which log-in will do.

                string[] prodNames = new string[]
                {
                    "Autodesk.Productstream",
                    "Autodesk.VaultCollaboration",
                    "Autodesk.VaultPro",
                    "Autodesk.Vault"
                };

                // Index into prodNames of the best match so far, where a lower index ranks higher;
                // -1 means no match yet.
                int server_info_includes_collaboration = -1;
                Product the_collaboration_product = null;

                foreach (Product p in products)
                {
                    // The loop stops at the current best index, so later products are checked only
                    // against higher-ranked names. Example: for products [Autodesk.Vault,
                    // Autodesk.VaultCollaboration], the first sets best to 3, then the second
                    // matches at n=1 and best becomes 1, so VaultCollaboration is logged.
                    for (int n = 0; n != server_info_includes_collaboration && n != prodNames.Length; ++n)
                    {
                        if (p.ProductName == prodNames[n])
                        {
                            server_info_includes_collaboration = n;
                            the_collaboration_product = p;
                            break;
                        }
                    }
                    // Index 0 cannot be beaten, so the remaining products are skipped.
                    if (server_info_includes_collaboration == 0)
                    {
                        break;
                    }
                }

                // A server that reports none of the four product names produces no waypoint.
                if (the_collaboration_product == null)
                {
                    return;     // Not much point logging information about the server.
                }

                System.Collections.Generic.Dictionary<string, string> cip_info = new System.Collections.Generic.Dictionary<string, string>();

                cip_info.Add("ProductName", the_collaboration_product.ProductName);
                cip_info.Add("ProductVersion", the_collaboration_product.ProductVersion);
                cip_info.Add("DisplayName", the_collaboration_product.DisplayName);

                switch (server_use)
                {
                    case CIPServerUse.eVault:
                        cip_info.Add("ServerUse", "Vault");
                        break;
                    case CIPServerUse.eContent:
                        cip_info.Add("ServerUse", "Content");
                        break;
                    // The default label sits with eBoth, so any value outside the enum is logged
                    // as Both.
                    default:
                    case CIPServerUse.eBoth:
                        cip_info.Add("ServerUse", "Both");
                        break;
                }

                CIPService.GetInstance().RecordCustomWaypoint("WEDMServerLogin", cip_info, "SEDMServerIDState", false);

            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Checks CIPService first, so the server product query runs only when usage logging is
        /// enabled.
        /// </summary>
        private void MaybeLogCIPServerInformation(string server, CIPServerUse server_use)
        {
            if (!CIPService.GetInstance().IsEnabled)
            {
                return;
            }

            LogCIPServerInformation(server, server_use);
        }

        /// <summary>
        /// Builds preferences from the data controller's last used connection info. That value must
        /// be a ConnectInfo; otherwise info is null and reading its fields throws
        /// NullReferenceException.
        /// </summary>
        public EdmLoginPreferences GetEdmLoginPreferences()
        {
            ConnectInfo info = Autodesk.DataManagement.Addin.Framework.Entry.ActiveDataController.LastUsedConnectInfo as ConnectInfo;
            return new EdmLoginPreferences(info.UserName,
                                            info.Server, info.Vault, info.Password,
                                            info.IsDialogExpanded, info.IsAutoLogin, info.IsAnonymous);
        }

        /// <summary>
        /// With a separate login, returns the cached content snapshot, which is null before the
        /// first successful content login and after a content sign-out that drops the connection.
        /// Otherwise returns the combined login's preferences.
        /// </summary>
        public EdmLoginPreferences GetContentLoginPreferences()
        {
            return (SeparateLogin) ? _contentLoginPreferences : GetEdmLoginPreferences();
        }

        /// <summary>
        /// Called from Login after a successful login, and from SignOut when a connection remains
        /// afterwards; it logs usage, saves application preferences and raises the sign-in event.
        /// Example: SeparateLogin true with vaultLogin false uses ContentConnection, logs Content,
        /// fires ContentSignIn and marks eContent. SeparateLogin false uses VaultConnection, logs
        /// Vault, fires EdmSignIn and marks eBoth.
        /// </summary>
        private void PostLogin(bool vaultLogin)
        {
            //call after login regardless of success or failure
            bool separateContentLogin = SeparateLogin && !vaultLogin;
            // Only a separate content login reads ContentConnection; every other case uses
            // VaultConnection. Its Server is read next, so the chosen connection must not be null.
            Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections.Connection conn = separateContentLogin ? ContentConnection : VaultConnection;
            LogCIPInformation(conn.Server, separateContentLogin ? "Content" : "Vault");
            // Application preferences are saved before any sign-in event is raised.
            EdmFrameworkUtil.AppPreferences.Save();

            CIPServerUse server_use = CIPServerUse.eBoth;

            if (SeparateLogin )
            {
                if ( vaultLogin )
                {
                    // fire event
                    FireVaultSignIn();
                    server_use = CIPServerUse.eVault;
                }
                else
                {
                    FireContentSignIn();
                    server_use = CIPServerUse.eContent;
                }
            }
            else
            {
                FireEdmSignIn();
            }

            // Server usage is logged last, after the event handlers have run; eBoth stands for the
            // single combined login.
            MaybeLogCIPServerInformation(conn.Server, server_use);
        }

        /// <summary>
        /// Fills the anonymous-login and connection-name fields of the info passed to the login.
        /// Example: SeparateLogin true, content shown and isVaultLogin false give vaultConnectText
        /// false and unknownDatasource true, so anonymous login is offered if any registered add-in
        /// allows it and no connection name is shown. The same inputs with isVaultLogin true give
        /// AllowAnonymous false and the Vault connection name.
        /// </summary>
        private void UpdateLoginInfo(ConnectInfo loginInfo, bool isVaultLogin, bool isAuto = false)
        {
            bool vaultOnly = !ContentHelper.Instance.IsShowContent;
            // hide Vault text if no cc library and not vault login
            bool vaultConnectText = vaultOnly || isVaultLogin;
            // True when SeparateLogin is false, meaning one login covers both data sources.
            bool oneLoginBothDatasources = !SeparateLogin;
            bool unknownDatasource = !oneLoginBothDatasources && !vaultConnectText;
            // Anonymous login is offered only for the combined login or a separate content login,
            // and only while at least one registered add-in allows anonymous access.
            loginInfo.AllowAnonymous = (oneLoginBothDatasources || unknownDatasource) && (AddinsThatAllowAnonymousAccess() > 0);
            loginInfo.AnonymousCaption = m_resourceUtil.GetString("Content Center library read only user");
            // When the content library is hidden, no connection name is shown even if one login
            // covers both sources.
            if (vaultOnly)
                loginInfo.ConnectionName = null;
            else if (oneLoginBothDatasources)
                loginInfo.ConnectionName = m_resourceUtil.GetString("ConnectionNameContentAndVault");
            else if (vaultConnectText)
                loginInfo.ConnectionName = m_resourceUtil.GetString("ConnectionNameVault");
            else
                // unknown - hide connection name
                loginInfo.ConnectionName = null;
        }

        /// <summary>
        /// Builds settings for the content login dialog from UpdateLoginInfo's output. An automatic
        /// login tries the saved settings and falls back to the full dialog; any other call
        /// restores saved values and shows the dialog.
        /// </summary>
        private LoginSettings CreateContentLoginSettings(ConnectInfo loginInfo, bool isAuto = false)
        {
            LoginSettings settings = new LoginSettings();
            // intentionally override the base dialog's autologin setting: always have content login dialog come up
            settings.AutoLoginMode = (isAuto) ? LoginSettings.AutoLoginModeValues.OnWithFallbackToFullUserInterface : LoginSettings.AutoLoginModeValues.RestoreAndShowDialog;
            settings.AllowAnonymousLogin = loginInfo.AllowAnonymous;
            settings.AnonymousLoginCaption = loginInfo.AnonymousCaption;
            settings.PersistenceKey = PersistenceKeyContent;
            settings.Caption = m_resourceUtil.GetString("Content log in");
            return settings;
        }

        /// <summary>
        /// Builds content login settings from fresh info. SignOut passes them to the logout dialog
        /// so it can log in again with content captions.
        /// </summary>
        private LoginSettings CreateContentLoginSettings()
        {
            ConnectInfo loginInfo = new ConnectInfo();
            UpdateLoginInfo(loginInfo, false);
            return CreateContentLoginSettings(loginInfo);
        }

        // login with UI
        internal bool Login(bool isVaultLogin, bool isAuto = false, bool isSilent = false, ConnectInfo info = null)
        {
            // Login follows one of two paths: the base Login workflow when one login covers both
            // sources or this is a vault login, and a content-only connection otherwise. Example:
            // SeparateLogin true and isVaultLogin false with content shown make
            // separateLoginConnectText true, so the content path runs.
            bool vaultOnly = !ContentHelper.Instance.IsShowContent;
            bool vaultConnectText = vaultOnly || isVaultLogin; // hide Vault text if no cc library and not vault login
            bool separateLoginConnectText = SeparateLogin && !vaultConnectText;
            bool result = false;

            // load the up to date connection info
            ConnectInfo loginInfo = info;
            if (loginInfo == null)
                loginInfo = new ConnectInfo();
            // A caller-supplied info is updated in place, so its anonymous flags and connection
            // name are overwritten before use.
            UpdateLoginInfo(loginInfo, isVaultLogin, isAuto);

            // The combined or vault path returns true early when the data controller is already
            // connected, so PostLogin and its events do not run a second time.
            if (!separateLoginConnectText)
            {
                // both vault and library logged in
                // just return if already logged in
                if (IsSignedIn())
                    return true;

                // open base EDM workflow
                ConnectParam param = new ConnectParam();
                param.ConnectInfo = loginInfo;
                param.IsAuto = isAuto;
                param.IsSilent = isSilent;

                Autodesk.DataManagement.Addin.Workflow.Login workflow = new Autodesk.DataManagement.Addin.Workflow.Login();
                // A silent call runs the workflow non-interactively with IsSilent set, so no
                // dialog is shown.
                workflow.Interactive = !isSilent;
                workflow.DataProvider = new LoginDataProvider(param);

                // The workflow's return value is unboxed to bool, so it must be a Boolean for this
                // cast to succeed.
                result = (Boolean)workflow.Execute(null); 
            }
            else
            {
                // only one connection - library or vault but not both - log in with EDM base workflows
                if (IsCCSignedIn())
                    return true;

                // need to init this way to ensure EDM login dialogs parent correctly
                Autodesk.DataManagement.Addin.Vault.Entry.ActiveConnection.Init();
                // The dialog path is taken only when no info was supplied and Inventor has a main
                // window. Supplied info, as from SignInWithParameters, connects directly with no
                // dialog.
                LogInResult res = null;
                // If info parameter passed in, bypass UI as is done when executing script
                if (info == null && Autodesk.DataManagement.Addin.Framework.Utilities.Application.HasMainWindow)
                {
                    // change caption and default login connections before calling login
                    LoginSettings settings = CreateContentLoginSettings(loginInfo, isAuto);
                    // Login2 shows the content dialog; a null or failed result leaves
                    // ContentConnection unchanged.
                    res = Autodesk.DataManagement.Client.Framework.Vault.Forms.Library.Login2(settings);

                    if (res != null && res.Success)
                    {
                        ContentConnection = res.Connection;
                        // The dialog-related flags come from what was saved under the content key,
                        // while the password comes from the login result.
                        ConnectInfo savedConnectInfo = Autodesk.DataManagement.Addin.Vault.VdfExtension.Preferenes.GetConnectionInfo(Autodesk.DataManagement.Addin.Framework.Entry.Preferences, PersistenceKeyContent);
                        _contentLoginPreferences = new EdmLoginPreferences(ContentConnection.UserName,
                                                                    ContentConnection.Server, ContentConnection.Vault,
                                                                    res.Password,
                                                                    savedConnectInfo.IsDialogExpanded, savedConnectInfo.IsAutoLogin,
                                                                    ContentConnection.IsAnonymousConnection);
                    }

                    // On this path, success means a content connection object is present after the
                    // dialog closes.
                    result = (ContentConnection != null);
                }
                else
                {
                    // Windows authentication takes precedence over anonymous access; with neither
                    // flag set, the standard user name and password are used.
                    AuthenticationFlags flags = AuthenticationFlags.Standard;
                    if (loginInfo.IsWindowsAuthentication)
                        flags = AuthenticationFlags.WindowsAuthentication;
                    else if (loginInfo.IsAnonymous)
                        flags = AuthenticationFlags.ReadOnly;

                    res = Autodesk.DataManagement.Client.Framework.Vault.Library.ConnectionManager.LogIn(loginInfo.Server, loginInfo.Vault, loginInfo.UserName, loginInfo.Password, flags, null);

                    result = res.Success;
                    // ContentConnection takes the result's connection even when the login failed.
                    ContentConnection = res.Connection;

                    if (result)
                    {
                        // Only a successful direct login saves its info under the content key, so
                        // a failed attempt keeps the previously saved settings.
                        Autodesk.DataManagement.Addin.Vault.VdfExtension.Preferenes.SaveConnectionInfo(Autodesk.DataManagement.Addin.Framework.Entry.Preferences, loginInfo, PersistenceKeyContent);
                        _contentLoginPreferences = new EdmLoginPreferences(ContentConnection.UserName,
                                                   ContentConnection.Server, ContentConnection.Vault,
                                                   res.Password,
                                                   loginInfo.IsDialogExpanded, loginInfo.IsAutoLogin,
                                                   ContentConnection.IsAnonymousConnection);
                    }
                }
            }

            // PostLogin is told the source by vaultConnectText, not isVaultLogin, so a vault-only
            // setup reports a vault login even for a content request.
            if (result)
                PostLogin(vaultConnectText);

            return result;
        }

        /// <summary>
        /// Runs the interactive login and, if it succeeds and transcripting is both supported and
        /// requested, records the matching request through ExecuteSignInRequest. Does nothing until
        /// the add-in is loaded.
        /// </summary>
        public void OnLoginButtonExecute(bool vaultLogin, bool executeTranscript = true)
        {
            if (!IsLoaded())
                return;

            if (EdmAddInServer.IsTranscriptingOn)
                AutomationManager.Instance().StartRecording();

            bool vaultOnly = !ContentHelper.Instance.IsShowContent;

            /// execute the base workflow and determine if the workflow succeeded
            if (Login(vaultLogin) & EdmAddInServer.kSupportTranscripting & executeTranscript)
            {
                // The condition joins its three tests with & rather than &&, so Login always runs,
                // even when transcripting is unsupported or not requested.
                ExecuteSignInRequest(SeparateLogin, vaultLogin, vaultOnly);
            }

            return ;
        }

        /// <summary>
        /// Signs out interactively, because silent is passed as false, then records the matching
        /// logout request whenever transcripting is supported, whether or not a connection existed.
        /// </summary>
        public void OnLogoutButtonExecute(bool vaultLogin)
        {
            if (EdmAddInServer.IsTranscriptingOn)
                AutomationManager.Instance().StartRecording();

            Connection conn = vaultLogin ? VaultConnection : ContentConnection;
            SignOut(vaultLogin, false);

            if (EdmAddInServer.kSupportTranscripting )
            {
                ExecuteSignOutRequest(vaultLogin);
            }
        }

        // equivalent of Expert's Workflows.Login.Execute
        public void ExecuteSignInRequest(bool separateLogin, bool vaultLogin, bool vaultOnly)
        {
            // Shows a message and returns when no application object is set, so no request is
            // executed.
            if (m_InventorApp == null)
            {
                System.Windows.Forms.MessageBox.Show("The Edm Addin must be loaded in order to execute the command.");
                return;
            }

            // When the content library is hidden, the combined LoginRequest is used regardless of
            // separateLogin.
            if (!vaultOnly)
            {
                if (!separateLogin)
                {
                    LoginRequest loginRequest = new LoginRequest();
                    loginRequest.Execute(m_InventorApp, "LoginCmdIntName", m_InventorApp.ActiveDocument);
                }
                else
                {
                       if (vaultLogin)
                        {
                            VaultLoginRequest vaultLoginRequest = new VaultLoginRequest();
                            vaultLoginRequest.Execute(m_InventorApp, "LoginCmdIntName", m_InventorApp.ActiveDocument);
                        }
                        else
                        {
                            ContentLoginRequest contentLoginRequest = new ContentLoginRequest();
                            contentLoginRequest.Execute(m_InventorApp, "ContentLoginCmdIntName", m_InventorApp.ActiveDocument);
                        }
                }
            }
            else
            {
                LoginRequest loginRequest = new LoginRequest();
                loginRequest.Execute(m_InventorApp, "LoginCmdIntName", m_InventorApp.ActiveDocument);
            }
        }

        // equivalent of Expert's Workflows.Logout.Execute
        public void ExecuteSignOutRequest(bool vaultLogin)
        {
            if (m_InventorApp == null)
            {
                System.Windows.Forms.MessageBox.Show("The Edm Addin must be loaded in order to execute the command.");
                return;
            }

            // The logout request type follows the current SeparateLogin value rather than a
            // parameter, unlike ExecuteSignInRequest.
            if (!SeparateLogin)
            {
                LogoutRequest logoutRequest = new LogoutRequest();
                logoutRequest.Execute(m_InventorApp, "LogoutCmdIntName", m_InventorApp.ActiveDocument);
            }
            else
            {
                if (vaultLogin)
                {
                    VaultLogoutRequest vaultLogoutRequest = new VaultLogoutRequest();
                    vaultLogoutRequest.Execute(m_InventorApp, "LogoutCmdIntName", m_InventorApp.ActiveDocument);
                }
                else
                {
                    ContentLogoutRequest contentLogoutRequest = new ContentLogoutRequest();
                    contentLogoutRequest.Execute(m_InventorApp, "ContentLogoutCmdIntName", m_InventorApp.ActiveDocument);
                }
            }
        }

        /// <summary>
        /// Read from the Vault entry point's active connection on each access, not cached here.
        /// </summary>
        public Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections.Connection VaultConnection
        {
            get { return Autodesk.DataManagement.Addin.Vault.Entry.ActiveConnection.Connection; }
        }

        /// <summary>
        /// Set only by this class's content login and logout paths; the setter is private.
        /// </summary>
        public Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections.Connection ContentConnection 
        { get; private set; }

        /// <summary>
        /// Returns the separate content connection when SeparateLogin is true, otherwise the vault
        /// connection that the combined login shares.
        /// </summary>
        public Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections.Connection EffectiveContentConnection
        {
            get { return (SeparateLogin ? ContentConnection : VaultConnection); }
        }

        // use to check if currently signed-in as anonymous:
        //    IsSignedInAsAnonymous()
        // or explicitly get one or both states:
        //    VaultConnection.IsAnonymousConnection
        //    ContentConnection.IsAnonymousConnection

        internal int RegisteredAddinsCount
        {
            get
            {
                return m_registeredAddins.Count;
            }
        }


            /// <summary>
            /// Tries the saved auto-login for content first and then for the vault, and returns
            /// true if either succeeds. Example: a failed content auto-login followed by a
            /// successful vault one gives false | true = true.
            /// </summary>
            internal bool SignInAutomatic()
        {
            bool success = false;

            if (SeparateLogin)
            {
                // The content attempt requires separate login, a content auto-login flag saved
                // under the content key, and a visible content library.
                if (Autodesk.DataManagement.Addin.Framework.Configuration.VdfExtension.Preferenes.IsAutoLogin(Autodesk.DataManagement.Addin.Framework.Entry.Preferences, PersistenceKeyContent) && ContentHelper.Instance.IsShowContent)
                    success |= Login(false, isAuto: true);
            }

            // The vault attempt reads its flag from the default, unkeyed preferences and runs
            // regardless of the content result.
            if (Autodesk.DataManagement.Addin.Framework.Configuration.VdfExtension.Preferenes.IsAutoLogin(Autodesk.DataManagement.Addin.Framework.Entry.Preferences))
                success |= Login(true, isAuto: true);

            return success;
        }

        /// <summary>
        /// Performs a silent login from explicit parameters, starting from the saved connection
        /// info so that unspecified fields keep their saved values.
        /// </summary>
        internal bool SignInWithParameters(string userName, string password, string vaultName, string host, bool isAnonymous, bool winAuth, bool showUIOnFailure, bool signEDM, bool signVault)
        {
            // With neither signEDM nor signVault set, the content key's saved info is loaded and
            // Login runs with isVaultLogin false, which takes the content path when SeparateLogin
            // is true. Setting either flag gives a vault or combined login.
            bool unknown = !signEDM && !signVault;
            // get existing settings to keep anything not specified from this set of parameters
            ConnectInfo info = Autodesk.DataManagement.Addin.Vault.VdfExtension.Preferenes.GetConnectionInfo(Autodesk.DataManagement.Addin.Framework.Entry.Preferences, unknown ? PersistenceKeyContent : null);
            info.UserName = userName;
            info.Password = password;
            info.Vault = vaultName;
            info.Server = host;
            info.IsAnonymous = isAnonymous;
            info.IsWindowsAuthentication = winAuth;
            // Passing info makes the content path connect directly without a dialog, and isSilent
            // suppresses the base workflow's interface.
            return Login(signEDM || signVault, isSilent: true, info: info);
        }

        /// <summary>
        /// Picks the sign-out event the same way PostLogin picks the sign-in event: EdmSignOut for
        /// a combined login, otherwise the Vault or Content event.
        /// </summary>
        private void FireLogoutEvent(bool vaultLogout)
        {
            if (!SeparateLogin)
                FireEdmSignOut();
            else
            {
                if (vaultLogout)
                    FireVaultSignOut();
                else
                {
                    FireContentSignOut();
                }
            }
        }

        /// <summary>
        /// Every path returns true. When the chosen source is not signed in, it returns at once
        /// without raising events. silent defaults to true, which drops the content connection
        /// without UI.
        /// </summary>
        internal bool SignOut(bool vaultLogout, bool silent=true)
        {
            // if not logged in at all, we're done
            if ((vaultLogout && !IsSignedIn()) || (!vaultLogout && !IsCCSignedIn()))
                return true;

            Connection conn = vaultLogout ? VaultConnection : ContentConnection;
            if (vaultLogout)
            {
                // The vault or combined logout runs through the workflow entry point and shows UI
                // only when silent is false.
                Autodesk.DataManagement.Addin.Workflow.Entry.Logout(null, !silent);
            }
            else
            {
                // An interactive content logout shows a dialog that can also log in again, so it
                // receives content login settings built from fresh info.
                if (!silent)
                {
                    // change caption and default login connections before calling login
                    LoginSettings settings = CreateContentLoginSettings();
                    // The message names the current user, or uses the anonymous text for an
                    // anonymous connection.
                    string msg = ContentConnection.IsAnonymousConnection ? m_resourceUtil.GetString("LogoutMsgAnonymous") : string.Format(m_resourceUtil.GetString("LogoutMsg"), ContentConnection.UserName);

                    LogoutSettings default_logout_setttings = new LogoutSettings
                    {
                        LogOutMessage = msg
                    };

                    LogInResult logoutRes = Autodesk.DataManagement.Client.Framework.Vault.Forms.Library.Logout2(ContentConnection, default_logout_setttings, settings);

                    // A successful result means the dialog logged in again, so the new connection
                    // and its saved flags replace the old ones; otherwise the content connection
                    // and its preferences are cleared.
                    if (logoutRes != null && logoutRes.Success)
                    {
                        ContentConnection = logoutRes.Connection;
                        ConnectInfo savedConnectInfo = Autodesk.DataManagement.Addin.Vault.VdfExtension.Preferenes.GetConnectionInfo(Autodesk.DataManagement.Addin.Framework.Entry.Preferences, PersistenceKeyContent);
                        _contentLoginPreferences = new EdmLoginPreferences(ContentConnection.UserName,
                                                                    ContentConnection.Server, ContentConnection.Vault,
                                                                    logoutRes.Password,
                                                                    savedConnectInfo.IsDialogExpanded, savedConnectInfo.IsAutoLogin,
                                                                    ContentConnection.IsAnonymousConnection);

                    }
                    else
                    {
                        ContentConnection = null;
                        _contentLoginPreferences = null;
                    }
                }
                else
                {
                    // The silent path logs out through the connection manager and clears both the
                    // connection and the cached preferences.
                    Autodesk.DataManagement.Client.Framework.Vault.Library.ConnectionManager.LogOut(ContentConnection);
                    ContentConnection = null;
                    _contentLoginPreferences = null;
                }
            }

            // The sign-out event is raised on every path that reaches this point, even when the
            // dialog logged in again.
            FireLogoutEvent(vaultLogout);

            // Because && binds before ||, each side pairs a source with its own check. If a
            // connection is still present, as after a re-login from the logout dialog, PostLogin
            // raises the sign-in event for the new session.
            if (vaultLogout && IsSignedIn() || !vaultLogout && IsCCSignedIn())
                PostLogin(vaultLogout);

            return true;
        }

        /// <summary>
        /// Calls Init on the active connection before the dialog is created; the using block
        /// disposes the dialog after it closes.
        /// </summary>
        internal void StatusDialog()
        {
            Autodesk.DataManagement.Addin.Vault.Entry.ActiveConnection.Init();

            using (StatusDialog dlg = new StatusDialog())
            {
                // modal show to ensure dialog parents correctly
                dlg.ShowDialog();
            }
        }

        /// <summary>
        /// Lets the user change connection options only when nothing is signed in, anonymously or
        /// otherwise. A change to the separate-login choice is reported through
        /// SeparateLoginChanged.
        /// </summary>
        internal void ConnectionOptionsDialog()
        {
            Autodesk.DataManagement.Addin.Vault.Entry.ActiveConnection.Init();

            using (ConnectionOptionsDialog dlg = new ConnectionOptionsDialog())
            {
                // Any live or anonymous connection blocks the dialog: a message is shown and the
                // method returns before ShowDialog.
                if (Instance.IsSignedIn() || Instance.IsCCSignedIn() || Instance.IsSignedInAsAnonymous() || Instance.IsCCSignedInAsAnonymous())
                {
                    Autodesk.DataManagement.Client.Framework.Forms.Library.ShowMessage(m_resourceUtil.GetString("Logout Required Message"), m_resourceUtil.GetString("Logout Required"), Autodesk.DataManagement.Client.Framework.Forms.Currency.ButtonConfiguration.OK);
                    return;
                }

                // The separate-login setting is read before the dialog opens so it can be compared
                // with the dialog's value after OK.
                bool currentLogin = ConnectionOptionsUtil.IsSeparateLogin();
                DialogResult result = dlg.ShowDialog();

                // Cancelling, or confirming without changing the option, raises no event.
                if (result != DialogResult.OK)
                    return;

                if (dlg.SeparateLogin != currentLogin)
                {
                    // notify that synchronization option has changed
                    if (SeparateLoginChanged != null)
                        SeparateLoginChanged(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Counts registered add-ins with AllowAnonymous set; UpdateLoginInfo offers anonymous
        /// login only when this count is above zero.
        /// </summary>
        internal int AddinsThatAllowAnonymousAccess()
        {
            int result = 0;

            foreach (RegisteredAddin addin in m_registeredAddins.Values)
            {
                if (addin.AllowAnonymous)
                    result++;
            }

            return result;
        }

        #endregion
    }


    /// <summary>
    /// An immutable snapshot of login settings, filled by the constructor and exposed through
    /// read-only properties. Callers in this document pass the dialog-expanded flag as Options and
    /// the saved auto-login flag as Autologin.
    /// </summary>
    public class EdmLoginPreferences
    {
        private String m_UserNameProperty = string.Empty;
        private String m_ServerProperty = string.Empty;
        private String m_VaultProperty = string.Empty;
        private String m_PasswordProperty = string.Empty;
        private bool m_OptionsProperty = false;
        private bool m_AutoLoginProperty = false;
        private bool m_AnonymousProperty = false;

        public EdmLoginPreferences(string userName, string server, string vaultName, string password, bool options, bool autologin, bool anonymous)
        {
            m_UserNameProperty = userName;
            m_ServerProperty = server;
            m_VaultProperty = vaultName;
            m_PasswordProperty = password;
            m_OptionsProperty = options;
            m_AutoLoginProperty = autologin;
            m_AnonymousProperty = anonymous;
        }

        public string UserName
        {
            get { return m_UserNameProperty; }
        }

        public string Server
        {
            get { return m_ServerProperty; }
        }

        public string VaultName
        {
            get { return m_VaultProperty; }
        }

        public string Password
        {
            get { return m_PasswordProperty; }
        }

        public bool Options
        {
            get { return m_OptionsProperty; }
        }

        public bool Autologin
        {
            get { return m_AutoLoginProperty; }
        }

        public bool Anonymous
        {
            get { return m_AnonymousProperty; }
        }
    }

    // Used for registering Addins so that they appear in the "Addin Status" applet
    public class ProductRequirement
    {
        /// <summary>
        /// The name and the sign-in requirement are set only here and exposed read-only.
        /// </summary>
        public ProductRequirement(string productName, bool isRequired)
        {
            m_productName = productName;
            m_requiredForSignin = isRequired;
        }

        public string ProductName
        {
            get { return m_productName; }
        }

        public bool RequiredForSignin
        {
            get { return m_requiredForSignin; }
        }

        protected string m_productName = string.Empty;
        protected bool m_requiredForSignin = false;
    }

    // Used for registering Addins so that they appear in the "Addin Status" applet
    class RegisteredAddin
    {
        /// <summary>
        /// Copies the id and builds new ProductRequirement objects from the caller's array, so
        /// later changes to that array do not alter this record. A null array leaves the list
        /// empty.
        /// </summary>
        public RegisteredAddin(Guid addinId, string addinName, ProductRequirement[] requiredProducts, bool allowAnonymous)
        {
            m_addinId = new Guid(addinId.ToString());
            m_addinName = addinName;
            m_allowAnonymous = allowAnonymous;

            if (requiredProducts != null)
            {
                for (int i = 0; i < requiredProducts.Length; i++)
                {
                    string productName = requiredProducts[i].ProductName;
                    bool requiredForSignIn = requiredProducts[i].RequiredForSignin;
                    ProductRequirement product = new ProductRequirement(productName, requiredForSignIn);
                    m_productRequirements.Add(product);
                }
            }
        }
        public ArrayList RequiredProducts
        {
            get { return m_productRequirements; }
        }
        
        public bool AllowAnonymous
        {
            get { return m_allowAnonymous; }
        }

        /// <summary>
        /// Two records compare equal when the hash codes of their ids match. An object of any other
        /// type is compared by its own hash code, and null is never equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            // Just test if the hashcodes are the same, as equality of guids guarantees function
            return obj.GetHashCode() == this.GetHashCode();
        }

        public override int GetHashCode()
        {
            // For efficiency of the hash_tbl we just offer the hashcode
            // of the guid, this means that comparing the guids is *NOT*
            // needed.
            return m_addinId.GetHashCode();
        }

        public string AddinName
        {
            get { return m_addinName; }
        }

        protected Guid m_addinId = Guid.Empty;
        protected string m_addinName = string.Empty;
        /// <summary>
        /// ArrayList of ProductRequirement copies. RequiredProducts returns this list itself, so
        /// callers can modify it.
        /// </summary>
        protected ArrayList m_productRequirements = new ArrayList();
        protected bool m_allowAnonymous = false;
    }

    #region Transcripting classes
    /// <summary>
    /// Replays a recorded login. Each replay creates a fresh LoginRequest marked as a transcript
    /// replay and runs it through the inherited ExecuteChangeRequest, which outputs the change
    /// processor.
    /// </summary>
    class EdmLoginChangeDefinition : EdmChangeDefinition
    {
        protected LoginRequest m_loginRequest;

        public EdmLoginChangeDefinition(Inventor.Application application)
        {
            // Stores the application in the field inherited from EdmChangeDefinition.
            m_inventorApp = application;
        }
        protected override void OnReplay(Inventor.NameValueMap Context, out Inventor.ChangeProcessor changeProcessor)
        {
            m_loginRequest = new LoginRequest();
            m_loginRequest.IsTranscriptReplay = true;

            ExecuteChangeRequest(m_loginRequest, out changeProcessor);
        }
    }
    /// <summary>
    /// Replays a recorded logout the same way, creating a new LogoutRequest on each replay.
    /// </summary>
    class EdmLogoutChangeDefinition : EdmChangeDefinition
    {
        protected LogoutRequest m_logoutRequest;

        public EdmLogoutChangeDefinition(Inventor.Application application)
        {
            m_inventorApp = application;
        }
        protected override void OnReplay(Inventor.NameValueMap Context, out Inventor.ChangeProcessor changeProcessor)
        {
            m_logoutRequest = new LogoutRequest();
            m_logoutRequest.IsTranscriptReplay = true;
            ExecuteChangeRequest(m_logoutRequest, out changeProcessor);
        }
    }
    #endregion
}
