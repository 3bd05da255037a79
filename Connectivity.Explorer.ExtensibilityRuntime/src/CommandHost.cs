/*
 * Loads the explorer extensions and wires each one into the host UI. It initializes each
 * extension, merges its command sites into the shared command configuration, loads entries for the
 * commands it lists as hidden, registers its detail tabs and hidden tab types, and records its
 * custom entity handlers. Afterwards it relays closing, login, logout and command begin/end
 * notifications to every loaded extension in load order, turning internal handler names into
 * public command ids through a lazily built map. Add and delete requests for custom entities go to
 * the handler recorded for that entity type. Initialize must run first, because it creates the
 * handler map the custom entity methods read.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Security.Policy;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

using Connectivity.Explorer.Document;
using Connectivity.Application.VaultBase;
using Connectivity.Explorer.Framework;

using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Forms;

using Autodesk.Connectivity.Explorer.Extensibility;
using Autodesk.Connectivity.Extensibility.Framework;

namespace Connectivity.Explorer.ExtensibilityRuntime
{
    class CommandHost : ICommandEvents, ICustomEntityHandler
    {
        /// <summary>
        /// Context menu id that MenuId returns for sites whose location entity class id is
        /// "CUSTENT".
        /// </summary>
        private const string CUSTOM_ENTITY_CONTEXT_MENU_ID = "CustomEntity.ContextMenu";

        /// <summary>
        /// Built once, from the command configuration as it stands on first access through
        /// CommandNameToIdMap.
        /// </summary>
        private Dictionary<string, string> m_commandNameToIdMap;
        /// <summary>
        /// Keyed by entity type name; when two handlers share a name, the first one registered is
        /// kept.
        /// </summary>
        private Dictionary<string, CustomEntityHandler> m_customEntityToHandlerMap;

		 /// <summary>
		 /// Extensions in load order. Notifications go to them in this order.
		 /// </summary>
		 private List<ExtensionApplication> m_loadedExtensionApps = new List<ExtensionApplication>();

        public CommandHost()
        {
        }

        public void Initialize()
        {
            // Load extensions.
            ExtensionLoader loader = new ExtensionLoader();
            // Load failures are gathered in loader.Exceptions instead of being thrown, and each
            // one is shown to the user before any extension is wired in.
            ICollection<Extension<IExplorerExtension>> extensions = loader.LoadExtensions<IExplorerExtension>();

            // Created before the extensions are loaded, because RegisterCustomEntityHandlers adds
            // to it during LoadExtension.
            m_customEntityToHandlerMap = new Dictionary<string, CustomEntityHandler>();

            // Load each extension.
            foreach (ExtensionException e in loader.Exceptions)
            {
                Library.ShowError(e);
            }
            
            foreach (Extension<IExplorerExtension> assembly in extensions)
            {
                LoadExtension(assembly);
            }
        }

        /// <summary>
        /// Ordinal substring test on each loaded assembly's full name, so "Foo" also matches
        /// "FooBar, Version=..."; returns true on the first match.
        /// </summary>
        public bool IsAssemblyLoaded(String assemblyTypeName)
        {
            Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();

            foreach (Assembly assembly in assemblies)
            {
                if (assembly.FullName.Contains(assemblyTypeName))
                {
                    return true;
                }
            }
            return false;
        }

		private void LoadExtension(Extension<IExplorerExtension> extension)
        {
            try
            {
				// The extension is added to the list before Initialize, so it still receives
				// lifecycle and command notifications if a later step throws. Any exception ends
				// the remaining registration steps for this extension only, and the catch drops
				// it.
				ExtensionApplication extApp = new ExtensionApplication(extension);
				m_loadedExtensionApps.Add(extApp);

				// Initialize the new extension
				extApp.Initialize();

                // Register Command Sites
			    RegisterCommandSitesWithCommandSubsystem(extApp);

                // Remove Commands
			    RemoveCommandsFromCommandSubsystem(extApp);

                // Register Detail Tabs
			    RegisterDetailTabsWithTabManager(extApp);

                // Register custom entity handlers
                RegisterCustomEntityHandlers(extApp);
            }
            catch
            {
            }
        }

		private Dictionary<string, string> CommandNameToIdMap
		{
			get
			{
				if (m_commandNameToIdMap == null)
				{
					// The first access triggers a scan of every configured command.
					m_commandNameToIdMap = GenerateCommandNameToIdMap();
				}
				return m_commandNameToIdMap;
			}
		}

		/// <summary>
		/// Maps each command's handler type name to its id. A handler such as "MyAsm,My.Ns.Cmd"
		/// gives the key "My.Ns.Cmd", which is the same "assembly,type" format
		/// RegisterCommandSitesWithCommandSubsystem writes.
		/// </summary>
		static private Dictionary<string, string> GenerateCommandNameToIdMap()
        {
            CommandConfiguration commandConfig = VaultExplorerAppBase.Instance.CommandConfiguration;
            Dictionary<string, string> commandNameToIdMap = new Dictionary<string, string>();
			foreach (string commandId in commandConfig.CommandIds)
			{
				CommandConfiguration.Command command = commandConfig.FindCommand(commandId);
                // Wraps each command separately: if FindCommand returns null, the resulting
                // exception skips only that id.
                try
                {
                    if (command.Handler != null)
                    {
                        string[] splitString = command.Handler.Split(new char[] { ',' });
                        if (splitString.Length > 1)
                        {
                            string commandName = splitString[1];
                            // Every extension command shares the ExtensionCommand handler type, so
                            // the key is replaced with what GetHandlerString derives from the name
                            // and the command id.
                            if (Type.GetType(commandName) == typeof(ExtensionCommand))
                            {
                                commandName = ExtensionCommand.GetHandlerString(commandName, commandId);
                            }
                            // When two commands resolve to the same key, the first id found is
                            // kept.
                            if (!commandNameToIdMap.ContainsKey(commandName))
                            {
                                commandNameToIdMap.Add(commandName, commandId);
                            }
                        }
                    }
                }
                catch
                {
                }
			}
            return commandNameToIdMap;
        }

        private void RegisterDetailTabsWithTabManager(ExtensionApplication extApp)
		{
            // See if the extension wants to suppress the default tabs for some CustomEntities
            IEnumerable<CustomEntityHandler> customEntityHandlers = extApp.CustomEntityHandlers();
            if (customEntityHandlers != null)
            {
                // The query is deferred and is enumerated inside RegisterHiddenTypes.
                IEnumerable<string> types = from customEntityHandler in customEntityHandlers
                                            where customEntityHandler.HideDefaultTabViews == true
                                            select customEntityHandler.EntityTypeName;
                // RegisterHiddenTypes assigns the host's list instead of appending to it. The
                // types passed by the last extension with at least one such handler are the ones
                // left in place.
                DetailPaneTabExtensionManager.Instance.RegisterHiddenTypes(types);
            }

			// Construct list of new Detail Pane tabs to add to UI. 
            IEnumerable<DetailPaneTab> detailTabs = extApp.FileDetailTabs();
            if (detailTabs != null)
            {
                foreach (DetailPaneTab tab in detailTabs)
                {
                    // Throws if another tab already has the same Company.Product.Id key, which
                    // ends this extension's remaining registration.
                    DetailPaneTabExtensionManager.Instance.RegisterDetailPaneTab(extApp, tab);
                }
            }
        }

        private void RemoveCommandsFromCommandSubsystem(ExtensionApplication extApp)
        {
            // Remove Existing Commands
            IEnumerable<string> hiddenCommands = extApp.HiddenCommands();
            if (hiddenCommands != null)
            {
                // Builds a separate configuration with empty merge blocks that holds only the
                // hidden command entries.
                CommandConfiguration commandConfig = new CommandConfiguration();
                commandConfig.Commands = new List<CommandConfiguration.Command>();
                commandConfig.MergeBlocks = new CommandConfiguration.ConfigurationMergeBlocks();
                var appInstance = VaultExplorerAppBase.Instance;

                foreach (string item in hiddenCommands)
                {
                    CommandConfiguration.Command x = appInstance.CommandConfiguration.FindCommand(item);
                    CommandConfiguration.Command com = new CommandConfiguration.Command();
                    com.ID = item;
                    com.Override = CommandConfiguration.Command.EOverrideStyle.None;
                    // Keeps the existing command's images on the entry when the id is already
                    // configured; unknown ids get an entry with no images.
                    if(x != null)
                    {
                        com.Image = x.Image;
                        com.ImageName = x.ImageName;
                        com.ImageNameLight = x.ImageNameLight;
                        com.ImageNameDark = x.ImageNameDark;
                    }
                    commandConfig.Commands.Add(com);
                }
                // Loaded once per extension, after all hidden ids have been added.
                VaultExplorerAppBase.Instance.CommandConfiguration.LoadConfiguration(commandConfig);
            }

        }

        private void RegisterCustomEntityHandlers(ExtensionApplication extApp)
        {

            // Construct list of new Custom Entity Handlers
            IEnumerable<CustomEntityHandler> customEntityHandlers = extApp.CustomEntityHandlers();
            if (customEntityHandlers != null)
            {
                foreach (CustomEntityHandler handler in customEntityHandlers)
                {
                    if (!m_customEntityToHandlerMap.ContainsKey(handler.EntityTypeName))
                    {
                        m_customEntityToHandlerMap.Add(handler.EntityTypeName, handler);
                    }
                }
            }
        }

		private void RegisterCommandSitesWithCommandSubsystem(ExtensionApplication extApp)
		{
			// Company and product name from the extension assembly prefix every id made below. For
			// example, company "C", product "P" and item "Export" give "C.P.Export".
			string extensionCompany = extApp.Extension.ExtensionAssembly.Company;
			string extensionProduct = extApp.Extension.ExtensionAssembly.ProductName;

			// Construct list of new Explorer UI Command Sites
            IEnumerable<CommandSite> commandSites = extApp.CommandSites();
            IEnumerable<string> hiddenCommands = extApp.HiddenCommands();
            if (commandSites != null)
            {
                // Shared across all sites of this extension. An item that appears in two sites
                // gets one command entry and one registration, but a menu item in each site.
                Dictionary<string, CommandConfiguration.Command> existingCommandConfigs = new Dictionary<string, CommandConfiguration.Command>();
                CommandConfiguration cmdConfig = new CommandConfiguration();
                cmdConfig.Commands = new List<CommandConfiguration.Command>();
                cmdConfig.CommandGroups = new List<CommandConfiguration.CommandGroup>();
                cmdConfig.MergeBlocks = new CommandConfiguration.ConfigurationMergeBlocks();

				// Every extension command points at the same ExtensionCommand handler type and is
				// told apart only by Param, which is set to its id.
				string handler = string.Format("{0},{1}", Assembly.GetCallingAssembly().GetName().Name, typeof(ExtensionCommand).FullName);

				foreach (CommandSite commandSite in commandSites)
                {
                    // Create menu item for element to add to menu bar
                    CommandConfiguration.MenuItem menuItem = new CommandConfiguration.MenuItem();
                    menuItem.ID = string.Format("{0}.{1}.{2}", extensionCompany, extensionProduct, commandSite.Id);
                    menuItem.Header = commandSite.Label;
					menuItem.Source = CommandManager.Source.Client;
                    menuItem.MenuItems = new List<CommandConfiguration.MenuItem>();
                    // Add sub menu items to element being added to menu bar
                    foreach (CommandItem item in commandSite.CommandItems)
                    {
                        CommandConfiguration.Command cmdConfiguration = new CommandConfiguration.Command();
                        var commandId = string.Format("{0}.{1}.{2}", extensionCompany, extensionProduct, item.Id);
                        if (existingCommandConfigs.ContainsKey(commandId))
                        {
                            cmdConfiguration = existingCommandConfigs[commandId];
                        }
                        else
                        {
                            cmdConfiguration.ID = commandId;
                            cmdConfiguration.Source = CommandManager.Source.Client;
                            cmdConfiguration.Text = item.Label;
                            // Labels longer than 128 characters keep only their first 128. A null
                            // label throws here and ends this extension's loading.
                            if (cmdConfiguration.Text.Length > 128)
                            {
                                cmdConfiguration.Text = cmdConfiguration.Text.Substring(0, 128);
                            }
                            cmdConfiguration.Hint = item.Hint;
                            cmdConfiguration.GroupName = "Tools"; // All extensions will use this to define tooltip. See ribbon configuration for examples.
                            cmdConfiguration.Handler = handler;
							cmdConfiguration.Param = cmdConfiguration.ID;
                            cmdConfiguration.PaintStyle = PaintStyleString(item.ToolbarPaintStyle);
                            cmdConfiguration.Image = item.Image;

                            // Register the command with the command manager
                            cmdConfig.Commands.Add(cmdConfiguration);

                            // Register the extension command
                            ExtensionCommand.Register(cmdConfiguration.ID, item);

                            // Register the command with the extension manager
                            existingCommandConfigs.Add(cmdConfiguration.ID, cmdConfiguration);
                            // Records the command id under the extension's assembly name.
                            Connectivity.Explorer.Framework.ExtensionManager.Instance.AddCommand(extApp.Assembly.GetName().Name, cmdConfiguration.ID);
                        }

                        // Add menu item to the element list for the command site
                        CommandConfiguration.MenuItem commandMenuItem = new CommandConfiguration.MenuItem();
                        commandMenuItem.CommandID = cmdConfiguration.ID;
                        commandMenuItem.Source = CommandManager.Source.Client;
                        commandMenuItem.MenuItems = new List<CommandConfiguration.MenuItem>();
                        menuItem.MenuItems.Add(commandMenuItem);
                    }

                    // With DeployAsPulldownMenu the site becomes one submenu, headed by its label,
                    // that holds all its items; otherwise the items are merged in directly. The
                    // Menu case also records the submenu id with ExtensionManager.
                    switch (DeploymentType(commandSite))
                    {
                        case CommandSiteDeploymentType.Menu:
                            CommandConfiguration.MenuMergeBlock menuMergeBlock = new CommandConfiguration.MenuMergeBlock();
                            // Menu sites always merge into "MainMenu", under the header chosen by
                            // MenuId.
                            menuMergeBlock.MenuID = "MainMenu";
                            menuMergeBlock.HeaderID = MenuId(commandSite);
                            menuMergeBlock.MenuItems = new List<CommandConfiguration.MenuItem>();
                            if (commandSite.DeployAsPulldownMenu)
                            {
                                // Add Site MenuItem list to the MenuBlock
                                menuMergeBlock.MenuItems.Add(menuItem);
                                Connectivity.Explorer.Framework.ExtensionManager.Instance.AddCommand(extApp.Assembly.GetName().Name, menuItem.ID);
                            }
                            else
                            {
                                // Add Item MenuItem list to the MenuBlock
                                foreach (var item in menuItem.MenuItems)
                                {
                                    menuMergeBlock.MenuItems.Add(item);
                                }
                            }
                            // Merge the new element into the menu bar
                            cmdConfig.MergeBlocks.MenuMergeBlocks.Add(menuMergeBlock);
                            break;
                        case CommandSiteDeploymentType.ContextMenu:
                            CommandConfiguration.ContextMenuMergeBlock contextMenuMergeBlock = new CommandConfiguration.ContextMenuMergeBlock();
                            contextMenuMergeBlock.ContextMenuID = MenuId(commandSite);
                            contextMenuMergeBlock.MenuItems = new List<CommandConfiguration.MenuItem>();
                            if (commandSite.DeployAsPulldownMenu)
                            {
                                // Add Site MenuItem list to the MenuBlock
                                contextMenuMergeBlock.MenuItems.Add(menuItem);
                            }
                            else
                            {
                                // Add Item MenuItem list to the MenuBlock
                                foreach (var item in menuItem.MenuItems)
                                {
                                    contextMenuMergeBlock.MenuItems.Add(item);
                                }
                            }
                            // Merge the new element into the context menu
                            cmdConfig.MergeBlocks.ContextMenuMergeBlocks.Add(contextMenuMergeBlock);

                            break;
                        case CommandSiteDeploymentType.Toolbar:
                            CommandConfiguration.ToolbarMergeBlock toolbarMenuBlock = new CommandConfiguration.ToolbarMergeBlock();
                            toolbarMenuBlock.ToolbarID = MenuId(commandSite);
                            toolbarMenuBlock.MenuItems = new List<CommandConfiguration.MenuItem>();
                            if (commandSite.DeployAsPulldownMenu)
                            {
                                // Add Site MenuItem list to the MenuBlock
                                toolbarMenuBlock.MenuItems.Add(menuItem);
                            }
                            else
                            {
                                // Add Item MenuItem list to the MenuBlock
                                foreach (var item in menuItem.MenuItems)
                                {
                                    toolbarMenuBlock.MenuItems.Add(item);
                                }
                            }
                            // Merge the new element into the toolbar
                            cmdConfig.MergeBlocks.ToolbarMergeBlocks.Add(toolbarMenuBlock);

                            break;

                        // Not reached, since DeploymentType returns only the three handled values.
                        default:
                            break;
                    }
                }

                // Load the configuration
                VaultExplorerAppBase.Instance.CommandConfiguration.LoadConfiguration(cmdConfig);
            }
        }

        /// <summary>
		/// Determines what type of deployment the command site requests.
        /// </summary>
        private enum CommandSiteDeploymentType
        {
            Toolbar,
            Menu,
			ContextMenu
        }

		/// <summary>
		/// Location types other than these three fall back to Menu.
		/// </summary>
		private static CommandSiteDeploymentType DeploymentType(CommandSite commandSite)
        {
			if (commandSite.Location.Type == CommandSiteLocationType.Toolbar)
            {
                return CommandSiteDeploymentType.Toolbar;
            }
			if (commandSite.Location.Type == CommandSiteLocationType.Menu)
			{
				return CommandSiteDeploymentType.Menu;
			}
			if (commandSite.Location.Type == CommandSiteLocationType.ContextMenu)
			{
				return CommandSiteDeploymentType.ContextMenu;
			}
			// Default to a menu.
			return CommandSiteDeploymentType.Menu;
		}

		private static string MenuId(CommandSite commandSite)
		{
			// Need to convert the menu id name to match what the command manager uses for custom
			// entity context menus.
			if (commandSite.Location.EntityClassId == "CUSTENT")
			{
				return CUSTOM_ENTITY_CONTEXT_MENU_ID;
			}
			return commandSite.Location.Name;
		}

        //converts enum types to string values
        private string PaintStyleString(PaintStyle paintStyle)
        {
            switch (paintStyle)
            {
                case PaintStyle.GlyphOnly:
                    return "GlyphOnly";
                case PaintStyle.TextOnly:
                    return "TextOnly";
                case PaintStyle.GlyphAndText:
                case PaintStyle.Default:
                default:
                    return "TextAndGlyph";
            }
        }

        public void Closing()
        {
			// Nothing is caught here, so an extension that throws stops the notification for the
			// ones after it and passes the exception to the caller.
			foreach (ExtensionApplication extApp in m_loadedExtensionApps)
			{
				extApp.Closing();
			}
        }

        public void LoggedIn()
        {
			foreach (ExtensionApplication extApp in m_loadedExtensionApps)
			{
				extApp.OnLoggedIn();
			}
        }

        /// <summary>
        /// Notifies all extensions that the user has logged out of their Vault.
        /// </summary>
        public void LoggedOut()
        {
            foreach (var extension in m_loadedExtensionApps)
            {
                extension.OnLoggedOut();
            }
        }

		/// <summary>
		/// Convert VaultPro internal command names to public command id values.
		/// 
		/// For example:
		/// Connectivity.Explorer.RibbonInClient.AddToSubmittedChangeOrderCommand->Autodesk.Vault.Integration.AddFileToChangeOrder
		/// </summary>
		/// <param name="commandName">
		/// Maybe the name of a program that implements the command or an entry assigned to 
		/// CommandSiteCommandItem.CommandNameOverride when the command is defined.
		/// </param>
		/// <returns>
		/// Custom command ids are automatically created for all command sites and command items defined
		/// by extensions, and 3rd party software can differentiate events from a given command based on
		/// this value.
		/// </returns>
		private string ConvertCommandNameToId(string commandName)
        {
            // Names missing from the map, including names for commands configured after the map
            // was built, report the id "Unknown".
            if (CommandNameToIdMap.ContainsKey(commandName))
            {
                return CommandNameToIdMap[commandName];
            }
            return "Unknown";
        }

		/// <summary>
		/// Communicates an indication that the command is starting execution
		/// </summary>
        public void FireCommandBeginEvent(string commandName)
        {
			foreach (ExtensionApplication extApp in m_loadedExtensionApps)
			{
				// The id is looked up again for each extension rather than once per event.
				extApp.OnCommandBegin(ConvertCommandNameToId(commandName));
			}
        }

		/// <summary>
		/// Communicates an indication that the command has finished execution
		/// </summary>
        public void FireCommandEndEvent(string commandName)
        {
			foreach (ExtensionApplication extApp in m_loadedExtensionApps)
			{
				extApp.OnCommandEnd(ConvertCommandNameToId(commandName));
			}
        }

        #region ICustomEntityHandler
        /// <summary>
        /// Returns true whenever a handler for the type exists and supports add, even if raising
        /// the event threw; returns false otherwise. Requires Initialize to have created the map.
        /// </summary>
        public bool AddCustomEntityCommand(string custonEntityType, ExplorerCommandContext context)
        {
            CustomEntityHandler handler = null;
            if (m_customEntityToHandlerMap.TryGetValue(custonEntityType, out handler))
            {
                if (handler.SupportsAdd)
                {
                    try
                    {
                        CommandContext cmdContxt = new CommandContext(context);
                        // If the handler throws, the exception is dropped and
                        // PostCommandOperations is skipped.
                        handler.RaiseAddCustomEntity(cmdContxt);
                        PostCommandOperations(cmdContxt);
                    }
                    catch
                    {
                    }
                    return true;
                }
            }
            return false;
        }

        public bool DeleteCustomEntityCommand(string custonEntityType, ExplorerCommandContext context)
        {
            CustomEntityHandler handler = null;
            // Same rules as AddCustomEntityCommand: true once a delete-capable handler is found,
            // whether or not raising the event succeeds.
            if (m_customEntityToHandlerMap.TryGetValue(custonEntityType, out handler))
            {
                if (handler.SupportsDelete)
                {
                    try
                    {
                        // Fire Delete event
                        CommandContext cmdContxt = new CommandContext(context);
                        handler.RaiseDeleteCustomEntity(cmdContxt);
                        PostCommandOperations(cmdContxt);
                    }
                    catch
                    {
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Reads what the extension set on the context during the event. Navigation runs before
        /// refresh, and both can run for one command.
        /// </summary>
        private void PostCommandOperations(CommandContext cmdContxt)
        {
			if (cmdContxt.GoToLocation != null)
			{
				cmdContxt.DoNavigate(cmdContxt.GoToLocation);
			}

            if (cmdContxt.ForceRefresh)
            {
                cmdContxt.Refresh();
            }
        }
        #endregion
    }
}
