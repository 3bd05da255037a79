using System;
using System.IO;
using Connectivity.Branding.Vault;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

using Autodesk.DataManagement.Client.Framework.Forms.SkinUtils;
using Autodesk.DataManagement.Client.Framework.Vault;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;

using Connectivity.Application.VaultBase;
using Connectivity.Common.Vault;
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.Document;
using VaultApplicationPlugin = Connectivity.Explorer.Document.VaultApplicationPlugin;
using Connectivity.Explorer.Document.Admin;
using Connectivity.Explorer.Admin;
using Connectivity.Explorer.User;
using Connectivity.Explorer.User.Admin;
using Connectivity.Common;

namespace Connectivity.Application.Vault
{
	public sealed class ApplicationClass : WinFormsApplication
	{
		/// <summary>
		/// The resource helper and theme are set once before any instance exists, so the
		/// constructor and Initialize can use them.
		/// </summary>
		static ApplicationClass()
		{
            m_resourceUtil = new ResourceUtil("Connectivity.Application.Vault.Strings", Assembly.GetExecutingAssembly());

            // Initialize the theme
            WinFormsTheme.InitTheme = Theme.Desert;
		}

        private ArrayList m_initializedPlugins = new ArrayList();

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="icon"></param>
		public ApplicationClass(Icon icon): base(icon, m_migrationList)
		{
		}

		/// <summary>
		/// Initializes this application
		/// </summary>
		public override void Initialize()
		{
			base.Initialize();
		
			// Product name
			ProductNameNoVersion = "Vault Explorer";

			// Help product name
			HelpProductName = ConfigurationManager.AppSettings["helpProductName"];
			
			// Landing page URL
			LandingPageURL = ConfigurationManager.AppSettings["landingPageURL"];
						
			Title = GetApplicationTitle();


			// Register UI Automation interfaces   
			string cipFilePath = Path.Combine( System.Windows.Forms.Application.StartupPath, @"UPI\upiconfig.vault.xml" );
			// When the configuration file is absent the service is still registered, with null
			// instead of a path.
			if( File.Exists( cipFilePath ) )
				RegisterCIPService( cipFilePath );
			else
				RegisterCIPService( null );
            

			// Load Command Configurations
			Assembly parentAssembly = typeof( Connectivity.Application.VaultBase.ApplicationClass ).Assembly;
			// The common configuration from the base assembly loads before this assembly's own
			// file; keep the order if the later file is meant to build on the earlier one.
			CommandConfiguration.LoadResourceConfiguration( parentAssembly, "Connectivity.Application.VaultBase.Configurations.VaultCommonCommandConfiguration.xml" );
			CommandConfiguration.LoadResourceConfiguration( Assembly.GetExecutingAssembly(), "Connectivity.Application.Vault.Configurations.VaultCommandConfiguration.xml" );

            // The advanced search form keeps its own command configuration, so the same two files
            // are loaded into it separately, common file first as for the main configuration.
            AdvancedSearchForm.CommandConfiguration.LoadResourceConfiguration(parentAssembly, "Connectivity.Application.VaultBase.Configurations.VaultCommonCommandConfiguration.xml");
            AdvancedSearchForm.CommandConfiguration.LoadResourceConfiguration(Assembly.GetExecutingAssembly(), "Connectivity.Application.Vault.Configurations.VaultCommandConfiguration.xml");
            // Both configuration files must be loaded into the advanced search configuration
            // before this copy, which takes the "ActionsHeader" header of "MainMenu" into
            // "AdvancedSearchMenu" of that configuration.
            AdvancedSearchForm.CommandConfiguration.CopyHeaderConfiguration(CommandConfiguration, "MainMenu", "AdvancedSearchMenu", "ActionsHeader");


			//Plug-in assemblies that will be added statically
			ArrayList arrPluginAssemblies = new ArrayList();

			//Initialize Document explorer object types, administrative pages and menus
			string strAssemblyPath = "Connectivity.Explorer.Document.VaultApplicationPlugin, Connectivity.Explorer.Document";
			// true marks this plug-in as required, which makes a failed load stop Initialize
			// below.
			VaultApplicationPluginData data = new VaultApplicationPluginData(strAssemblyPath, true);
			arrPluginAssemblies.Add(data);
			
			//Create plugin list
			ArrayList pluginList = new ArrayList();
			//Loop through each plug-in dataset
			foreach(VaultApplicationPluginData appPluginData in arrPluginAssemblies)
			{
				//Instantiate the plug-in for dataset
				object obj = LoadAssembly.LoadVaultApplicationPlugin(appPluginData);
				if (obj == null && appPluginData.Required)
				{
					//Stop load only required plugin is not found.
					return;
				}

				if (obj != null)
				{
					//Add to plugin list
					pluginList.Add(obj);
				}
			}

			//Loop through each plug-in
			for(int i = 0; i < pluginList.Count; i++)
			{
				//Get current plug-in
				IVaultApplicationBasePlugin plugin = pluginList[i] as IVaultApplicationBasePlugin;
				// Entries that do not implement IVaultApplicationBasePlugin are skipped in every
				// plug-in loop.
				if (plugin != null)
				{	
					  // Add to list of initialized plugins
					m_initializedPlugins.Add(plugin);  
					  //Initialize plug-in
					plugin.Initialize();
		  
					  //Load explorer object types
					ArrayList objList = plugin.ExplorerObjectTypes;
					if (objList != null)
					{
						//Loop through each explorer object type
						foreach(IExplorerObjectType objType in objList)
						{
							//Register explorer object
							ExplorerApp.Application.ExplorerTypeManager.Register(objType);
						}
					}
		  
					//Collect the administrative tabs and register them for display
					ArrayList tabs = plugin.AdministrationTabs;
					// The tab list is passed as the plug-in returns it, without the null check
					// used for object types.
					AdminToolTabControl.TabManager.RegisterAdminTabs(tabs);
				}
			}

			//Collect the administration tabs and register them for display.
			List<Type> commonTypes = new List<Type>();
			commonTypes.Add(typeof(GlobalPropertiesControl));
			FileAdminPage.AddControlTypes(commonTypes);

			//Register user management page
			AdminToolTabControl.TabManager.RegisterAdminTab(typeof(UserManagementAdminPage));

			//Loop through each plug-in
			for(int i = 0; i < pluginList.Count; i++)
			{
				//Get current plug-in
				IVaultApplicationBasePlugin plugin = pluginList[i] as IVaultApplicationBasePlugin;
				if (plugin != null)
				{
					// LoadComplete runs only after every plug-in has registered its object types
					// and admin tabs and the shared admin pages are registered, so a plug-in can
					// rely on the full set here.
					plugin.LoadComplete();
				}
			}

			// Disable toast notification
			Capabilities.ToastNotificationDisplay = false;

			// Set Vault and VDF product versions.
			VaultProductRequirements productRequirements = new VaultProductRequirements();
            // Only the Vault product requirement is set to Manual before the requirements are
            // handed to the connection manager.
            productRequirements.Vault.Requirement = Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections.VaultProduct.Requirements.Manual;
			Autodesk.DataManagement.Client.Framework.Vault.Library.ConnectionManager.SetProductRequirements(productRequirements);

			// Initialize FileStatusUtilities.
			FileStatusUtilities.Initialize();
		}

		/// <summary> Gets the application's ResourceUtil object. </summary>
		public static ResourceUtil ResourceUtil { get { return m_resourceUtil; } }

		/// <summary>
		/// OnInitialActivate
		/// </summary>
		/// <param name="e"></param>
		protected override void OnInitialActivate(EventArgs e)
		{
			base.OnInitialActivate(e);

			SetFrameworkItemCommand(ExplorerForm.FrameworkItem.LoginUserProperty, new UserProfileCommand());

			// Log in - this is deferred to after the main form is activated, so the toolbar buttons are visible while autologging in.
			ExplorerApp.Application.ExplorerForm.BeginInvoke(new SignInDelegate(SignIn));

		}

		private delegate void SignInDelegate();

		public void SignIn()
		{
            // The main window handle gives the entitlement check an owner window for any warning
            // it shows.
            EntitlementUtil util = new EntitlementUtil( MainWindow.Handle );
            // Pops up the warning and shuts down the app as needed
            EntitlementUtil.EntitlementStatus status = util.CheckFeatureEntitlement();

            //If the entitlement is failed and is not 3DSMax installation, show a message an exit application
            if( status == EntitlementUtil.EntitlementStatus.FAILED && !util.Is3DSMAXInstalled() )
            {
                Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError( Strings.EntitlementErrString, null, Strings.Help,
                    "ID_VAULT_LICENSING" );
                // Application.Exit does not return from this method, so execution continues to the
                // toolbar change and the sign-in command below.
                System.Windows.Forms.Application.Exit();
            }

            //If the entitlement is shutdowning, show a message an exit application
            if( status == EntitlementUtil.EntitlementStatus.SHUTDOWN )
            {
                Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError( Strings.AppShuttingdownMsg, Strings.Alert );
                // Execution also carries on past this Exit, as with the failed-entitlement case
                // above.
                System.Windows.Forms.Application.Exit();
            }

            //Remove the Open button from the toolbar.
            ExplorerApp.Application.SetFrameworkItemCommand(ExplorerForm.FrameworkItem.Open, null);

            // The false argument is passed unchanged to the sign-in command.
            SignInCommand cmd  = new SignInCommand(false);           
            cmd.Execute();
		}

		/// <summary>
		/// Shutdown
		/// </summary>
		/// <param name="e"></param>
		protected override void OnApplicationExit(EventArgs e)
		{
			base.OnApplicationExit(e);

			//Loop through each plug-in
			foreach(IVaultApplicationBasePlugin plugin in m_initializedPlugins)
			{
				//Uninitialize plug-ins
				plugin.Uninitialize();
			}
		}

		/// <summary>
		/// Adds panels to the navigation bar.
		/// </summary>
		/// <param name="navBarControl">This application's navigation bar control.</param>
		protected override void OnInitializeNavBar(ExplorerNavBarControl navBarControl)
		{
			base.OnInitializeNavBar (navBarControl);
            VaultApplicationPlugin.InitializeNavBar(navBarControl);
		}

		/// <summary>
		/// Displays the about dialog.
		/// </summary>
		public override void ShowAboutDialog()
		{
			AboutDataModel settings = new AboutDataModel();
			settings.AboutDialogTitle = this.GetAboutBoxTitle();
			settings.ApplicationName = this.GetApplicationTitle();
			settings.Copyright = "Copyright ©  2023 Northwind Systems, Inc.";
			settings.SplashImage = Connectivity.Branding.Vault.Resources.AboutDialogImage_Basic;
			settings.TradeMark = NotLocalized.GetTradeMark(Connectivity.Branding.Vault.VaultProduct.Basic);			
			// Strings.Version is a format string taking the product version as its first argument.
			settings.Version = string.Format(Strings.Version, System.Windows.Forms.Application.ProductVersion);
			// The double cast through object lets the instance be treated as the base application
			// class to reach the licence agreement location; it throws InvalidCastException if the
			// instance is not of that type.
			Connectivity.Application.VaultBase.ApplicationClass app = (Connectivity.Application.VaultBase.ApplicationClass)(object)ExplorerApp.Instance;
			settings.EULALocation = app.GetLicenseAgreementLocation();
			// The using block disposes the modal form once ShowDialog returns.
			using (AboutForm dialog = new AboutForm(settings))
			{
				dialog.ShowDialog();
			}
		}

		/// <summary> Gets this assembly's native name. </summary>
		/// <returns> A string containing this assembly's native (i.e., not localized) name. </returns>
		protected override string GetApplicationNativeName()
		{
			return Strings.ApplicationName;
		}

		/// <summary> Build the application title. </summary>
		/// <returns> The application's full title. </returns>
		private string GetApplicationTitle()
		{
			// The title is the localized application name, a space, and the year version with
			// postfix.
			return this.GetApplicationNativeName() + " " + NotLocalized.YearVersionWithPostfix;
		}

		/// <summary> Build the about box title. </summary>
		/// <returns> The about box title. </returns>
		private string GetAboutBoxTitle()
		{
			return Connectivity.Application.VaultBase.ApplicationClass.AboutBoxTitlePrefix + " " + Strings.ApplicationName;
		}

		/// <summary> A private ResourceUtil object. </summary>
		private static ResourceUtil m_resourceUtil;

	    // Place apps to migrate here
        private static readonly string[] m_migrationList = new string[] { "Autodesk Vault Basic 2018", "Autodesk Vault Basic 2017"};
    }
}
