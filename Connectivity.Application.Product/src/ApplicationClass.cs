/*
 * Sets up the desktop explorer application for the Professional or Office variant of the Vault
 * client and sets the theme, branding, commands, plugins, admin pages, navigation bar and sign-in.
 * Initialize runs first and in a fixed order: it loads command configurations, then loads and
 * initializes the plugins and registers their object types and admin tabs, then calls every
 * plugin's LoadComplete, and finally sets connection product requirements. Plugins that were
 * initialized are kept in a list so OnApplicationExit can uninitialize them. After the main form
 * is first activated, sign-in is queued onto the form's thread. A shortcut-selection hook switches
 * the navigation bar to a group that can show the selected object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;

using Autodesk.DataManagement.Client.Framework.Forms.SkinUtils;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Library;
using Autodesk.DataManagement.Client.Framework.Vault.Settings;

using Connectivity.Application.VaultBase;
using Connectivity.Branding.Vault;

using Connectivity.Explorer.Admin;
using Connectivity.Explorer.ChangeOrderFW;
using Connectivity.Explorer.ChangeOrderFW.Admin;
using Connectivity.Explorer.ChangeOrderObjects;
using Connectivity.Explorer.Desktop;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Document.Admin;
using Connectivity.Explorer.DocumentPS.Admin;
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.Framework.ShortcutMgr;
using Connectivity.Explorer.Item;
using Connectivity.Explorer.Portal.Admin;
using Connectivity.Explorer.Product;
using Connectivity.Explorer.Product.Admin;
using Connectivity.Explorer.User;
using Connectivity.Explorer.User.Admin;
using Shortcut = Connectivity.Explorer.Framework.ShortcutMgr.Shortcut;
using VaultProduct = Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections.VaultProduct;

namespace Connectivity.Application.Product
{
    public sealed class ApplicationClass : WinFormsApplication
    {
        #region Startup

        // This method may not be called on your main thread if your application is using an
        // STAThreadAttribute.  The IApplication interface is marked with the MTAThread attribute which
        // means that it will run in the MTA thread.  This impacts the COM objects that we used during
        // sign in.  Any invoke call in the form from our background thread will cause the app to halt 
        // out if we are running on the apartment thread.  Unfortunately the method we use to sign in
        // requires Invoke from our background thread.  Adding the invoke call after the form has loaded
        // allows us to marshal the calls we need onto the main thread and avoid any dead locks.
        private delegate void SignInDelegate();

        /// <summary>
        /// Plugins that reached Initialize, in the order they were initialized, so
        /// OnApplicationExit can call Uninitialize on each of them in that same order.
        /// </summary>
        private List<IVaultApplicationBasePlugin> m_initializedPlugins = new List<IVaultApplicationBasePlugin>();

        /// <summary>
        /// Product names handed to the base constructor. The field is static because a
        /// constructor's base-call arguments cannot use instance members.
        /// </summary>
        private static readonly string[] m_migrationList = { "Autodesk Vault Workgroup 2019",
                                                             "Autodesk Vault Basic 2019",
                                                             "Autodesk Vault Professional 2018",
                                                             "Autodesk Vault Workgroup 2018",
                                                             "Autodesk Vault Basic 2018",
                                                             "Autodesk Vault Professional 2017",
                                                             "Autodesk Vault Workgroup 2017",
                                                             "Autodesk Vault Basic 2017"};

        static ApplicationClass()
        {
            // Set the Theme right when the app class is created and before any themed controls are created.
            // Note: Priority of setting the Theme is (Vault Version Info < Inner Vault Initialization < Application Static Constructor Initialization < ApplicationClass Constructor).
            WinFormsTheme.InitTheme = Theme.Blue;
        }

        /// <summary>
        /// Passes the icon and the static product-name list straight to the base class and does
        /// nothing else.
        /// </summary>
        public ApplicationClass(Icon icon)
            :base (icon, m_migrationList)
        {
        }

        /// <summary>
        /// Builds the product configuration in steps that later steps rely on. Branding properties
        /// come first because GetApplicationTitle reads the variant. Command configurations have to
        /// be loaded before FindCommand can change the help and about commands. Plugins are loaded
        /// and initialized before their types and tabs are registered, and LoadComplete runs only
        /// after that.
        /// </summary>
        public override void Initialize()
        {
            ////////////////////////////////////
            // Command Configurations
            base.Initialize();

            // This is set to true for both the Office and Professional variants. Only the product
            // name and branding below depend on IsVaultOffice.
            IsVaultProfessional = true;

            if (ExplorerApp.IsVaultOffice)
            {
                ProductNameNoVersion = "Vault Office";
            }
            else
            {
                ProductNameNoVersion = "Vault Professional";
            }

            // AppSettings returns null when a key is missing from the configuration file, so
            // HelpProductName and LandingPageURL can end up null.
            HelpProductName = ConfigurationManager.AppSettings["helpProductName"];

            LandingPageURL = ConfigurationManager.AppSettings["landingPageURL"];

            // When the setting comes back equal to string.Empty, the built-in relative dashboard
            // path is used. Any other value, null included, is assigned as it is.
            string config = InternalConfigManager.Instance().GetVaultProConfigration("duplicateSearchDashboardURL");
            if (config == string.Empty)
            {
                DuplicateSearchDashboardUrl = "VaultHTML/DuplicateSearch/v27/Dashboard/index.html";
            }
            else
            {
                DuplicateSearchDashboardUrl = config;
            }

            // The title is built only after the variant checks above, because
            // GetApplicationNativeName picks its name from IsVaultOffice.
            Title = GetApplicationTitle();

            RegisterCIPService(null);

            // Load the base vault commands.
            Assembly baseVaultAssembly = typeof(VaultBase.ApplicationClass).Assembly;
            // The shared base command configuration is read from an embedded resource in the
            // VaultBase assembly. The product-specific configuration is read from the executing
            // assembly next.
            CommandConfiguration.LoadResourceConfiguration(baseVaultAssembly, "Connectivity.Application.VaultBase.Configurations.VaultCommonCommandConfiguration.xml");

            ExplorerApp.LoadDesignDocumentExtensionList(baseVaultAssembly, "Connectivity.Application.VaultBase.Configurations.ApplicationExtensionLists.xml");

            // Load the Productstream commands
            CommandConfiguration.LoadResourceConfiguration(Assembly.GetExecutingAssembly(), "Connectivity.Explorer.Product.Configurations.ProductstreamCommandConfiguration.xml");

            // The advanced search form keeps its own command configuration, so it gets the same
            // two resources loaded in the same order as the main configuration.
            AdvancedSearchForm.CommandConfiguration.LoadResourceConfiguration(baseVaultAssembly, "Connectivity.Application.VaultBase.Configurations.VaultCommonCommandConfiguration.xml");
            AdvancedSearchForm.CommandConfiguration.LoadResourceConfiguration(Assembly.GetExecutingAssembly(), "Connectivity.Explorer.Product.Configurations.ProductstreamCommandConfiguration.xml");

            if (ExplorerApp.IsVaultOffice)
            {
                // FindCommand may return null, so each override is guarded. For the Office variant
                // the help and about commands get different text and hint resource keys.
                Connectivity.Explorer.Framework.CommandConfiguration.Command helpCommand = base.CommandConfiguration.FindCommand("Productstream.Help");
                if (helpCommand != null)
                {
                    helpCommand.Text = "Vault::cmdVaultOfficeHelpText";
                    helpCommand.Hint = "Vault::cmdVaultOfficeHelpHint";
                }

                Connectivity.Explorer.Framework.CommandConfiguration.Command aboutCommand = base.CommandConfiguration.FindCommand("Productstream.About");
                if (aboutCommand != null)
                {
                    aboutCommand.Text = "Vault::cmdVaultOfficeAboutText";
                    aboutCommand.Hint = "Vault::cmdVaultOfficeAboutHint";
                }
            }

            // Make the ActionsHeader 
            AdvancedSearchForm.CommandConfiguration.CopyHeaderConfiguration(CommandConfiguration, "MainMenu", "AdvancedSearchMenu", "ActionsHeader");

            // Any shortcut selection now runs PreprocessShortcutSelection first, which may switch
            // the active navigation group.
            Shortcut.PreprocessShortcutSelectionHandler = new Shortcut.PreprocessShortcutSelectionDelegate(PreprocessShortcutSelection);

            // Register the capabilities
            Capabilities.AddCapability("Job Server", true);
            Capabilities.AddCapability("Reporting", true);
            Capabilities.AddCapability("Auto File Numbering", true);
            Capabilities.AddCapability("Explorer Object Transferring", true);
            Capabilities.AddCapability("Workgroup Auto Numbering", true);

            // Each capability is registered as supported for this product.
            Capabilities.AddCapability("Items", true);
            ////////////////////////////////////////////////////////////////////////////////

            List<VaultApplicationPluginData> pluginData = new List<VaultApplicationPluginData>();

            // Each entry holds an assembly-qualified type name and a flag. The load loop reads
            // that flag back as Required. Document, DocumentPS, Item, ChangeOrderFW and Admin are
            // built with true; ExtensibilityRuntime, BatchPlot and WorkspaceSync with false.
            string strVaultPlugin = "Connectivity.Explorer.Document.VaultApplicationPlugin, Connectivity.Explorer.Document";
            VaultApplicationPluginData vaultApplicationPluginData = new VaultApplicationPluginData(strVaultPlugin, true);
            pluginData.Add(vaultApplicationPluginData);

            // This is the position in initializedPlugins after which the user management admin tab
            // is registered. Because it is 0, that tab comes before any tabs from the first loaded
            // plugin.
            int nAdminPluginIndex = 0;

            strVaultPlugin = "Connectivity.Explorer.DocumentPS.VaultApplicationPlugin, Connectivity.Explorer.DocumentPS";
            vaultApplicationPluginData = new VaultApplicationPluginData(strVaultPlugin, true);
            pluginData.Add(vaultApplicationPluginData);

            strVaultPlugin = "Connectivity.Explorer.Item.VaultApplicationPlugin, Connectivity.Explorer.Item";
            vaultApplicationPluginData = new VaultApplicationPluginData(strVaultPlugin, true);
            pluginData.Add(vaultApplicationPluginData);

            strVaultPlugin = "Connectivity.Explorer.ChangeOrderFW.VaultApplicationPlugin, Connectivity.Explorer.ChangeOrderFW";
            vaultApplicationPluginData = new VaultApplicationPluginData(strVaultPlugin, true);
            pluginData.Add(vaultApplicationPluginData);

            // Extensibility
            strVaultPlugin = "Connectivity.Explorer.ExtensibilityRuntime.VaultApplicationPlugin, Connectivity.Explorer.ExtensibilityRuntime";
            // Entries built with false are skipped when they fail to load, and startup goes on
            // without them.
            pluginData.Add(new VaultApplicationPluginData(strVaultPlugin, false));

            // Batch Plot Plugin
            strVaultPlugin = "Connectivity.Explorer.BatchPlot.BatchPlotPlugin, Connectivity.Explorer.BatchPlot";
            pluginData.Add(new VaultApplicationPluginData(strVaultPlugin, false));
            
            // Explorer File Transfer
            strVaultPlugin = "Connectivity.Explorer.WorkspaceSync.WorkspaceSyncPlugin, Connectivity.Explorer.WorkspaceSyncGUI";
            pluginData.Add(new VaultApplicationPluginData(strVaultPlugin, false));

            // Admin UI plugin for extensibility, Inventor Engineering Notebooks, display character limits on properties, and eco categories
            strVaultPlugin = "Connectivity.Explorer.Admin.VaultApplicationPlugin, Connectivity.Explorer.Admin";
            pluginData.Add(new VaultApplicationPluginData(strVaultPlugin, true));

            // Plugins are loaded into this list first, and Initialize is only called in the second
            // loop. A required failure therefore stops startup before any plugin has been
            // initialized.
            List<object> initializedPlugins = new List<object>();
            foreach (VaultApplicationPluginData data in pluginData)
            {
                // A null result means the plugin could not be loaded.
                object plugin = LoadAssembly.LoadVaultApplicationPlugin(data);
                // When a required plugin fails, Initialize returns here. Example: if DocumentPS
                // fails, Document has been loaded but is never initialized, and nothing after this
                // loop runs: no admin tabs, no LoadComplete, no product requirements and no
                // FileStatusUtilities setup. The application still keeps running.
                if (plugin == null && data.Required)
                {
                    // Don't shutdown, let vault continue
                    return;
                }
                else if (null != plugin)
                {
                    initializedPlugins.Add(plugin);
                }
            }

            // Loaded objects that do not implement IVaultApplicationBasePlugin are skipped here
            // and in the LoadComplete loop.
            for (int i = 0; i < initializedPlugins.Count; ++i)
            {
                IVaultApplicationBasePlugin appPlugin = initializedPlugins[i] as IVaultApplicationBasePlugin;
                
                if (appPlugin != null)
                {
                    // Save off initialized plugins so we can call their Uninitialize methods when application exits.
                    m_initializedPlugins.Add(appPlugin);

                    // Have the plugin initialize
                    appPlugin.Initialize();

                    // Each object type a plugin exposes is registered globally so the explorer can
                    // show and navigate its objects. A null list registers nothing.
                    ArrayList explorerObjectTypes = appPlugin.ExplorerObjectTypes;
                    if (null != explorerObjectTypes)
                    {
                        foreach (IExplorerObjectType objtype in explorerObjectTypes)
                        {
                            ExplorerApp.Application.ExplorerTypeManager.Register(objtype);
                        }
                    }

                    // Register user management pages at the start of Admin RD.
                    if (i == nAdminPluginIndex)
                    {
                        // Example: with Document loaded first, i is 0 on the first pass. The user
                        // management page is registered before Document's own admin tabs, so it is
                        // the first tab in the admin dialog. If the object at index 0 is not an
                        // IVaultApplicationBasePlugin, this tab is never registered.
                        AdminToolTabControl.TabManager.RegisterAdminTab(typeof(UserManagementAdminPage));
                    }

                    // Register any plugin admin pages
                    ArrayList addAdminTabs = appPlugin.AdministrationTabs;
                    // Whatever list the plugin returns is passed on unchanged, including null.
                    AdminToolTabControl.TabManager.RegisterAdminTabs(addAdminTabs);
                }
            }

            // Now that the plugins have been loaded, populate the administration tabs

            #region File

            List<Type> extensionControls = new List<Type>();
            // These option controls are added to the file admin page. They must be added before
            // that page is built to appear on it.
            extensionControls.Add(typeof(DuplicateSearchConfigrationControl));
            extensionControls.Add(typeof(PdfOptionsControl));
            extensionControls.Add(typeof(DxfOptionsControl));
            extensionControls.Add(typeof(StepOptionsControl));
            
            FileAdminPage.AddControlTypes(extensionControls);

            #endregion

            #region ECO

            // These application-level admin tabs are registered after every plugin's tabs, so they
            // follow those tabs.
            AdminToolTabControl.TabManager.RegisterAdminTab(typeof(ChangeOrderGlobalAdminPage));

            // Register Collaboration Admin tab
            List<Type> collaborationAdminControlTypes = new List<Type>();
            collaborationAdminControlTypes.Add(typeof(PublishToCDMControl));
            collaborationAdminControlTypes.Add(typeof(SharedViewsManagementControl));
            // The control types are added to the collaboration page before the page itself is
            // registered.
            CollaborationAdminPage.AddControlTypes(collaborationAdminControlTypes);
            AdminToolTabControl.TabManager.RegisterAdminTab(typeof(CollaborationAdminPage));
            #endregion

            AdminToolTabControl.TabManager.RegisterAdminTab(typeof(CustomObjectsAdminPage));

            #region Integrations
            List<Type> integrationControlTypes = new List<Type>();
            integrationControlTypes.Add(typeof(JobQueueOptionsControl));
            // The job queue options control is hosted on the integrations page, which is
            // registered next.
            IntegrationsAdminPage.AddControlTypes(integrationControlTypes);
            AdminToolTabControl.TabManager.RegisterAdminTab(typeof(IntegrationsAdminPage));
            #endregion

            // The saved-search, search-folder and any-object types are registered after all plugin
            // object types.
            ExplorerTypeManager.Register(new SaveSearchType());
            ExplorerTypeManager.Register(new SaveSearchFolderType());
            ExplorerTypeManager.Register(new AnyObjectType());

            // Add dashboard type to be supported in PE
            ExplorerTypeManager.Register(new DupSearchDashboardType());

            // Second pass over the plugins: LoadComplete is called only after every plugin has
            // been initialized and all types and tabs are registered, so each plugin can depend on
            // the others, in load order.
            for (int i = 0; i < initializedPlugins.Count; ++i)
            {
                IVaultApplicationBasePlugin appPlugin = initializedPlugins[i] as IVaultApplicationBasePlugin;

                if (appPlugin != null)
                {
                    // Have the plugin complete any inter-plugin activities in order that the where called
                    appPlugin.LoadComplete();
                }
            }

            // The handler is assigned again after the plugins have run. This handler is the one in
            // place when Initialize ends, even if a plugin replaced it during Initialize or
            // LoadComplete.
            Shortcut.PreprocessShortcutSelectionHandler = new Shortcut.PreprocessShortcutSelectionDelegate(PreprocessShortcutSelection);

            /////////////////////////////////////////////////////////////////////////////////
            // 'Hack' - Set Vault Pro Product Requirements

            VaultProductRequirements vaultProductRequirements = new VaultProductRequirements();
            // Vault, Workgroup and Professional are marked as accepted and Collaboration as not
            // accepted. ConnectionManager uses these requirements when checking connections.
            vaultProductRequirements.Vault.Requirement = VaultProduct.Requirements.Accepted;
            vaultProductRequirements.Workgroup.Requirement = VaultProduct.Requirements.Accepted;
            vaultProductRequirements.Collaboration.Requirement = VaultProduct.Requirements.NotAccepted;
            vaultProductRequirements.Professional.Requirement = VaultProduct.Requirements.Accepted;
            ConnectionManager.SetProductRequirements(vaultProductRequirements);

            /////////////////////////////////////////////////////////////////////////////////
            bool haveRevisions = ExplorerApp.Application.Capabilities.IsCapabilitySupported("Revisions");

            // The file status helpers are set up last, once all plugins and types are in place.
            FileStatusUtilities.Initialize();
        }

        /// <summary>
        /// Handles the initial activate.
        /// </summary>
        /// <param name="e">Unused.</param>
        protected override void OnInitialActivate(EventArgs e)
        {
            // The base activation runs first so the form and its framework items exist before the
            // profile command is injected.
            base.OnInitialActivate(e);

            // Inject the my profile command so the user can edit their password.
            SetFrameworkItemCommand(ExplorerForm.FrameworkItem.UserProfile,
                            new UserProfileCommand());

            // The navigation panel border is removed after base activation, once the panel exists.
            ExplorerForm.ExplorerNavPanel.BorderStyle = BorderStyle.None;

            // Sign into vault.
            // We need to do this on the main thread after our EID is initialized.
            ExplorerForm.BeginInvoke(new SignInDelegate(SignIn));
        }

        /// <summary>
        /// Creates a fresh sign-in command on each call and runs it at once. It is normally reached
        /// through the BeginInvoke queued in OnInitialActivate.
        /// </summary>
        public void SignIn()
        {
            SignInCommand signInCommand = new SignInCommand(false);
            signInCommand.Execute();
        }

        protected override void OnApplicationExit(EventArgs e)
        {
            // The base exit handling runs before the plugins are uninitialized. A plugin that was
            // loaded but never initialized is not in the list and is skipped.
            base.OnApplicationExit(e);

            foreach (IVaultApplicationBasePlugin initializedPlugin in m_initializedPlugins)
            {
                initializedPlugin.Uninitialize();
            }
        }

        #endregion

        #region ShortcutMgr additions

        /// <summary>
        /// If the active group can already show the shortcut's object, nothing changes. Otherwise
        /// the groups are walked in order and the first one that can show it becomes active. If no
        /// group can, the active group stays as it is.
        /// </summary>
        private void PreprocessShortcutSelection(Shortcut sender)
        {
            if (supportsShortcutSelectionType(ExplorerForm.NavigationControl.ActiveGroup, sender))
                return;

            System.Collections.IEnumerator enumerator = ExplorerForm.NavigationControl.Groups;
            bool bFoundOne = false;
            // The loop stops at the first match, so later groups are never checked once one has
            // been activated.
            while ((!bFoundOne) && enumerator.MoveNext())
            {
                DevExpress.XtraNavBar.NavBarGroup group = enumerator.Current as DevExpress.XtraNavBar.NavBarGroup;
                // When a group's Tag is not an explorer group, the cast gives null, the check
                // below returns false, and that group is passed over.
                ExplorerNavBarControl.Group explorerGroup = group.Tag as ExplorerNavBarControl.Group;

                if (supportsShortcutSelectionType(explorerGroup, sender))
                {
                    ExplorerForm.NavigationControl.ActiveGroup = explorerGroup;
                    bFoundOne = true;
                }
            }
        }

        /// <summary>
        /// Returns true only when the group has a shortcut panel that accepts the object the
        /// shortcut points to. A null group, null shortcut or unresolved object returns false.
        /// </summary>
        private bool supportsShortcutSelectionType(ExplorerNavBarControl.Group group, Shortcut shortcut)
        {
            if (group == null || shortcut == null)
                return false;

            // The shortcut's navigation context is resolved to its explorer object, and that
            // object's runtime type is matched against each panel.
            IExplorerObject explorerObject = shortcut.NavigationContext.GetExplorerObject(true);
            if (explorerObject == null)
                return false;

            bool bSupportsType = false;
            System.Collections.ArrayList panels = group.Panels;
            foreach (ExplorerCustomNavPane.CustomNavItem item in panels)
            {
                IExplorerControl control = item.ExplorerControl;

                if (control != null && control is ExplorerShortcutControl)
                {
                    ExplorerShortcutControl shortcutControl = control as ExplorerShortcutControl;

                    // A shortcut control with no NavigationType accepts every type. Example: the
                    // All Folders shortcut panel made with the parameterless constructor matches
                    // any object, while one made with the COMaster type matches only objects its
                    // ContainsType accepts.
                    if (shortcutControl.NavigationType is null || shortcutControl.ContainsType(explorerObject.GetType()))
                    {
                        bSupportsType = true;
                        break;
                    }
                }
            }

            return bSupportsType;
        }
        #endregion

        // NavBar Section
        #region NavBar
        protected override void OnInitializeNavBar(ExplorerNavBarControl navBarControl)
        {
            // Groups are added in a fixed sequence: All Folders, the duplicate-search dashboard,
            // Change Order if enabled, Item Master if enabled, then the document vault group and
            // custom entities.
            base.OnInitializeNavBar(navBarControl);

            // Add "All Folders" navigation group.
            ExplorerNavBarControl.Group allFoldersGroup = navBarControl.AddGroup("AllFoldersGroup", Explorer.Product.Resources.AllFoldersGroupText, () => FrameworkImages.GetImage(FrameworkImages.ImageIds16.Home));
            // The All Folders tree takes its nodes from the provider of the type registered for
            // Vault, so that type must be registered before the nav bar is built.
            IExplorerObjectType allFoldersTreeType = ExplorerTypeManager[typeof(Vault)];
            ExplorerTreeView allFoldersTree = new ExplorerTreeView(allFoldersTreeType.TreenodeProvider);
            allFoldersTree.ShowPropertiesForSelection = true;
            allFoldersGroup.AddPanel("AllFoldersTreePanel", allFoldersTree, string.Empty, int.MaxValue, 75);

            // Add a Change Order Worklist
            if (ItemCOUIEnablementCache.Instance.COEnabled)
            {
                COWorklistControl allFoldersWorklistControl = new COWorklistControl();
                allFoldersGroup.AddPanel("AllFoldersWorklistPanel", allFoldersWorklistControl, Explorer.Product.Resources.AllFoldersWorklistPanelText, 120, 80);
            }

            // The shortcut panel's accepted types depend on what is enabled. Change orders off:
            // ItemMaster and DocFolder. Change orders on but items off: COMaster and DocFolder.
            // Both on: the parameterless control is kept.
            ExplorerShortcutControl allFoldersShortcutControl = new ExplorerShortcutControl();
            // The first branch is chosen whenever change orders are off, whatever the item
            // setting, so items off with change orders off still gives ItemMaster and DocFolder.
            if (!ItemCOUIEnablementCache.Instance.COEnabled)
            {
                allFoldersShortcutControl = new ExplorerShortcutControl(new System.Type[]{ typeof(ItemMaster),
                                                                                            typeof(DocFolder) });
            }
            else if (!ItemCOUIEnablementCache.Instance.ItemEnabled)
            {
                allFoldersShortcutControl = new ExplorerShortcutControl(new System.Type[]{ typeof(COMaster),
                                                                                            typeof(DocFolder) });
            }
            
            allFoldersGroup.AddPanel("AllFoldersShorcutPanel", allFoldersShortcutControl, Explorer.Product.Resources.AllFoldersShortcutPanelText, 120, 80);

            // The duplicate-search dashboard group comes right after All Folders, before the
            // optional Change Order and Item Master groups.
            Explorer.Document.VaultApplicationPlugin.AddDupSearchDashboardGroup(navBarControl);

            // Change Order
            if (ItemCOUIEnablementCache.Instance.COEnabled)
            {
                ExplorerNavBarControl.Group changeOrderGroup = navBarControl.AddGroup("ChangeOrderGroup", Explorer.Product.Resources.ChangeOrderGroupText, () => FrameworkImages.GetImage(FrameworkImages.ImageIds16.Confirm));
                IExplorerObjectType changeOrderTreeType = ExplorerTypeManager[typeof(COMaster)];
                ExplorerTreeView changeOrderTree = new ExplorerTreeView(changeOrderTreeType.TreenodeProvider);
                changeOrderTree.ShowPropertiesForSelection = true;
                changeOrderGroup.AddPanel("ChangeOrderTreePanel", changeOrderTree, string.Empty, int.MaxValue, 75);

                COWorklistControl changeOrderWorklistControl = new COWorklistControl();
                changeOrderGroup.AddPanel("ChangeOrderWorklistPanel", changeOrderWorklistControl, Explorer.Product.Resources.ChangeOrderWorklistPanelText, 120, 80);

                ExplorerShortcutControl changeOrderShortcutControl = new ExplorerShortcutControl(typeof(COMaster));
                changeOrderGroup.AddPanel("ChangeOrderShortcutPanel", changeOrderShortcutControl, Explorer.Product.Resources.ChangeOrderShortcutPanelText, 120, 80);
            }

            // Item Master
            if (ItemCOUIEnablementCache.Instance.ItemEnabled)
            {
                ExplorerNavBarControl.Group itemMasterGroup = navBarControl.AddGroup("ItemMasterGroup", Explorer.Product.Resources.ItemMasterGroupText, () => FrameworkImages.GetImage(FrameworkImages.ImageIds16.Folder));
                IExplorerObjectType itemMasterTreeType = ExplorerTypeManager[typeof(ItemMaster)];
                ExplorerTreeView itemMasterTree = new ExplorerTreeView(itemMasterTreeType.TreenodeProvider);
                itemMasterTree.ShowPropertiesForSelection = true;
                itemMasterGroup.AddPanel("ItemMasterTreePanel", itemMasterTree, string.Empty, int.MaxValue, 75);

                ExplorerShortcutControl itemMasterShortcutControl = new ExplorerShortcutControl(typeof(ItemMaster));
                itemMasterGroup.AddPanel("ItemMasterShortcutPanel", itemMasterShortcutControl, Explorer.Product.Resources.ItemMasterShortcutPanelText, 150, 80);
            }

            // DocFolder
            Explorer.Document.VaultApplicationPlugin.AddVaultGroup(navBarControl, false);

            Explorer.Document.VaultApplicationPlugin.AddCustomEntitiesToNavBar(navBarControl);
        }

        #endregion

        #region Overrides
        /// <summary>
        /// Builds the about data from the same native name used for the window title, with the
        /// splash image chosen by variant. It shows the dialog modally and disposes it when it
        /// closes.
        /// </summary>
        public override void ShowAboutDialog()
        {
            AboutDataModel dataModel = new AboutDataModel();
            dataModel.AboutDialogTitle = GetAboutBoxTitle();
            dataModel.ApplicationName = GetApplicationTitle();
            dataModel.Copyright = "Copyright ©  2023 Example Software, Inc.";
            dataModel.SplashImage = ExplorerApp.IsVaultOffice ? Branding.Vault.Resources.AboutDialogImage_Office : Branding.Vault.Resources.AboutDialogImage_Pro;
            dataModel.TradeMark = NotLocalized.GetTradeMark(Branding.Vault.VaultProduct.Professional);
            // The Version resource is used as a format string, with the running application's
            // product version put in.
            dataModel.Version = string.Format(Connectivity.Explorer.Product.Resources.Version, System.Windows.Forms.Application.ProductVersion);
            // This cast throws InvalidCastException if the running instance is not a VaultBase
            // application class.
            VaultBase.ApplicationClass appExplClass = (VaultBase.ApplicationClass)ExplorerApp.Instance;
            dataModel.EULALocation = appExplClass.GetLicenseAgreementLocation();

            using (AboutForm dlg = new AboutForm(dataModel))
            {
                dlg.ShowDialog();
            }
        }

        /// <summary>
        /// Office builds use VaultOfficeApplicationName, and all others use the product's localized
        /// application name. The window title and the about box both build on this.
        /// </summary>
        protected override string GetApplicationNativeName()
        {
            return ExplorerApp.IsVaultOffice ? VaultOfficeApplicationName : Explorer.Product.Resources.ApplicationName;
        }

        #endregion

        /// <summary>
        /// For example, a native name N gives "N " followed by the year-version postfix.
        /// </summary>
        private string GetApplicationTitle()
        {
            return GetApplicationNativeName() + " " + NotLocalized.YearVersionWithPostfix;
        }

        /// <summary>
        /// The about box title is the shared prefix, a space, then the native name for the current
        /// variant.
        /// </summary>
        private string GetAboutBoxTitle()
        {
            return ApplicationClass.AboutBoxTitlePrefix + " " + GetApplicationNativeName();
        }
    }
}
