/*
 * Connects the add-in to the host application and disconnects it again. Activate wires up shared
 * services, UI and commands, and subscribes to host and session events before raising the loaded
 * notification. Deactivate undoes this in roughly reverse order: it unsubscribes the same
 * handlers, detaches buttons and script commands, signs out, shuts down the framework, clears the
 * session and disables the assembly resolver. The fields set in Activate are the state the two
 * methods share.
 */
using Inventor;

namespace Connectivity.InventorAddin.EdmAddin
{
    internal partial class EdmAddInServer
    {
        /// <summary>
        /// Takes up the host's application: shares it with the session (EdmSecurity), builds the
        /// ribbon and the sign-in buttons with their script commands, and follows the host's UI
        /// and application events and the session's sign-in and add-in registry events.
        /// </summary>
        public void Activate(ApplicationAddInSite addInSiteObject, bool firstTime)
        {
            // Enabled before anything else runs, and disabled only as Deactivate's second-to-last
            // step.
            AddInAssemblyResolver.Enable();
            m_InventorApplication = addInSiteObject.Application;
            // The session receives the application before Init is called with the host's major
            // version; EdmFrameworkUtil must already know the application to report that version.
            EdmSecurity.Instance.SetInventorApplicationObject(m_InventorApplication);
            EdmFrameworkUtil.SetInventorApp(m_InventorApplication);
            EdmSecurity.Init(EdmFrameworkUtil.GetInventorMajorVersion());
            EdmFrameworkUtil.InitFont();
            // Reads the choice that ConnectionOptionsDialog stores on OK, so a saved change
            // applies from the next activation onward.
            EdmSecurity.Instance.SeparateLogin = ConnectionOptionsUtil.IsSeparateLogin();

            ContentHelper.Instance.Init(m_InventorApplication);
            ContentHelper.Instance.OnIsShowContentChanged += ContentHelper_OnIsShowContentChanged;

            // This wrapper exists only while the constant is set; Deactivate deletes it under the
            // same condition.
            if (kSupportTranscripting)
                CreateChangeProcessorWrapper();
            ConstructUI();
            SetupCmdCategory();

            // The ribbons stand for the host's environments whose menus carry the server commands.
            foreach (Ribbon ribbon in m_InventorApplication.UserInterfaceManager.Ribbons)
                m_environmentsFileMenu.Add(ribbon.InternalName);

            // Kept in a field so that Deactivate unsubscribes from this same object, and can skip
            // that step if Activate never got this far.
            m_userInterfaceEvents = m_InventorApplication.UserInterfaceManager.UserInterfaceEvents;
            // The delegate is held in a field so that Deactivate removes this exact instance.
            UserInterfaceEventsSink_OnResetCommandBarsEventDelegate = new UserInterfaceEventsSink_OnResetCommandBarsEventHandler(UserInterfaceEvents_OnResetCommandBars);
            m_userInterfaceEvents.OnResetCommandBars += UserInterfaceEventsSink_OnResetCommandBarsEventDelegate;
            m_userInterfaceEvents.OnEnvironmentChange += OnEnvironmentChange;
            m_userInterfaceEvents.OnResetRibbonInterface += OnResetRibbonInterface;
            m_InventorApplication.ApplicationEvents.OnReady += ApplicationEvents_OnReady;

            // Handlers are attached before FireAddinLoaded so that they are in place when the
            // event is raised.
            EdmSecurity security = EdmSecurity.Instance;
            security.EdmSignIn += OnEdmSignIn;
            security.EdmSignOut += OnEdmSignOut;
            security.VaultSignIn += OnVaultSignIn;
            security.VaultSignOut += OnVaultSignOut;
            security.ContentSignIn += OnContentSignIn;
            security.ContentSignOut += OnContentSignOut;
            security.AddinRegistered += OnAddinRegistered;
            security.AddinUnregistered += OnAddinUnregistered;
            security.SeparateLoginChanged += OnSeparateLoginChanged;

            // Runs after every subscription above, so the menus start in line with the current
            // session state.
            UpdateMenus();
            // Raised last, once the UI is built and all handlers are attached.
            security.FireAddinLoaded();
        }

        /// <summary> Lets go of the host: events, buttons and the session, after signing out. </summary>
        public void Deactivate()
        {
            // Removes exactly the nine session handlers that Activate added.
            EdmSecurity security = EdmSecurity.Instance;
            security.EdmSignIn -= OnEdmSignIn;
            security.EdmSignOut -= OnEdmSignOut;
            security.VaultSignIn -= OnVaultSignIn;
            security.VaultSignOut -= OnVaultSignOut;
            security.ContentSignIn -= OnContentSignIn;
            security.ContentSignOut -= OnContentSignOut;
            security.AddinRegistered -= OnAddinRegistered;
            security.AddinUnregistered -= OnAddinUnregistered;
            security.SeparateLoginChanged -= OnSeparateLoginChanged;
            ContentHelper.Instance.OnIsShowContentChanged -= ContentHelper_OnIsShowContentChanged;

            // This field is null if Activate failed before setting it, or if Deactivate has
            // already run.
            if (m_userInterfaceEvents != null)
            {
                m_userInterfaceEvents.OnResetCommandBars -= UserInterfaceEventsSink_OnResetCommandBarsEventDelegate;
                m_userInterfaceEvents.OnEnvironmentChange -= OnEnvironmentChange;
                m_userInterfaceEvents.OnResetRibbonInterface -= OnResetRibbonInterface;
                m_userInterfaceEvents = null;
            }
            if (m_InventorApplication != null)
                m_InventorApplication.ApplicationEvents.OnReady -= ApplicationEvents_OnReady;

            // A button left null, for instance one never created, is skipped.
            foreach (Button button in new Button[] { m_statusButton, m_connOptionsButton, m_edmVaultLoginButton, m_edmVaultLogoutButton, m_contentLoginButton, m_contentLogoutButton })
            {
                if (button != null)
                    button.Detach();
            }
            foreach (EdmChangeDefinition definition in new EdmChangeDefinition[] { m_loginChangeDefiniton, m_logoutChangeDefiniton, m_statusChangeDefiniton, m_connOptionsChangeDefiniton, m_vaultLoginChangeDefiniton, m_vaultLogoutChangeDefiniton, m_contentLoginChangeDefiniton, m_contentLogoutChangeDefiniton })
            {
                if (definition != null)
                    definition.Detach();
            }

            // SignOut is called with true and then with false while the session instance still
            // exists; it is cleared afterwards.
            security.SignOut(true);
            security.SignOut(false);
            if (kSupportTranscripting)
                DeleteChangeProcessorWrapper();
            // Shut down before the session is cleared and the resolver disabled, so the framework
            // can still reach both.
            Autodesk.DataManagement.Addin.Framework.Entry.Shutdown();
            EdmSecurity.ClearInstance();
            AddInAssemblyResolver.Disable();
            m_InventorApplication = null;
        }
    }
}
