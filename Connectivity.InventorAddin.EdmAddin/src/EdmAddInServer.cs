/*
 * Part of an Inventor add-in that builds the data-management ribbon UI and keeps its login,
 * logout, status, content and connection-option buttons enabled or disabled to match the sign-in
 * state held by EdmSecurity. ConstructUI initializes UIHelper and then creates six button
 * definitions, each paired with a change definition under the same internal name. UpdateMenus
 * recomputes which buttons are enabled from the registered add-in count, content visibility and
 * separate-login mode, and reuses the sign-in handlers to reapply signed-in states. Registration,
 * reset and content-visibility handlers all funnel into UpdateMenus. AddInAssemblyResolver
 * separately hooks assembly resolution so that DLLs beside this assembly can be loaded.
 */
using System;
using Inventor;
using System.Collections.Specialized;
using Connectivity.Explorer.Framework;

namespace Connectivity.InventorAddin.EdmAddin
{
    internal partial class EdmAddInServer
    {
        #region Fields

        /// <summary>
        /// Inventor application reference used by every UI call; UpdateMenus does nothing while it
        /// is still null.
        /// </summary>
        Inventor.Application m_InventorApplication;
        public static readonly bool kSupportTranscripting = true;
		public static readonly Guid AddinGuid = new Guid("48B682BC-42E6-4953-84C5-3D253B52E77A");
        /// <summary>
        /// The "B" format gives the GUID in braces with hyphens, uppercased here, and this string
        /// is the client id passed when creating command bars and categories.
        /// </summary>
        public static readonly string kAddinGUID_RegFormat = AddinGuid.ToString("B").ToUpper();
		/// <summary>
		/// Internal name of the popup command bar that UpdateMenus creates lazily.
		/// </summary>
		const string m_dmserverPopUpCmdBarInternalName = "DMServerPopUp";
        UserInterfaceEvents m_userInterfaceEvents;
        UserInterfaceEventsSink_OnResetCommandBarsEventHandler UserInterfaceEventsSink_OnResetCommandBarsEventDelegate;
        /// <summary>
        /// Static flag, exposed read-only through IsTranscriptingOn.
        /// </summary>
        private static bool m_kTranscriptingOn = false;

        #region EdmTransWrapper.dll Imports
        /// <summary>
        /// Both native entry points below bind to this library; it is loaded on the first call, so
        /// a missing DLL surfaces only then as DllNotFoundException.
        /// </summary>
        const string EdmTranscriptWrapper = "EdmTranscriptWrapper.dll";
        [System.Runtime.InteropServices.DllImport(EdmTranscriptWrapper, EntryPoint = "CreateChangeProcessorWrapper")]	
        extern static void CreateChangeProcessorWrapper();

        [System.Runtime.InteropServices.DllImport(EdmTranscriptWrapper, EntryPoint = "DeleteChangeProcessorWrapper")]
        extern static void DeleteChangeProcessorWrapper();
        #endregion

        // Login/Logout buttons and Related Command Definitions
        EdmStatusButton m_statusButton = null;
        EdmConnOptionsButton m_connOptionsButton = null;
        EdmVaultLoginButton m_edmVaultLoginButton = null;
        EdmVaultLogoutButton m_edmVaultLogoutButton = null;
        ContentLoginButton m_contentLoginButton = null;
        ContentLogoutButton m_contentLogoutButton = null;
        ButtonDefinition m_statusButtonDef = null;
        ButtonDefinition m_connOptionsButtonDef = null;
        ButtonDefinition m_edmVaultLoginButtonDef = null;
        ButtonDefinition m_edmVaultLogoutButtonDef = null;
        ButtonDefinition m_contentLoginButtonDef = null;
        ButtonDefinition m_contentLogoutButtonDef = null;
        /// <summary>
        /// UpdateMenus returns immediately while this collection is empty.
        /// </summary>
        StringCollection m_environmentsFileMenu = new StringCollection();
        /// <summary>
        /// Cached popup bar, created at most once by UpdateMenus.
        /// </summary>
        CommandBar m_dmserverPopUpCmdBar = null;
        /// <summary>
        /// Cache behind the DMCmdCategory property.
        /// </summary>
        CommandCategory m_dmCmdCategory = null;
        private EdmLoginChangeDefinition m_loginChangeDefiniton = null;
        private EdmLogoutChangeDefinition m_logoutChangeDefiniton = null;
        private EdmStatusChangeDefinition m_statusChangeDefiniton = null;
        private EdmConnOptionsChangeDefinition m_connOptionsChangeDefiniton = null;
        private VaultLoginChangeDefinition m_vaultLoginChangeDefiniton = null;
        private VaultLogoutChangeDefinition m_vaultLogoutChangeDefiniton = null;
        private ContentLoginChangeDefinition m_contentLoginChangeDefiniton = null;
        private ContentLogoutChangeDefinition m_contentLogoutChangeDefiniton = null;
        /// <summary>
        /// Static, so every instance shares one resource reader over this assembly's resources.
        /// </summary>
        static Connectivity.Common.ResourceUtil m_resourceUtil = new Connectivity.Common.ResourceUtil(System.Reflection.Assembly.GetExecutingAssembly());
        /// <summary>
        /// Bit flags; the Full bit is set and cleared by the add-in registration handlers and
        /// passed to UIHelper on every environment change.
        /// </summary>
        TypesOfRibbonConsumer m_ribbonConsumers = TypesOfRibbonConsumer.None;
        #endregion
        
        #region Constructor
        public EdmAddInServer()
        {
        }

        #endregion
        #region IDesignProfessionalAddIn Members

        /// <summary>
        /// Forwards the change with the current ribbon-consumer flags and always reports the event
        /// as handled.
        /// </summary>
        void OnEnvironmentChange(Inventor.Environment environment, EnvironmentStateEnum environmentState,
                                               EventTimingEnum beforeOrAfter, NameValueMap context, out HandlingCodeEnum handlingCode)
        {
            UIHelper.Instance.OnEnvironmentChange(environment, beforeOrAfter, m_ribbonConsumers);
            handlingCode = HandlingCodeEnum.kEventHandled;
        }

        void OnResetRibbonInterface(NameValueMap Context)
        {
            UIHelper.Instance.OnResetRibbonInterface();
        }

        #endregion
        #region Helpers


        /// <summary>
        /// UIHelper must be initialized with the application and client id before BuildUI; the
        /// button definitions are created afterwards.
        /// </summary>
        private void ConstructUI()
        {
            UIHelper.Instance.Init(m_InventorApplication, kAddinGUID_RegFormat);
            UIHelper.Instance.BuildUI();
            CreateCommandButtonDefinition();
        }

        /// <summary>
        /// For each command a localized display name and a fixed internal name are prepared, a
        /// button wrapper creates the ButtonDefinition under that internal name, and later a change
        /// definition is created with the same internal name and the display name, so the two names
        /// must stay in step.
        /// </summary>
        private void CreateCommandButtonDefinition()
        {
            // Create all button definitions
			String vaultLoginButtonDispName = m_resourceUtil.GetString("Log In...");
			String edmLoginControlDefName = "LoginCmdIntName";
            m_edmVaultLoginButton = new EdmVaultLoginButton(m_InventorApplication);
            m_edmVaultLoginButtonDef = m_edmVaultLoginButton.CreateButtonDefinition(edmLoginControlDefName);

			String vaultLogoutButtonDispName = m_resourceUtil.GetString("Log Out...");
			String edmLogoutControlDefName = "LogoutCmdIntName";
            m_edmVaultLogoutButton = new EdmVaultLogoutButton(m_InventorApplication);
            m_edmVaultLogoutButtonDef = m_edmVaultLogoutButton.CreateButtonDefinition(edmLogoutControlDefName);

			String statusButtonDispName = m_resourceUtil.GetString("Status...");
			String statusControlDefName = "StatusCmdIntName";
            m_statusButton = new EdmStatusButton(m_InventorApplication);
            m_statusButtonDef = m_statusButton.CreateButtonDefinition(statusControlDefName);

            //Connection Options
			String connOptionsButtonDispName = m_resourceUtil.GetString("Connection Options...");
			String connOptionsControlDefName = "ConnOptionsCmdIntName";
            m_connOptionsButton = new EdmConnOptionsButton(m_InventorApplication);
            m_connOptionsButtonDef = m_connOptionsButton.CreateButtonDefinition(connOptionsControlDefName);

			String contentLoginButtonDispName = m_resourceUtil.GetString("Content Log In...");
			String contentLoginControlDefName = "ContentLoginCmdIntName";
            m_contentLoginButton = new ContentLoginButton(m_InventorApplication);
            m_contentLoginButtonDef = m_contentLoginButton.CreateButtonDefinition(contentLoginControlDefName);

			String contentLogoutButtonDispName = m_resourceUtil.GetString("Content Log Out...");
			String contentLogoutControlDefName = "ContentLogoutCmdIntName";
            m_contentLogoutButton = new ContentLogoutButton(m_InventorApplication);
            m_contentLogoutButtonDef = m_contentLogoutButton.CreateButtonDefinition(contentLogoutControlDefName);


            // Initial state: only Connection Options is usable until UpdateMenus or a sign-in
            // handler changes it.
            m_statusButtonDef.Enabled = false;
            m_edmVaultLoginButtonDef.Enabled = false;
            m_edmVaultLogoutButtonDef.Enabled = false;
            m_connOptionsButtonDef.Enabled = true;
            m_contentLoginButtonDef.Enabled = false;
            m_contentLogoutButtonDef.Enabled = false;

            // Change definitions are created after all button definitions, reusing the internal
            // names and display names gathered above.
            m_statusChangeDefiniton = new EdmStatusChangeDefinition(m_InventorApplication);
            m_statusChangeDefiniton.CreateChangeDefinition(statusControlDefName, statusButtonDispName);

            m_connOptionsChangeDefiniton = new EdmConnOptionsChangeDefinition(m_InventorApplication);
            m_connOptionsChangeDefiniton.CreateChangeDefinition(connOptionsControlDefName, connOptionsButtonDispName);

            m_loginChangeDefiniton = new EdmLoginChangeDefinition(m_InventorApplication);
            m_loginChangeDefiniton.CreateChangeDefinition(edmLoginControlDefName, vaultLoginButtonDispName);
            m_logoutChangeDefiniton = new EdmLogoutChangeDefinition(m_InventorApplication);
            m_logoutChangeDefiniton.CreateChangeDefinition(edmLogoutControlDefName, vaultLogoutButtonDispName);
            //content use
            m_contentLoginChangeDefiniton = new ContentLoginChangeDefinition(m_InventorApplication);
            m_contentLoginChangeDefiniton.CreateChangeDefinition(contentLoginControlDefName, contentLoginButtonDispName);
            m_contentLogoutChangeDefiniton = new ContentLogoutChangeDefinition(m_InventorApplication);
            m_contentLogoutChangeDefiniton.CreateChangeDefinition(contentLogoutControlDefName, contentLogoutButtonDispName);
        }

        /// <summary>
        /// A change in content visibility alters which buttons UpdateMenus enables, so the whole
        /// menu state is recomputed.
        /// </summary>
        private void ContentHelper_OnIsShowContentChanged(Object sender)
        {
            UpdateMenus();
        }

        /// <summary>
        /// No automation object is exposed; callers always receive null.
        /// </summary>
        public object Automation
        {
            get
            {
                return null;
            }
        }

        public static bool IsTranscriptingOn
        {
            get
            {
                return m_kTranscriptingOn;
            }
        }

        #endregion

        #region Menu Helpers

        /// <summary>
        /// Recomputes button enablement from the current security state; it is safe to call
        /// repeatedly because every button is first reset to disabled.
        /// </summary>
        internal void UpdateMenus()
        {
            if (m_InventorApplication == null)
                return;

            if (m_environmentsFileMenu.Count < 1)
                return;

            // Refreshed on every call so the branch below uses the current option rather than a
            // stale one.
            EdmSecurity.Instance.SeparateLogin = ConnectionOptionsUtil.IsSeparateLogin();
            UserInterfaceManager userInterfaceMgr = m_InventorApplication.UserInterfaceManager;
            try
            {
                // With no registered add-ins nothing below runs, so buttons keep whatever state
                // they had before.
                if (EdmSecurity.Instance.RegisteredAddinsCount > 0)
                {
                    // Created only once; later calls reuse the cached bar.
                    if (m_dmserverPopUpCmdBar == null)
                    {
                        string dmserverPopUp = m_resourceUtil.GetString("Data Management Server");
                        m_dmserverPopUpCmdBar = userInterfaceMgr.CommandBars.Add(dmserverPopUp,
                                                    m_dmserverPopUpCmdBarInternalName,
                                                    CommandBarTypeEnum.kPopupCommandBarType,
                                                    kAddinGUID_RegFormat);

                    }

                    // Clearing every button first makes the result depend only on the current
                    // state, not on earlier calls.
                    m_edmVaultLoginButtonDef.Enabled = false;
                    m_edmVaultLogoutButtonDef.Enabled = false;
                    m_statusButtonDef.Enabled = false;
                    m_connOptionsButtonDef.Enabled = false;
                    m_contentLoginButtonDef.Enabled = false;
                    m_contentLogoutButtonDef.Enabled = false;

                    // Three cases: content shown with separate login enables vault login, content
                    // login and options; content shown with combined login enables vault login and
                    // options; content hidden enables only vault login. For example, content
                    // hidden and signed in: OnEdmSignIn then disables login and enables logout and
                    // status, while options stays disabled.
                    if (ContentHelper.Instance.IsShowContent)
                    {
                        if (EdmSecurity.Instance.SeparateLogin)
                        {
                            m_edmVaultLoginButtonDef.Enabled = true;
                            m_contentLoginButtonDef.Enabled = true;
                            m_connOptionsButtonDef.Enabled = true;

                            //Ensure button does not get re-enabled with the repeated OnResetCommandBars calls
                            if (EdmSecurity.Instance.IsSignedIn())
                                OnVaultSignIn(null, null);

                            if (EdmSecurity.Instance.IsCCSignedIn())
                                OnContentSignIn(null, null);
                        }
                        else
                        {
                            m_edmVaultLoginButtonDef.Enabled = true;
                            m_connOptionsButtonDef.Enabled = true;
                            if (EdmSecurity.Instance.IsSignedIn())
                                OnEdmSignIn(null, null);
                        }
                    }
                    else
                    {
                        m_edmVaultLoginButtonDef.Enabled = true;
                        if (EdmSecurity.Instance.IsSignedIn())
                            OnEdmSignIn(null, null);
                    }


                }
                
            }
            catch (System.Exception) {}
        }


        /// <summary>
        /// Detects a control by name by trying the indexer: a lookup that throws yields false, any
        /// successful lookup yields true.
        /// </summary>
        internal bool CommandBarControlExists(CommandBar cmdBar, String cmdBarCtrlName)
        {
            bool result = true;

            try
            {
                CommandBarControl cmdBarCtrl = cmdBar.Controls[cmdBarCtrlName];

            }
			catch (System.Exception) 
            {
                result = false;
            }

            return result;

        }

        /// <summary>
        /// Looks up the category with internal name "DMServerConnections" and, if none exists, adds
        /// it with a localized display name under this add-in's client id. A null CommandCategories
        /// returns null without caching, so the next access tries again.
        /// </summary>
        private CommandCategory DMCmdCategory
        {
            get
            {
                if (m_dmCmdCategory == null)
                {
                    CommandCategories cmdCategories = m_InventorApplication.CommandManager.CommandCategories;
                    if (cmdCategories == null)
                        return null;

                    System.Collections.IEnumerator e = cmdCategories.GetEnumerator();
                    while (e.MoveNext())
                    {
                        CommandCategory cc = (CommandCategory)e.Current;
                        if (cc.InternalName == "DMServerConnections")
                        {
                            m_dmCmdCategory = (CommandCategory)e.Current;
                            break;
                        }
                    }

                    if (m_dmCmdCategory == null)
                    {
                        String dmCmdCategoryDisplayName = m_resourceUtil.GetString("DMCmdCategoryDisplayName");
                        m_dmCmdCategory = cmdCategories.Add(dmCmdCategoryDisplayName, "DMServerConnections", kAddinGUID_RegFormat);
                    }
                }
                return m_dmCmdCategory;

            }
        }

        /// <summary>
        /// Needs the button definitions from CreateCommandButtonDefinition to exist first; after
        /// the first access DMCmdCategory returns the cached category.
        /// </summary>
        internal void SetupCmdCategory()
        {
            if (DMCmdCategory != null)
            {
                DMCmdCategory.Add(m_edmVaultLoginButtonDef);
                DMCmdCategory.Add(m_edmVaultLogoutButtonDef);
                DMCmdCategory.Add(m_statusButtonDef);
                DMCmdCategory.Add(m_contentLoginButtonDef);
                DMCmdCategory.Add(m_contentLogoutButtonDef);
                DMCmdCategory.Add(m_connOptionsButtonDef);
            }


        }
        #endregion

        #region Events

        /// <summary>
        /// UpdateMenus reads SeparateLogin and the UserInterfaceManager outside its own try block,
        /// so this catch also covers failures there.
        /// </summary>
        void UserInterfaceEvents_OnResetCommandBars(ObjectsEnumerator commandBars, NameValueMap context)
        {

            try
            {
                UpdateMenus();
            }
            catch(System.Exception)
            {
                
            }

        }

        /// <summary>
        /// Combined-login sign-in: login off, logout and status on. The null checks let this run
        /// before the buttons are created.
        /// </summary>
        void OnEdmSignIn(object sender, EventArgs e)
        {
            //Enable the status button and signout button
            if (m_edmVaultLoginButtonDef != null)
                m_edmVaultLoginButtonDef.Enabled = false;
            if (m_edmVaultLogoutButtonDef != null)
                m_edmVaultLogoutButtonDef.Enabled = true;

            if (m_statusButtonDef != null)
                m_statusButtonDef.Enabled = true;
        }

        /// <summary>
        /// Unlike OnVaultSignOut, this disables Status unconditionally, since in combined mode
        /// there is no separate content session.
        /// </summary>
        void OnEdmSignOut(object sender, EventArgs e)
        {
            //enable signin and disable the status
            if (m_edmVaultLoginButtonDef != null)
                m_edmVaultLoginButtonDef.Enabled = true;
            if (m_edmVaultLogoutButtonDef != null)
                m_edmVaultLogoutButtonDef.Enabled = false;
            if (m_statusButtonDef != null)
                m_statusButtonDef.Enabled = false;

        }

        /// <summary>
        /// Separate-login vault sign-in; toggles the same three buttons as OnEdmSignIn.
        /// </summary>
        void OnVaultSignIn(object sender, EventArgs e)
        {
            //Enable the status button and signout button
            if (m_edmVaultLoginButtonDef != null)
                m_edmVaultLoginButtonDef.Enabled = false;
            if (m_edmVaultLogoutButtonDef != null)
                m_edmVaultLogoutButtonDef.Enabled = true;

            if (m_statusButtonDef != null)
                m_statusButtonDef.Enabled = true;
        }

        /// <summary>
        /// Status is shared by the vault and content sessions, so it is disabled only when content
        /// logout is also disabled; if the content logout definition is null, Status is left as is.
        /// </summary>
        void OnVaultSignOut(object sender, EventArgs e)
        {
            //enable signin and disable the status
            if (m_edmVaultLoginButtonDef != null)
                m_edmVaultLoginButtonDef.Enabled = true;
            if (m_edmVaultLogoutButtonDef != null)
                m_edmVaultLogoutButtonDef.Enabled = false;
            if (m_statusButtonDef != null)
            {
                if (m_contentLogoutButtonDef != null)
                {
                    if (!m_contentLogoutButtonDef.Enabled)
                    {
                        m_statusButtonDef.Enabled = false;
                    }
                }

            }
        }

        /// <summary>
        /// Besides toggling the content buttons and enabling Status, starts the CIPService
        /// heartbeat.
        /// </summary>
        void OnContentSignIn(object sender, EventArgs e)
        {
            //Enable the status button and signout button
            if (m_contentLoginButtonDef != null)
                m_contentLoginButtonDef.Enabled = false;
            if (m_contentLogoutButtonDef != null)
                m_contentLogoutButtonDef.Enabled = true;

            if (m_statusButtonDef != null)
                m_statusButtonDef.Enabled = true;

            CIPService.GetInstance().StartHeartBeat();
        }

        /// <summary>
        /// Mirrors OnVaultSignOut: Status stays enabled while vault logout is still enabled; also
        /// stops the heartbeat.
        /// </summary>
        void OnContentSignOut(object sender, EventArgs e)
        {
            //enable signin and disable the status
            if (m_contentLoginButtonDef != null)
                m_contentLoginButtonDef.Enabled = true;
            if (m_contentLogoutButtonDef != null)
                m_contentLogoutButtonDef.Enabled = false;
            if (m_statusButtonDef != null)
            {
                if (m_edmVaultLogoutButtonDef != null)
                {
                    if (!m_edmVaultLogoutButtonDef.Enabled)
                    {
                        m_statusButtonDef.Enabled = false;
                    }
                }

            }

            CIPService.GetInstance().StopHeartBeat();
        }


 

        /// <summary>
        /// Sets the Full flag for a matching add-in, then calls OnEnvironmentChange with a null
        /// environment and kBefore timing so the ribbon is rebuilt for the new flags, and finally
        /// refreshes the buttons.
        /// </summary>
        void OnAddinRegistered(object sender, EdmSecurity.AddinRegistryationEventArgs e)
        {
            if (IsAddinFullRibbonConsumer(e.AddinName))
                m_ribbonConsumers |= TypesOfRibbonConsumer.Full;

            //force ribbon update as if we were on environment change event
            UIHelper.Instance.OnEnvironmentChange(null, EventTimingEnum.kBefore, m_ribbonConsumers);

            UpdateMenus();
        }

        /// <summary>
        /// Compares ignoring case and returns true only on equality, so "inventorvaultaddin"
        /// matches too.
        /// </summary>
        static bool IsAddinFullRibbonConsumer(string addinName)
        {
            return 0 == string.Compare(addinName, "InventorVaultAddin", true);
        }

        /// <summary>
        /// "&amp;= ~Full" clears only that bit and leaves any other consumer flags untouched.
        /// </summary>
        void OnAddinUnregistered(object sender, EdmSecurity.AddinRegistryationEventArgs e)
        {
            if (IsAddinFullRibbonConsumer(e.AddinName))
                m_ribbonConsumers &= ~TypesOfRibbonConsumer.Full; //drop full consuming

            //force ribbon update as if we were on environment change event
            UIHelper.Instance.OnEnvironmentChange(null, EventTimingEnum.kBefore, m_ribbonConsumers);

            UpdateMenus();
        }

        /// <summary>
        /// A change of separate-login mode switches UpdateMenus between its branches.
        /// </summary>
        void OnSeparateLoginChanged(object sender, EventArgs e)
        {
            UpdateMenus();
        }

        /// <summary>
        /// When the application is ready, attempts automatic sign-in, then records whether one
        /// specific add-in is activated as a boolean waypoint attribute.
        /// </summary>
        void ApplicationEvents_OnReady(EventTimingEnum BeforeOrAfter, NameValueMap Context, out HandlingCodeEnum HandlingCode)
        {
            EdmSecurity.Instance.SignInAutomatic();
            HandlingCode = HandlingCodeEnum.kEventHandled;

            bool dataStdActivated = false;
            try
            {
                Inventor.ApplicationAddIn dataStd = m_InventorApplication.ApplicationAddIns.get_ItemById("{3AD251E3-02DD-4B8C-8882-86C97C80E00C}");
                // A null add-in gives null, and null == true is false; a throwing lookup is
                // swallowed, so the value also stays false.
                dataStdActivated = dataStd?.Activated == true;
            }
            catch
            {
            }

            // A single attribute whose value type is taken from the CLR type of the bool.
            var attributes = new System.Collections.Generic.List<Connectivity.Explorer.Framework.CIPService.AttributeWithValue>() {
                        new Connectivity.Explorer.Framework.CIPService.AttributeWithValue(
                    "Vault.DataStandard.Loaded",
                        dataStdActivated,
                        Connectivity.Explorer.Framework.CIPService.ValueType.BasedOnClrType)
                };

            Connectivity.Explorer.Framework.CIPService.GetInstance().RecordWaypoint("Vault.DataStandard",
                                                                                    null,
                                                                                    attributes);

        }

        #endregion
    }

    /// <summary>
    /// Static helper that attaches or detaches one AssemblyResolve handler; both methods report
    /// success as a bool and never throw.
    /// </summary>
    internal class AddInAssemblyResolver
    {
        /// <summary>
        /// Guards against attaching the handler twice or detaching it when it was never attached.
        /// </summary>
        static bool m_enabled;

        public static bool Enable()
        {
            try
            {
                if (m_enabled)
                    return true;

                var current = AppDomain.CurrentDomain;
                if (current == null)
                    return false;

                // The flag is set only after subscribing succeeds, so a failure leaves it false.
                current.AssemblyResolve += LoadFromCurrentFolder;
                m_enabled = true;
                return true;
            }
            catch(Exception)
            {
                return false;
            }
        }

        public static bool Disable()
        {
            try
            {
                if (!m_enabled)
                    return true;

                var current = AppDomain.CurrentDomain;
                if (current == null)
                    return false;

                // Mirrors Enable: the flag is cleared only after the handler is removed.
                current.AssemblyResolve -= LoadFromCurrentFolder;
                m_enabled = false;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        static System.Reflection.Assembly LoadFromCurrentFolder(object sender, ResolveEventArgs args)
        {
            try
            {
                if (args == null || string.IsNullOrEmpty(args.Name))
                    return null;

                // The AssemblyName constructor can throw on a malformed display name; the catch
                // below turns that into null.
                var assemblyName = new System.Reflection.AssemblyName(args.Name).Name;
                if (string.IsNullOrEmpty(assemblyName))
                    return null;

                assemblyName += ".dll";

                var executingAssembly = System.Reflection.Assembly.GetExecutingAssembly();
                var assemblyLocation = executingAssembly.Location;
                if (string.IsNullOrEmpty(assemblyLocation))
                    return null;

                var dir = System.IO.Path.GetDirectoryName(assemblyLocation);
                var assemblyPath = System.IO.Path.Combine(dir, assemblyName);

                if (!System.IO.File.Exists(assemblyPath))
                    return null;

                // Loads the file found beside this assembly by its path.
                return System.Reflection.Assembly.LoadFrom(assemblyPath);
            }
            catch (Exception)
            {
                return null;
            }
        }

    }

}
