/*
 * Registers the change order features with the Vault Explorer shell in three stages and acts as
 * the host for change order tabs added by command extensions. The constructor registers the tab
 * host and adds two file attachment tabs. Initialize must run first, because it wires the
 * shell-loaded and sign-in handlers that run the later stages, and it registers property
 * providers, delete commands, hot cell handlers and a shared number scheme context. When the shell
 * window loads, the plugin builds context menus, grid providers and entity converters. On each
 * sign-in it reloads grid column metadata and the default view style, then shows or hides the file
 * where-used tab and change order searching according to whether change orders are enabled. The
 * same object type instances are shared by the registered providers and by ExplorerObjectTypes.
 */
using System;


using System.Windows.Forms;

using System.Collections;
using System.Collections.Generic;

using Connectivity.Application.VaultBase;
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.Framework.Services;
using Connectivity.Explorer.Document.Dialogs;
using Connectivity.Explorer.Document;

using ECO = Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.ChangeOrder;

using ChangeOrder = Connectivity.Services.ChangeOrder.ChangeOrder;
using File = Connectivity.Services.Document.File;
using Connectivity.Explorer.ChangeOrderObjects;
using Connectivity.Explorer.Admin;
using Connectivity.Explorer.Document.Objects;
using Connectivity.Request.Foundation.Services;
using Connectivity.Common;
using Connectivity.Services.Document;
using Connectivity.Explorer.Foundation;
using Connectivity.Request.Foundation.Currency.Context;
using Connectivity.Request.ChangeOrder.Request.NumberScheme;
using Connectivity.Request.Common;
using Connectivity.Request.Runtime;
using ApplicationClass = Connectivity.Application.VaultBase.ApplicationClass;

namespace Connectivity.Explorer.ChangeOrderFW
{
	/// <summary>
	/// Provides the entry point for initialization of the change order functionality.
	/// </summary>
	public class VaultApplicationPlugin : IVaultApplicationBasePlugin, ICommandExtensionTabHost
	{
        /// <summary>
        /// Name reported through HostName, which identifies this plugin to the command extension
        /// framework as the change order tab host.
        /// </summary>
        public const string ECO_TAB_HOST_NAME = "ChangeOrder";
		/// <summary>
		/// These object type instances are created once per plugin and reused: the message and
		/// associated record types also back the providers registered in Initialize, and all four
		/// are returned from ExplorerObjectTypes.
		/// </summary>
		protected COMasterObjectType		m_ChangeOrderMasterObjectType = new COMasterObjectType();
		protected ChangeOrderObjectType		m_ChangeOrderObjectType = new ChangeOrderObjectType();
		protected MessageObjectType			m_MessageObjectType = new MessageObjectType();
	    private COAssociatedRecordObjectType m_coAssociatedRecordObjectType = new COAssociatedRecordObjectType();

	    /// <summary>
	    /// Runs before Initialize. Adds the markup view and associated items tabs, both with empty
	    /// ids, to the file attachment control's tab list, then registers this instance so the
	    /// extension framework can call AddTabPage and ReplaceTabPage.
	    /// </summary>
	    public VaultApplicationPlugin()
	    {
	        TabManager.AddPage(typeof(FileAttachmentAndViewMarkupControl),
	                           new TabPageDescription(string.Empty, typeof(FileViewMarkupControl)));
	        TabManager.AddPage(typeof(FileAttachmentAndViewMarkupControl),
	                           new TabPageDescription(string.Empty, typeof(FileAssociatedItemsControl)));
	        TabManager.AddHost(this);
	    }

	    /// <summary>
	    /// Resolves the shared application instance on every access rather than caching it.
	    /// </summary>
	    private ApplicationClass VaultExplorerAppBase => Connectivity.Application.VaultBase.VaultExplorerAppBase.Instance;

	    /// <summary>
		/// Called when the plugin is loaded; registers the change order providers, commands and handlers
		/// </summary>
        public void Initialize()
        {
            // The handler is static, so the subscription holds no reference to this plugin
            // instance; it fires on every sign-in, not just the first.
            VaultExplorerAppBase.AppSignin += OnVaultSignIn;

            // Register the change order property provider
            PropertyProvider changeOrderPropProvider = new ChangeOrderObjectTypePropertyProvider();
            // Searches for change orders go through a link search provider that wraps the change
            // order object type under the entity class key "CO".
            changeOrderPropProvider.SearchProvider = new LinkSearchProvider(m_ChangeOrderObjectType, "CO");
            ExplorerApp.PropertyManager.AddProvider(changeOrderPropProvider);

            // The associated record type supplies its own provider, so no wrapper is built here as
            // it is for messages.
            ExplorerApp.PropertyManager.AddProvider(m_coAssociatedRecordObjectType.PropertyProvider);
            // Register the change order message property provider
            PropertyProvider messagePropProvider = new PropertyProvider(m_MessageObjectType.Type, m_MessageObjectType, m_MessageObjectType);
            // The message provider uses the message object type for all three constructor
            // arguments and takes its display name from that type.
            messagePropProvider.Name = m_MessageObjectType.Name;

            ExplorerApp.PropertyManager.AddProvider(messagePropProvider);

            // register delete commands for Advanced Search
            ExplorerApp.Application.CommandConfiguration.RegisterMultiCommandHandler("Delete",
                                                                                     typeof(ChangeOrderExplorerObject),
                                                                                     new DeleteCOCommand());
            // Delete handlers are registered twice, once on the main explorer's command
            // configuration and once on the Advanced Search form's, each time with new command
            // instances, so Delete works for masters and change orders in both places.
            ExplorerApp.Application.CommandConfiguration.RegisterMultiCommandHandler("Delete",
                                                                                     typeof(COMaster),
                                                                                     new DeleteCOMasterCommand());

            AdvancedSearchForm.CommandConfiguration.RegisterMultiCommandHandler("Delete",
                                                                                     typeof(ChangeOrderExplorerObject),
                                                                                     new DeleteCOCommand());
            AdvancedSearchForm.CommandConfiguration.RegisterMultiCommandHandler("Delete",
                                                                                     typeof(COMaster),
                                                                                     new DeleteCOMasterCommand());

            // Register a hot cell handler for the default folder column set for files and items
            IHotCellHandler handler = new ControlledByCOHotCellHandler();
            // One handler instance serves the "ControlledByChangeOrder" column for files and items
            // in the folder view and for the file tab view.
            FolderViewControl.RegisterHotCellHandler("FILE", "ControlledByChangeOrder", handler);
            FolderViewControl.RegisterHotCellHandler("ITEM", "ControlledByChangeOrder", handler);

            // Register a hot cell handler for the file tab column set
            FileViewControl.RegisterHotCellHandler("ControlledByChangeOrder", handler);

            // Menus, grid providers and converters need the shell window, so that work is deferred
            // to this handler.
            ExplorerApp.Application.ShellWindowLoaded += Application_ShellWindowLoaded;

            // The request's Result is read straight after Execute returns, so the registrations
            // below depend on the request having finished by then.
            CreateChangeOrderNumberSchemeContext createChangeOrderNumberSchemeContext
                                                        = new CreateChangeOrderNumberSchemeContext();
            RequestRuntimeManager.Instance.RequestExecutor.Execute(createChangeOrderNumberSchemeContext);
            // return a NumberSchemeContext to register for the Change Order request and others in that same group
            // this will allow the contexts to all share the same NumberSchemeContext
            NumberSchemeContextManager.Instance.RegisterNumberSchemeContext(
                                                                createChangeOrderNumberSchemeContext.Result);
            // The same context object becomes the default for both the change order manager and
            // the numbering schemes dialog, so both work against one shared number scheme context.
            NumberSchemeContextManager.Instance.SetDefaultContext(typeof(ChangeOrderMgr), createChangeOrderNumberSchemeContext.Result);
            NumberSchemeContextManager.Instance.SetDefaultContext(typeof(NumberingSchemesListDialog), createChangeOrderNumberSchemeContext.Result);
        }

        /// <summary>
        /// Register controls when the shell window is loaded
        /// </summary>
        private void Application_ShellWindowLoaded(object sender, EventArgs e)
        {
            // Each menu is built from a named section of the command configuration and then made
            // the default context menu for one explorer object type; the variable is reused for
            // all five pairs.
            ExplorerContextMenu context = CommandManager.CreateContextMenu(ExplorerApp.Application.ExplorerForm, ExplorerApp.Application.CommandConfiguration, "COMaster.ContextMenu");
            CommonApp.Instance.ContextManager.CreateDefaultConfiguration(typeof(COMaster), context);

            context = CommandManager.CreateContextMenu(ExplorerApp.Application.ExplorerForm, ExplorerApp.Application.CommandConfiguration, "CO.ContextMenu");
            CommonApp.Instance.ContextManager.CreateDefaultConfiguration(typeof(ChangeOrderExplorerObject), context);

            context = CommandManager.CreateContextMenu(ExplorerApp.Application.ExplorerForm, ExplorerApp.Application.CommandConfiguration, "CO.CommentsContextMenu");
            CommonApp.Instance.ContextManager.CreateDefaultConfiguration(typeof(Connectivity.Explorer.ChangeOrderObjects.Forum.MessageExplorerObject), context);

            context = CommandManager.CreateContextMenu(ExplorerApp.Application.ExplorerForm, ExplorerApp.Application.CommandConfiguration, "CO.AssociatedItemContextMenu");
            CommonApp.Instance.ContextManager.CreateDefaultConfiguration(typeof(COAssociatedRecordItem), context);

            context = CommandManager.CreateContextMenu(ExplorerApp.Application.ExplorerForm, ExplorerApp.Application.CommandConfiguration, "CO.AssociatedFileContextMenu");
            CommonApp.Instance.ContextManager.CreateDefaultConfiguration(typeof(COAssociatedRecordFile), context);

            // Registers the property grids for change orders and for their associated items and
            // files.
            ChangeOrderVerticalGridProvider.Register();
            ChangeOrderAssocItemVerticalGridProvider.Register();
            ChangeOrderAssocFileVerticalGridProvider.Register();

            // The explorer object converter and the entity converter are both keyed by "CO", so
            // change order entities resolve through these methods.
            RegisterChangeOrderEntityToExplorerObjectConverter();
            VdfEntToReqEnt.Instance.RegisterConverter("CO", changeOrderVdfEntToReqEnt);
            CommonApp.Instance.Services.Add<IEditPropertiesProvider, string>(new COEditPropertyProvider(), "CO");
        }

        /// <summary>
        /// Registers the ExplorerObject converters that should be use when the plugin is loaded
        /// </summary>
        public static void RegisterChangeOrderEntityToExplorerObjectConverter()
        {
            // If the conversion service isn't registered, the method returns without registering a
            // converter and reports nothing.
            var exObjectService = CommonApp.Instance.Services.Get<EntityToExplorerObjectService>();
            if (exObjectService == null)
            {
                return;
            }
            exObjectService.RegisterConverter("CO",
                                              changeOrderEntityToExplorerObject);
        }


        #region IVaultApplicationPlugin Members

        /// <summary>
		/// Determin what Advanced Search Explorer objects are supported
		/// </summary>
		public ArrayList ExplorerObjectTypes
		{
			get
			{
				// A new list is built on each get: the first four entries are the shared field
				// instances, while the item and file associated record types are newly created on
				// every call.
				ArrayList explorerObjectTypes = new ArrayList();

				explorerObjectTypes.Add(m_ChangeOrderMasterObjectType);

				explorerObjectTypes.Add(m_ChangeOrderObjectType);

				explorerObjectTypes.Add(m_MessageObjectType);

			    explorerObjectTypes.Add(m_coAssociatedRecordObjectType);

			    explorerObjectTypes.Add(new COAssociatedRecordItemType());

                explorerObjectTypes.Add(new COAssociatedRecordFileType());

				return explorerObjectTypes;
			}
		}

		/// <summary>
		/// None: the application class builds the change-order navigation group itself.
		/// </summary>
		public ArrayList NavigationItems
		{
			get
			{
				// Returns a new empty list on every call.
				return new ArrayList();
			}
		}

		/// <summary>
		/// Determin what Administration tabs are supported
		/// </summary>
		public ArrayList AdministrationTabs
		{
			get
			{
				// The global change order administration page is the only administration tab this
				// plugin contributes.
				ArrayList aalist = new ArrayList();
				aalist.Add(typeof(Connectivity.Explorer.ChangeOrderFW.Admin.ChangeOrderGlobalAdminPage));
				return aalist;
			}
		}

		/// <summary>
		/// Nothing to do once loading completes.
		/// </summary>
		public void LoadComplete()
		{
		}

		/// <summary>
		/// Registrations made in the constructor and Initialize are not undone here.
		/// </summary>
		public void Uninitialize()
		{
		}

		/// <summary>
		/// When the user sign in a vault, load all Advanced Search grid state
		/// </summary>
		private static void OnVaultSignIn(object sender, EventArgs e)
		{
			// Copies every stock column definition from the change order grid state into the
			// Advanced Search grid state; entries whose value is not ColumnMetaData are passed on
			// as null by the "as" cast.
			Connectivity.Explorer.ChangeOrderFW.BaseGridState gridState = new Connectivity.Explorer.ChangeOrderFW.BaseGridState();
			IDictionaryEnumerator dictionaryEnum = gridState.ColumnSetupInfo.GetEnumerator();
			while (dictionaryEnum.MoveNext())
			{
				AdvancedAnySearchGridState.AddStockMetaData(dictionaryEnum.Key, dictionaryEnum.Value as Connectivity.Explorer.Framework.GridState.ColumnMetaData);
			}

			// A new view style definition is created on each sign-in, added to the change order
			// style group's stock styles and set as that group's default.
			ViewStyleManager.ViewStyleGroup vsg = ExplorerApp.ViewStyleManager.GetGroup(typeof(ChangeOrderExplorerObject), true, null);
			Connectivity.Explorer.Framework.ViewStyleManager.ViewStyleDefinition vsd = new Connectivity.Explorer.Framework.ViewStyleManager.ViewStyleDefinition();
			vsd.ContextName = "Change Order Master Grid";
			vsd.DisplayName = Resource.IDS_ALL_CHANGEORDERS_VIEW_NAME;
			vsg.StockStyles.Add(vsd);
			vsg.DefaultStyle = vsd;

		    // Column setup and the where-used tab depend on the vault now signed in to, so both
		    // are reconfigured on every sign-in.
		    ConfigCOAssociatedRecordGridState();
		    ConfigFileCOTabAndSearchProvider();
		}

        /// <summary>
        /// Fills the associated record grid state's stock columns from the document grid state
        /// first and then from the item grid state, so one grid can show both associated files and
        /// associated items.
        /// </summary>
        private static void ConfigCOAssociatedRecordGridState()
        {
            Connectivity.Explorer.Document.BaseGridState baseGridState = new Connectivity.Explorer.Document.BaseGridState();
            IDictionaryEnumerator dictionaryEnum = baseGridState.ColumnSetupInfo.GetEnumerator();
            while (dictionaryEnum.MoveNext())
            {
                COAssociatedRecordObjectType.COAssociatedRecordGridState.AddStockMetaData(dictionaryEnum.Key,dictionaryEnum.Value as Connectivity.Explorer.Framework.GridState.ColumnMetaData);
            }

            Connectivity.Explorer.Item.BaseGridState itemGridState = new Connectivity.Explorer.Item.BaseGridState();
            dictionaryEnum = itemGridState.ColumnSetupInfo.GetEnumerator();
            while (dictionaryEnum.MoveNext())
            {
                COAssociatedRecordObjectType.COAssociatedRecordGridState.AddStockMetaData(dictionaryEnum.Key, dictionaryEnum.Value as Connectivity.Explorer.Framework.GridState.ColumnMetaData);
            }
        }

        /// <summary>
        /// Switches the file where-used tab and change order search on or off according to
        /// ItemCOUIEnablementCache. The checks on index make repeated sign-ins idempotent: the tab
        /// is added only if absent and removed only if present.
        /// </summary>
        private static void ConfigFileCOTabAndSearchProvider()
        {
            List<TabPageDescription> list = TabManager.GetTabPages(typeof(File));
            // FindIndex gives -1 when the where-used tab is not registered for files.
            int index = list.FindIndex(desc => desc.Type == typeof(FileCOWhereUsedControl));
            LinkSearchProvider linkSearchProvider = null;
            // The shared link search provider is optional; if the property isn't found it stays
            // null and only the exclusion step is skipped.
            CommonApp.Instance.TryGetProperty("LinkSearchProvider", out linkSearchProvider);
            if (ItemCOUIEnablementCache.Instance.COEnabled)
            {
                // When enabled, change order searches use a new link search provider over the
                // explorer type registered for change orders, and the "CO" class exclusion is
                // removed from the shared provider.
                ExplorerApp.PropertyManager.GetProviderCache(typeof(ChangeOrderExplorerObject)).SearchProvider = new LinkSearchProvider(ExplorerApp.Application.ExplorerTypeManager[typeof(ChangeOrderExplorerObject)] as ISearchProvider, "CO");
                if (linkSearchProvider != null)
                    linkSearchProvider.RemoveEntityClassExclusion("CO");

                if (index < 0)
                {
                    // The where-used tab is inserted at the index the file view tab currently
                    // holds; if that tab is absent, it is appended to the end of the list.
                    int fileViewTabControlIndex = list.FindIndex(desc => desc.Type == typeof(FileViewTabControl));
                    if (fileViewTabControlIndex >= 0)
                        TabManager.InsertPage(typeof(File),new TabPageDescription(string.Empty, typeof(FileCOWhereUsedControl)), fileViewTabControlIndex);
                    else
                        TabManager.AddPage(typeof(File), new TabPageDescription(string.Empty, typeof(FileCOWhereUsedControl)));
                }
            }
            else
            {
                // When disabled, the change order search provider is cleared, "CO" is excluded
                // from link searches and the where-used tab is removed if present.
                ExplorerApp.PropertyManager.GetProviderCache(typeof(ChangeOrderExplorerObject)).SearchProvider = null;
                if (linkSearchProvider != null)
                    linkSearchProvider.AddEntityClassExclusion("CO");
                
                if (index >= 0)
                    TabManager.RemovePage(typeof(File), new TabPageDescription(string.Empty, typeof(FileCOWhereUsedControl)));
            }
        }
        #endregion


        #region ICommandExtensionTabHost Members

        /// <summary>
        /// The operation usually requires for Third-party Command Extensibility framework
        /// </summary>
        public string HostName => ECO_TAB_HOST_NAME;

        /// <summary>
        /// Returns a new empty array on each get, and the setter discards whatever it is given.
        /// </summary>
        public string[] HiddenEntityTypes
        {
            get { return new string[0]; }
            set { }
        }

        /// <summary>
        /// The operation usually requires for Third-party Command Extensibility framework
        /// </summary>
        public string[] ExistingTabNames
        {
            get
            {
                // Only tabs with a non-empty id are reported; a null page list gives an empty
                // array.
                List<TabPageDescription> tabs = TabManager.GetTabPages(typeof(Connectivity.Services.ChangeOrder.ChangeOrder));

                List<string> tabNames = new List<string>();

                if (tabs != null)
                {
                    foreach (TabPageDescription desc in tabs)
                    {

                        // if the desc is from vault core, id will be empty string
                        if (desc.Id != null && !desc.Id.Equals(string.Empty))
                        {
                            tabNames.Add(desc.Id);
                        }
                    }
                }
                return tabNames.ToArray();
            }
        }


        /// <summary>
        /// This will be called from ECO extension framework to add ECO tab
        /// </summary>
        public void AddTabPage(string id, string label, Type userControlType, string subType, ICommandExtensionTabEventDispatcher dispatcher)
        {
            // The extension's user control is hosted inside
            // CommandExtensionChangeOrderTabPageControl; id is passed both as the page id and as
            // the extension id, and the sub type is set after construction.
            TabPageDescription description = new TabPageDescription(id, typeof(CommandExtensionChangeOrderTabPageControl), id, label, userControlType, dispatcher);
            description.SubType = subType;
            TabManager.AddPage(typeof(ChangeOrder), description);
        }

        public void ReplaceTabPage(string existingTabName, string id, string label, Type userControlType, ICommandExtensionTabEventDispatcher dispatcher)
        {
            TabPageDescription newPageDes = new TabPageDescription(id, typeof(CommandExtensionChangeOrderTabPageControl),
                                                                    id, label, userControlType, dispatcher);

            // Finds the first change order tab whose id equals existingTabName with a
            // case-sensitive match; if no page matches, nothing is replaced and the new
            // description is discarded without any error.
            List<TabPageDescription> pages = TabManager.GetTabPages(typeof(ChangeOrder));

            TabPageDescription pageToBeReplaced = null;
            foreach (TabPageDescription page in pages)
            {
                if (page.Id != null && page.Id.Equals(existingTabName))
                {
                    pageToBeReplaced = page;
                    break;
                }
            }

            if (pageToBeReplaced != null)
                TabManager.ReplacePage(typeof(ChangeOrder),pageToBeReplaced, newPageDes);
        }
        #endregion
        /// <summary>
        /// Convert ChangeOrder entity from Vault Services API to a change order explorer object
        /// </summary>
        private static IExplorerObject changeOrderEntityToExplorerObject(Connectivity.Request.Foundation.Currency.IEntity entity)
        {
            // Any entity other than a service-layer ChangeOrder yields null.
            IExplorerObject changeOrderExpObj = null;

            if (entity is ChangeOrder)
            {
                changeOrderExpObj = new ChangeOrderExplorerObject(entity as ChangeOrder);
            }

            return changeOrderExpObj;
        }

        /// <summary>
        /// Convert ChangeOrder entity from Vault Webservices API to Vault Services API
        /// </summary>
        private Connectivity.Request.Foundation.Currency.IEntity changeOrderVdfEntToReqEnt(Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.IEntity entity, bool bVersionBased)
        {
            // Only a Vault framework change order entity is wrapped in a ChangeOrder; any other
            // entity gives null.
            Connectivity.Request.Foundation.Currency.IEntity changeOrder = null;

            if (entity is ECO)
            {
                changeOrder = new ChangeOrder(entity as ECO);
            }

            return changeOrder;
        }
    }
}
