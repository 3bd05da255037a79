/*
 * Supplies the Item module's plug-in to the Vault explorer shell. The constructor adds the General
 * and Security tab pages for item properties. Initialize, which has to run before sign-in,
 * subscribes the sign-in, grid-reset and shell-loaded handlers, registers Delete commands and
 * "ITEM"-keyed services, and installs the file drag-and-drop handlers. On each sign-in,
 * OnVaultSignIn adds stock grid and BOM views and content-source providers, sets the item
 * enablement cache, and turns item search on or off from it. While a drag is in progress, the
 * can-drop handler and the cursor helper share the cursor cache, which is passed by reference.
 */
using System.Linq;
using System.Collections;
using System;
using System.Windows.Forms;
using Connectivity.Explorer.Framework;
using Connectivity.Application.VaultBase;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Document.Admin;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using System.Collections.Generic;
using Connectivity.Common;
using Connectivity.Explorer.Foundation.Services;
using Connectivity.Request.Foundation.Currency.Context;
using Connectivity.Request.Runtime;
using ApplicationClass = Connectivity.Application.VaultBase.ApplicationClass;

/// <summary>
/// Item plugin VaultApplicationPlugin class
/// </summary>

namespace Connectivity.Explorer.Item
{
    /// <summary>
    /// Plugin for the Item module
    /// </summary>
    public partial class VaultApplicationPlugin : IVaultApplicationBasePlugin, ICommandExtensionTabHost
    {
         /// <summary>
         /// Returned by the HostName property of the custom tab host members, so it names this
         /// plug-in when TabManager.AddHost(this) registers it.
         /// </summary>
         public const string ITEM_TAB_HOST_NAME = "Item";                
         
         /// <summary>
         /// Constructor
         /// </summary>
         public VaultApplicationPlugin()
         {
             // Both pages are keyed by the IItemProperty type, with General added before Security.
             TabManager.AddPage(typeof(IItemProperty), new TabPageDescription("Item.General", typeof(ItemGeneralTabControl)));
             TabManager.AddPage(typeof(IItemProperty), new TabPageDescription("Item.Security", typeof(ItemSecurityControl)));
         }
         #region Explorer Object Types
         /// <summary>
         /// Item object type handler.
         /// </summary>
         protected ItemObjectType m_itemObjectType = new ItemObjectType();
         /// <summary>
         /// Item bom object type handler.
         /// </summary>
         protected ItemBomObjectType m_itemBomObjectType = new ItemBomObjectType();
         /// <summary>
         /// Item administration provider.
         /// </summary>
         protected Admin.ItemAdminSettingsProvider m_adminSettings = new Admin.ItemAdminSettingsProvider();
         /// <summary>
         /// Handle to cache all the cursors while dragging the files
         /// </summary>
         private System.Collections.Generic.Dictionary<string, Cursor> m_cachedCursors = new System.Collections.Generic.Dictionary<string, Cursor>();        

         /// <summary>
         /// The vault application instance.
         /// </summary>
         private ApplicationClass VaultExplorerAppBase
         {
             // Goes through the shared singleton on every access, so nothing is held in this
             // plug-in.
             get { return Connectivity.Application.VaultBase.VaultExplorerAppBase.Instance; }
         }
        
         /// <summary>
         /// Returns the ExplorerObject types handled by the plugin
         /// </summary>
         public ArrayList ExplorerObjectTypes
         {
             // Every read builds a new list; ItemMasterObjectType and
             // FileAssociationExplorerObjectType are new instances each time, while the item and
             // BOM handlers are the shared fields whose property providers Initialize registers.
             get
             {
                 ArrayList implementedTypes = new System.Collections.ArrayList();
                 implementedTypes.Add(new ItemMasterObjectType());
                 implementedTypes.Add(m_itemObjectType);
                 implementedTypes.Add(m_itemBomObjectType);
                 implementedTypes.Add(new FileAssociationExplorerObjectType());
                 return implementedTypes;

             }
         }
         /// <summary>
         /// Returns the type of the administrative tabs that this module contributes.
         /// </summary>
         public ArrayList AdministrationTabs
         {
             get
             {
                 // The entry is a Type, not an instance, so creating the admin page is left to the
                 // caller.
                 ArrayList implementedAdminTypes = new System.Collections.ArrayList();
                 implementedAdminTypes.Add(typeof(Admin.ItemPropertyPage));
				 return implementedAdminTypes;
             }
         }
         #endregion //Explorer Object Types

         /// <summary>
         /// Handles the Item file association drag-n-drop accept behavior.
         /// </summary>
         /// <param name="sourceControl">The drop source control.</param>
         /// <param name="dropTarget">The drop target control.</param>
         /// <param name="dragEntities">The dragged entities.</param>
         private DragDropEffects ItemFileAssociationCanDropHandler(Control sourceControl, FileExplorerObject dropTarget, IList dragEntities)
         {
             // Starts at None, so a null or empty drag list, or one with no item revision, refuses
             // the drop.
             var dragDropEffect = DragDropEffects.None;
             if (dragEntities == null) return dragDropEffect;

             // Each dragged object is converted against the current connection, and the loop stops
             // at the first one that is an ItemRevision; for example, dragging a folder and an
             // item revision gives Link once the second entry is reached.
             foreach (IExplorerObject dragEntity in dragEntities)
             {
                 IEntity file = dragEntity.ConvertToVdfIEntity(ConnectionManager.Instance.Connection);
                 if (file != null && file is ItemRevision)
                 {
                     dragDropEffect = DragDropEffects.Link;
                     break;
                 }
             }
             // The custom cursor is only drawn for an accepted drop, and the shared cursor cache
             // is passed by reference so it keeps its contents between drag-over calls.
             if (dragDropEffect == DragDropEffects.Link)
                 EnhancedCursorUtil.DragOverEnhanced(sourceControl, dragDropEffect, null, ref this.m_cachedCursors, Resource.DragAddFileAssociations,
                     Resource.Item_16, 2);
             return dragDropEffect;
         }

         /// <summary>
         /// Handles the file association drag drop handler.
         /// </summary>
         /// <param name="dropTarget">The drop target.</param>
         /// <param name="dragEntities">The drag entities.</param>
         private void ItemFileAssociationOnDropHandler(FileExplorerObject dropTarget, IList dragEntities)
         {
             //can be Multiple Item/ItemMaster
             List<IEntity> sourceObjCollection = (from IExplorerObject explorerObject in dragEntities select explorerObject).ToList().ConvertToVdfIEntities(ConnectionManager.Instance.Connection);
             //Single Target Item/ItemMaster
             ItemRevision itemRev = sourceObjCollection.First(vdfObj => vdfObj is ItemRevision) as ItemRevision;

             // Only the first ItemRevision among the dragged objects becomes the association
             // source; the can-drop handler returns Link only when at least one is present. The
             // single drop target is wrapped in a one-element list for the command.
             var dropTargetCollection = new System.Collections.Generic.List<Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.IEntity>();
             dropTargetCollection.Add(dropTarget.ConvertToVdfIEntity(ConnectionManager.Instance.Connection));
             
             ItemFileAssociationCommand itemFileAssociationCommand = new ItemFileAssociationCommand(itemRev, dropTargetCollection);
             // Runs the association right away, inside the drop event.
             itemFileAssociationCommand.Execute();
         }

         /// <summary>
         /// Initialize the Plugin.
         /// </summary>
         public void Initialize()
         {
             // Must be subscribed before the user signs in, or the views, providers and search
             // settings set up in OnVaultSignIn are never registered.
             VaultExplorerAppBase.AppSignin += OnVaultSignIn;
             #region PropertyManager
             // These are the same object-type instances that ExplorerObjectTypes hands out, so
             // their providers match the registered types.
             ExplorerApp.PropertyManager.AddProvider(m_itemObjectType.PropertyProvider);
             ExplorerApp.PropertyManager.AddProvider(m_itemBomObjectType.PropertyProvider);
             #endregion

             #region FolderViewStateGrid

             // Each handler checks its sender's type and then adds the ItemLinked hot-cell column
             // ahead of the EntityIcon column; only the folder view handler also requires items to
             // be enabled.
             FolderViewGridState.GridStateReset += FolderViewGridState_GridStateReset;
             NonPinnedCOFileAttachmentsGridState.GridStateReset += NonPinnedCOFileAttachmentsGridState_GridStateReset;
             PinnedCOFileAttachmentsGridState.GridStateReset += PinnedCOFileAttachmentsGridState_GridStateReset;

             #endregion

             #region COUI HotCell
             // handle hotcell handler for the file type

             FolderViewControl.RegisterHotCellHandler("FILE", "ItemLinked", new ItemHotCellHandler());
               
             #endregion

             #region Delete Cmd enable for Item Explorer objects
             // Revision and UI objects share DeleteItemCommand while masters use
             // DeleteItemMasterCommand, and each registration is repeated for the advanced search
             // form's own command configuration.
             ExplorerApp.Application.CommandConfiguration.RegisterMultiCommandHandler("Delete",
                 typeof(ItemRevisionExplorerObject), new DeleteItemCommand());
             ExplorerApp.Application.CommandConfiguration.RegisterMultiCommandHandler("Delete",
                 typeof(ItemUIObject), new DeleteItemCommand());
             ExplorerApp.Application.CommandConfiguration.RegisterMultiCommandHandler("Delete",
                 typeof(ItemMaster), new DeleteItemMasterCommand());

             AdvancedSearchForm.CommandConfiguration.RegisterMultiCommandHandler("Delete",
                 typeof(ItemRevisionExplorerObject), new DeleteItemCommand());
             AdvancedSearchForm.CommandConfiguration.RegisterMultiCommandHandler("Delete",
                 typeof(ItemUIObject), new DeleteItemCommand());
             AdvancedSearchForm.CommandConfiguration.RegisterMultiCommandHandler("Delete",
                 typeof(ItemMaster), new DeleteItemMasterCommand());

             #endregion

             #region Delete Cmd enable for Custom Entity Explorer objects
             // Custom entities follow the same pattern, with separate commands for the entity and
             // its master, registered in both configurations.
             ExplorerApp.Application.CommandConfiguration.RegisterMultiCommandHandler("Delete",
                 typeof(CustomEntityExplorerObject), new DeleteCustomEntityCommand());

             AdvancedSearchForm.CommandConfiguration.RegisterMultiCommandHandler("Delete",
                 typeof(CustomEntityExplorerObject), new DeleteCustomEntityCommand());


             ExplorerApp.Application.CommandConfiguration.RegisterMultiCommandHandler("Delete",
                 typeof(CustomEntityMaster), new DeleteCustomEntityMasterCommand());

             AdvancedSearchForm.CommandConfiguration.RegisterMultiCommandHandler("Delete",
                    typeof(CustomEntityMaster), new DeleteCustomEntityMasterCommand());
             #endregion
             
             #region Context Menu
                // Context menus are created later, once the shell window exists, because they need
                // the explorer form.
                ExplorerApp.Application.ShellWindowLoaded += new EventHandler(Application_ShellWindowLoaded);
            #endregion

             #region Number Scheme Context management
            // Result is read straight after Execute, then the same context is both registered and
            // made the default for ChangeItemNumberForm.
            var createNumberSchemeContext = new CreateItemNumberSchemeContext();
            RequestRuntimeManager.Instance.RequestExecutor.Execute(createNumberSchemeContext);
             NumberSchemeContextManager.Instance.RegisterNumberSchemeContext(createNumberSchemeContext.Result);
                NumberSchemeContextManager.Instance.SetDefaultContext(typeof(ChangeItemNumberForm), createNumberSchemeContext.Result);
             #endregion
             
             //register the ChangeState handler for the Item class
                CommonApp.Instance.Services.Add<IChangeStateService, string>(new Connectivity.Explorer.Item.Services.ItemChangeStateService(),
                    "ITEM");

             //register ItemXXXEntityName to ItemExplorerObject converter
             RegisterItemEntityToExplorerObjectConverter();

             //register the ChangeCategory handler for the Item class
             CommonApp.Instance.Services.Add<IChangeCategoryService, string>(new Connectivity.Explorer.Item.Services.ItemChangeCategoryService(),
                 "ITEM");

             //register restriction services
             CommonApp.Instance.Services.Add<Connectivity.Request.Foundation.Services.IRestrictionService>(
                 new Services.ItemRestrictionService());
             // Like the other services here, it is keyed by the entity class name "ITEM", so
             // lookups with that key reach the item implementation.
             CommonApp.Instance.Services.Add<IPropertiesCommandService, string>(new Services.ItemPropertiesCommandService(),
                     "ITEM");

             //register the Change Revision handler for the Item class
             CommonApp.Instance.Services.Add<IChangeRevisionService, string>(new Connectivity.Explorer.Item.Services.ItemChangeRevisionService(),
                 "ITEM");

             #region register UI hook for custom tab
			 // Register the Item ECO Custom tab host with TabManager, to receive tab change request.
             TabManager.AddHost(this);
             #endregion

             #region Item File Association sutff
             // First is the event that allows the plugin to define what can be dropped on it.
             // Second is the event that defines what happens when something is dropped on it.
             Connectivity.Explorer.Document.FileDropHandler.FileCanDropHandler = ItemFileAssociationCanDropHandler; 
             // Both handlers are set with plain assignment, which replaces any handler already
             // stored in these slots instead of adding to it.
             Connectivity.Explorer.Document.FileDropHandler.FileOnDropHandler = ItemFileAssociationOnDropHandler; 
             #endregion

         }

         /// <summary>
         /// Called when loading of the plugins has completed.
         /// </summary>
         public void LoadComplete()
         {
         }

         /// <summary>
         /// Uninitialize the Plugin.
         /// </summary>
         public void Uninitialize()
         {
         }

         /// <summary>
         /// Handler for the sign in, registers the stock views, the content source providers and the item search settings.
         /// </summary>
         /// <param name="sender"></param>
         /// <param name="e"></param>
         private void OnVaultSignIn(object sender, EventArgs e)
         {
             // Runs on every sign-in event, so everything below is set up again for each
             // connection.
             ViewStyleManager viewStyleManager = ExplorerApp.ViewStyleManager;

             // Item master grid views
             ViewStyleManager.ViewStyleGroup styleGroup = viewStyleManager.GetGroup(typeof(ItemRevisionExplorerObject), true, null);
             // Six stock views are added for item revisions, and the first, all items, is made the
             // default.
             ViewStyleManager.ViewStyleDefinition styleDefinition = new ViewStyleManager.ViewStyleDefinition { ContextName = "Item Master Grid", DisplayName = Resource.IDS_ALL_ITEMS_VIEW_NAME };
             styleGroup.StockStyles.Add(styleDefinition);
             styleGroup.DefaultStyle = styleDefinition;
             styleDefinition = new ViewStyleManager.ViewStyleDefinition { ContextName = "Item Master Grid(Last7Days)", DisplayName = Resource.IDS_LAST7DAYS_ITEMS_VIEW_NAME };
             styleGroup.StockStyles.Add(styleDefinition);
             styleDefinition = new ViewStyleManager.ViewStyleDefinition { ContextName = "Item Master Grid(Assembly Items)", DisplayName = Resource.IDS_ASSEMBLY_ITEMS_VIEW_NAME };
             styleGroup.StockStyles.Add(styleDefinition);
             styleDefinition = new ViewStyleManager.ViewStyleDefinition { ContextName = "Item Master Grid(Part Items)", DisplayName = Resource.IDS_PART_ITEMS_VIEW_NAME };
             styleGroup.StockStyles.Add(styleDefinition);
             styleDefinition = new ViewStyleManager.ViewStyleDefinition { ContextName = "Item Master Grid(Document Items)", DisplayName = Resource.IDS_DOCUMENT_ITEMS_VIEW_NAME };
             styleGroup.StockStyles.Add(styleDefinition);
             styleDefinition = new ViewStyleManager.ViewStyleDefinition { ContextName = "Item Master Grid(Electrical Items)", DisplayName = Resource.IDS_ELECTRICAL_ITEMS_VIEW_NAME };
             styleGroup.StockStyles.Add(styleDefinition);
             styleDefinition = new ViewStyleManager.ViewStyleDefinition { ContextName = "Item Master Grid(Electrical Project Items)", DisplayName = Resource.IDS_ELECTRICAL_PROJECT_ITEMS_VIEW_NAME };
             styleGroup.StockStyles.Add(styleDefinition);

             // BOM tree views, the mechanical one is the default
             styleGroup = viewStyleManager.GetGroup(typeof(ItemRevBomControl), true, null);
             // The mechanical BOM view becomes the default because DefaultStyle is set after
             // styleDefinition points at it.
             styleDefinition = new ViewStyleManager.ViewStyleDefinition { ContextName = "ElectricalBOMTree", DisplayName = Resource.IDS_ELECTRICAL_BOM_VIEW_NAME };
             styleGroup.StockStyles.Add(styleDefinition);
             styleDefinition = new ViewStyleManager.ViewStyleDefinition { ContextName = "MechanicalBOMTree", DisplayName = Resource.IDS_MECHANICAL_BOM_VIEW_NAME };
             styleGroup.StockStyles.Add(styleDefinition);
             styleGroup.DefaultStyle = styleDefinition;

             // Content source property definition providers for items, bom rows and reference designators
             ImportContentSourcePropDefService importService = CommonApp.Instance.Services.Get<ImportContentSourcePropDefService>();
             List<IImportContentSourcePropDefProvider> providers = new List<IImportContentSourcePropDefProvider>();
             // The same provider list is registered for both ITEM and BOM_ROW.
             EntityClass entityClass = ConnectionManager.Instance.Connection.ConfigurationManager.GetEntityClass("ITEM");
             providers.Add(new VaultImportContentSourcePropDefProvider(Connectivity.Services.Item.ItemServices.Instance.GetContentSourcePropertyDefinitionsByMasterId));
             importService.RegisterProviders(entityClass, providers);
             entityClass = ConnectionManager.Instance.Connection.ConfigurationManager.GetEntityClass("BOM_ROW");
             importService.RegisterProviders(entityClass, providers);
             entityClass = ConnectionManager.Instance.Connection.ConfigurationManager.GetEntityClass("ITEMRDES");
             // Assigning a new list, instead of clearing the old one, leaves the list already
             // registered for ITEM and BOM_ROW unchanged; the reference-designator provider passes
             // null as its first argument.
             providers = new List<IImportContentSourcePropDefProvider>();
             providers.Add(new VaultImportContentSourcePropDefProvider(null, Connectivity.Services.Item.ItemServices.Instance.GetRefDesContentSourcePropertyDefinitionsByMasterId));
             importService.RegisterProviders(entityClass, providers);

             // Stock column meta data for the advanced search grid
             BaseGridState baseGridState = new BaseGridState();
             // Copies every stock column of a fresh base grid state into the advanced search grid;
             // the value is cast with as, so any entry that is not ColumnMetaData is passed on as
             // null.
             IDictionaryEnumerator columnEnumerator = baseGridState.ColumnSetupInfo.GetEnumerator();
             while (columnEnumerator.MoveNext())
             {
                 AdvancedAnySearchGridState.AddStockMetaData(columnEnumerator.Key, columnEnumerator.Value as GridState.ColumnMetaData);
             }

             // The refresh delegate has to be set before it is invoked on the next line, which
             // loads the server state that ItemEnabled reads.
             ItemCOUIEnablementCache.Instance.RefreshCache = ItemCOUIEnablementUtils.GetServerState;
             ItemCOUIEnablementCache.Instance.RefreshCache(true);

             // Enable or disable the item search depending on the server state
             LinkSearchProvider linkSearchProvider = null;
             // If no property is stored under that name, the out variable is left null, which is
             // why both branches check it before use.
             CommonApp.Instance.TryGetProperty<LinkSearchProvider>("LinkSearchProvider", out linkSearchProvider);
             // When items are disabled, item revisions get no search provider and "ITEM" is
             // excluded from link search; otherwise the explorer type's own search provider is
             // wrapped for "ITEM" and the exclusion is removed.
             if (!ItemCOUIEnablementCache.Instance.ItemEnabled)
             {
                 ExplorerApp.PropertyManager.GetProviderCache(typeof(ItemRevisionExplorerObject)).SearchProvider = null;
                 if (linkSearchProvider != null)
                     linkSearchProvider.AddEntityClassExclusion("ITEM");
             }
             else
             {
                 ExplorerApp.PropertyManager.GetProviderCache(typeof(ItemRevisionExplorerObject)).SearchProvider =
                     new LinkSearchProvider(ExplorerApp.Application.ExplorerTypeManager[typeof(ItemRevisionExplorerObject)] as ISearchProvider, "ITEM");
                 if (linkSearchProvider != null)
                     linkSearchProvider.RemoveEntityClassExclusion("ITEM");
             }

             // Errors here are caught so sign-in continues even if the lifecycle change lockdown
             // data cannot be loaded.
             try
             {
                 Connectivity.Services.Item.ItemServices.Instance.Cache.Refresh(ConnectionManager.Instance.Connection,
                     Connectivity.Services.Item.ItemServiceCache.ItemServiceCacheRefreshFlags.LifeCycleChangeLockdown);
             }
             catch (Autodesk.Connectivity.WebServices.VaultServiceErrorException vaultException)
             {
                 // Vault errors with code 303 are silently ignored, while any other Vault error or
                 // general exception shows an error dialog.
                 if (vaultException.ErrorCode != 303)
                     Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(vaultException, Resource.errorRetrievingItemLifecycleChangeLockdown);
             }
             catch (Exception ex)
             {
                 Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(ex, Resource.errorRetrievingItemLifecycleChangeLockdown);
             }
         }
    }  
}
