/*
 * Builds and runs the desktop explorer application for either the Office or the Workgroup edition,
 * chosen by ExplorerApp.IsVaultOffice. Initialize loads the common command and extension
 * configuration and then the edition's own, loads the plugin assemblies, and initializes each
 * loaded plugin. It then registers their object types and admin tabs, adds fixed admin pages,
 * calls LoadComplete on each plugin and sets capabilities and server product requirements. After
 * the window first activates, sign-in is queued on the form's message loop. On exit, every plugin
 * recorded during initialization is uninitialized.
 */
using Autodesk.DataManagement.Client.Framework.Forms;
using Autodesk.DataManagement.Client.Framework.Forms.SkinUtils;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Library;
using Connectivity.Application.VaultBase;
using Connectivity.Explorer.Admin;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Document.Admin;
using Connectivity.Explorer.Framework;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace Connectivity.Application.VaultPro
{
    public sealed class ApplicationClass : WinFormsApplication
    {
        /// <summary>
        /// Edition names handed to the base constructor; the static constructor fills it before any
        /// instance can be built.
        /// </summary>
        private static readonly string[] m_migrationList;
        /// <summary>
        /// Plugins whose Initialize has been reached, in load order; OnApplicationExit walks this
        /// list to call Uninitialize.
        /// </summary>
        private ArrayList m_initializedPlugins = new ArrayList();

        static ApplicationClass()
        {
            m_migrationList = new string[]
            {
                "Autodesk Vault Basic 2019",
                "Autodesk Vault Workgroup 2018",
                "Autodesk Vault Basic 2018",
                "Autodesk Vault Workgroup 2017",
                "Autodesk Vault Basic 2017"
            };

            // need to init the theme here before any winform controls are created
            WinFormsTheme.InitTheme = default(Theme);
        }

        public ApplicationClass(Icon icon)
            : base(icon, m_migrationList)
        {
        }

        public override void Initialize()
        {
            // Base initialization runs first, so the edition flag and settings below can be read
            // from a set-up application.
            base.Initialize();

            if (ExplorerApp.IsVaultOffice)
            {
                ProductNameNoVersion = "Vault Office";
            }
            else
            {
                ProductNameNoVersion = "Vault Workgroup";
            }

            HelpProductName = ConfigurationManager.AppSettings["helpProductName"];
            LandingPageURL = ConfigurationManager.AppSettings["landingPageURL"];

            // Title comes from GetApplicationNativeName plus the year-version postfix, for example
            // "<name> <yearVersion>".
            Title = GetApplicationTitle();

            RegisterCIPService(null);

            // Load the resource configuration as if this were a winform embedded app.
            Assembly commonAssembly = typeof(Connectivity.Application.VaultBase.ApplicationClass).Assembly;
            // The common configuration is loaded before the edition-specific one, so the edition
            // commands can build on it.
            CommandConfiguration.LoadResourceConfiguration(commonAssembly, "Connectivity.Application.VaultBase.Configurations.VaultCommonCommandConfiguration.xml");
            ExplorerApp.LoadDesignDocumentExtensionList(commonAssembly, "Connectivity.Application.VaultBase.Configurations.ApplicationExtensionLists.xml");

            CommandConfiguration.LoadResourceConfiguration(Assembly.GetExecutingAssembly(), "Connectivity.Application.VaultPro.Configurations.VaultProCommandConfiguration.xml");

            // FindCommand can only see "VaultPro.Help" and "VaultPro.About" once the edition
            // configuration above is loaded. Text and Hint take resource references in the same
            // form as the configuration files.
            if (ExplorerApp.IsVaultOffice)
            {
                // Customize the help and about command for VaultOffice
                CommandConfiguration.Command command = CommandConfiguration.FindCommand("VaultPro.Help");
                // Something is wrong with the config, so ignore it.
                if (command != null)
                {
                    command.Text = "Vault::cmdVaultOfficeHelpText";
                    command.Hint = "Vault::cmdVaultOfficeHelpHint";
                }

                command = CommandConfiguration.FindCommand("VaultPro.About");
                if (command != null)
                {
                    command.Text = "Vault::cmdVaultOfficeAboutText";
                    command.Hint = "Vault::cmdVaultOfficeAboutHint";
                }
            }

            // Configure the advanced search form
            AdvancedSearchForm.CommandConfiguration.LoadResourceConfiguration(commonAssembly, "Connectivity.Application.VaultBase.Configurations.VaultCommonCommandConfiguration.xml");
            // The advanced search form keeps its own command configuration, so both resources are
            // loaded into it again. Its actions header is then copied from the main configuration
            // so its menu matches the main menu.
            AdvancedSearchForm.CommandConfiguration.LoadResourceConfiguration(Assembly.GetExecutingAssembly(), "Connectivity.Application.VaultPro.Configurations.VaultProCommandConfiguration.xml");
            AdvancedSearchForm.CommandConfiguration.CopyHeaderConfiguration(CommandConfiguration, "MainMenu", "AdvancedSearchMenu", "ActionsHeader");

            // Create the plugin for Document components
            ArrayList vaultApplicationPluginList = new ArrayList();
            // The second argument marks the plugin as required; the first two plugins are required
            // and the other three are optional.
            VaultApplicationPluginData documentPluginData = new VaultApplicationPluginData("Connectivity.Explorer.Document.VaultApplicationPlugin, Connectivity.Explorer.Document", true);
            // The index is taken in this list but compared against plugList later. The two match
            // because the document plugin is first and required, so when loading succeeds it is
            // always plugList[0].
            int documentPluginIndex = vaultApplicationPluginList.Add(documentPluginData);

            // Create the plugin for Document Placement components
            VaultApplicationPluginData documentPsPluginData = new VaultApplicationPluginData("Connectivity.Explorer.DocumentPS.VaultApplicationPlugin, Connectivity.Explorer.DocumentPS", true);
            vaultApplicationPluginList.Add(documentPsPluginData);

            // Create the extensibility plugin
            VaultApplicationPluginData extensibilityRuntimePluginData = new VaultApplicationPluginData("Connectivity.Explorer.ExtensibilityRuntime.VaultApplicationPlugin, Connectivity.Explorer.ExtensibilityRuntime", false);
            vaultApplicationPluginList.Add(extensibilityRuntimePluginData);

            // Create the BatchPlot plugin
            VaultApplicationPluginData batchPlotPluginData = new VaultApplicationPluginData("Connectivity.Explorer.BatchPlot.BatchPlotPlugin, Connectivity.Explorer.BatchPlot", false);
            vaultApplicationPluginList.Add(batchPlotPluginData);

            // Create the WorkspaceSync plugin
            VaultApplicationPluginData workspaceSyncPluginData = new VaultApplicationPluginData("Connectivity.Explorer.WorkspaceSync.WorkspaceSyncPlugin, Connectivity.Explorer.WorkspaceSyncGUI", false);
            vaultApplicationPluginList.Add(workspaceSyncPluginData);

            ArrayList plugList = new ArrayList();

            foreach (VaultApplicationPluginData data in vaultApplicationPluginList)
            {
                object plugin = LoadAssembly.LoadVaultApplicationPlugin(data);
                // A missing required plugin ends Initialize before any plugin is initialized.
                // Admin pages, capabilities, product requirements and file status setup are then
                // skipped too. For example, if the second plugin loads as null, the method returns
                // with plugList holding only the document plugin and m_initializedPlugins still
                // empty.
                if (plugin == null && data.Required)
                {
                    return;
                }

                if (plugin != null)
                {
                    plugList.Add(plugin);
                }
            }

            for (int i = 0; i < plugList.Count; ++i)
            {
                // Loaded objects that are not IVaultApplicationBasePlugin are skipped here and in
                // the LoadComplete pass.
                IVaultApplicationBasePlugin plugin = plugList[i] as IVaultApplicationBasePlugin;
                if (plugin != null)
                {
                    // The plugin is recorded before Initialize runs, so exit cleanup also reaches
                    // a plugin whose Initialize did not finish.
                    m_initializedPlugins.Add(plugin);
                    plugin.Initialize();
                    ArrayList explorerTypes = plugin.ExplorerObjectTypes;
                    if (explorerTypes != null)
                    {
                        foreach (IExplorerObjectType explorerType in explorerTypes)
                        {
                            ExplorerApp.Application.ExplorerTypeManager.Register(explorerType);
                        }
                    }
                    AdminToolTabControl.TabManager.RegisterAdminTabs(plugin.AdministrationTabs);
                    // User management is registered right after the document plugin's own admin
                    // tabs.
                    if (i == documentPluginIndex)
                    {
                        AdminToolTabControl.TabManager.RegisterAdminTab(typeof(Connectivity.Explorer.User.Admin.UserManagementAdminPage));
                    }
                }
            }

            // Control types are added to each page before its tab is registered.
            FileAdminPage.AddControlTypes(new List<Type>
            {
                typeof(PdfOptionsControl),
                typeof(DxfOptionsControl),
                typeof(StepOptionsControl)
            });

            CollaborationAdminPage.AddControlTypes(new List<Type>
            {
                typeof(SharedViewsManagementControl)
            });

            AdminToolTabControl.TabManager.RegisterAdminTab(typeof(CollaborationAdminPage));

            IntegrationsAdminPage.AddControlTypes(new List<Type>
            {
                typeof(JobQueueOptionsControl)
            });
            AdminToolTabControl.TabManager.RegisterAdminTab(typeof(IntegrationsAdminPage));

            // LoadComplete runs in a second pass, after every plugin has been initialized and
            // every admin tab has been registered.
            for (int i = 0; i < plugList.Count; ++i)
            {
                IVaultApplicationBasePlugin plugin = plugList[i] as IVaultApplicationBasePlugin;
                if (plugin != null)
                {
                    plugin.LoadComplete();
                }
            }

            Capabilities.ToastNotificationDisplay = false;
            Capabilities.AddCapability("Job Server", true);
            Capabilities.AddCapability("Reporting", true);

            VaultProductRequirements requirements = new VaultProductRequirements();
            // Connections require both the Vault and Workgroup server products.
            requirements.Vault.Requirement = VaultProduct.Requirements.Required;
            requirements.Workgroup.Requirement = VaultProduct.Requirements.Required;
            ConnectionManager.SetProductRequirements(requirements);

            ExplorerApp.Application.Capabilities.AddCapability("Auto File Numbering", true);

            ExplorerApp.Application.Capabilities.AddCapability("Explorer Object Transferring", true);

            // Capability to indicate if revisions are supported on an explorer object
            ExplorerApp.Application.Capabilities.IsCapabilitySupported("Revisions");

            // Runs last, after every plugin has loaded and all capabilities are set.
            FileStatusUtilities.Initialize();
        }

        protected override void OnInitialActivate(EventArgs e)
        {
            base.OnInitialActivate(e);

            // Setup the user profile button.
            SetFrameworkItemCommand(ExplorerForm.FrameworkItem.UserProfile,
                new Explorer.User.UserProfileCommand());

            // BeginInvoke posts SignIn to the form's message queue, so sign-in starts after
            // activation handling has returned instead of inside it.
            ExplorerForm.BeginInvoke(new SignInDelegate(SignIn));
        }

        private delegate void SignInDelegate();

        public void SignIn()
        {
            // Disable the Sign In button
            ExplorerApp.Instance.SetFrameworkItemCommand(ExplorerForm.FrameworkItem.SignIn, null);

            // Passing false asks for an interactive sign-in rather than a silent one.
            new SignInCommand(false/*silentLogon*/).Execute();
        }

        protected override void OnApplicationExit(EventArgs e)
        {
            base.OnApplicationExit(e);

            // Plugins are uninitialized in the order they were initialized, after the base exit
            // handling has run.
            foreach (IVaultApplicationBasePlugin plugin in m_initializedPlugins)
            {
                plugin.Uninitialize();
            }
        }

        protected override void OnInitializeNavBar(ExplorerNavBarControl navBarControl)
        {
            base.OnInitializeNavBar(navBarControl);

            // The document plugin's static nav bar setup runs after the base has set up the
            // control.
            Connectivity.Explorer.Document.VaultApplicationPlugin.InitializeNavBar(navBarControl);
        }

        public override void ShowAboutDialog()
        {
            AboutDataModel aboutDataModel = new AboutDataModel();
            aboutDataModel.AboutDialogTitle = GetAboutBoxTitle();
            aboutDataModel.ApplicationName = GetApplicationTitle();
            aboutDataModel.Copyright = "Copyright ©  2023 Example Corp.";
            aboutDataModel.SplashImage = ExplorerApp.IsVaultOffice ?
                Connectivity.Branding.Vault.Resources.AboutDialogImage_Office : Connectivity.Branding.Vault.Resources.AboutDialogImage_Wkg;

            aboutDataModel.TradeMark = Connectivity.Branding.Vault.NotLocalized.GetTradeMark(Connectivity.Branding.Vault.VaultProduct.Workgroup);
            // Strings.Version is a format string that receives the running assembly's product
            // version.
            aboutDataModel.Version = string.Format(Strings.Version, System.Windows.Forms.Application.ProductVersion);

            // The instance is cast to the base application class to reach
            // GetLicenseAgreementLocation. If ExplorerApp.Instance is not that type, the cast
            // throws InvalidCastException.
            Connectivity.Application.VaultBase.ApplicationClass app = (Connectivity.Application.VaultBase.ApplicationClass)ExplorerApp.Instance;
            aboutDataModel.EULALocation = app.GetLicenseAgreementLocation();

            // The using block disposes the form once the modal dialog closes.
            using (AboutForm aboutForm = new AboutForm(aboutDataModel))
            {
                aboutForm.ShowDialog();
            }
        }

        protected override string GetApplicationNativeName()
        {
            // Both the window title and the About title are built from this name, so the edition
            // flag decides both.
            return ExplorerApp.IsVaultOffice ? VaultOfficeApplicationName : Strings.ApplicationName;
        }

        private string GetApplicationTitle()
        {
            return GetApplicationNativeName() + " " + Connectivity.Branding.Vault.NotLocalized.YearVersionWithPostfix;
        }

        private string GetAboutBoxTitle()
        {
            // The prefix and the edition name are joined with one space.
            return ApplicationClass.AboutBoxTitlePrefix + " " + GetApplicationNativeName();
        }
    }
}
