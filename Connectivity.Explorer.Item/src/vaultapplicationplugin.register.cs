using System.Collections;
using System;
using Connectivity.Explorer.Framework;
using Connectivity.Application.VaultBase;
using Connectivity.Explorer.Framework.Services;
using Connectivity.Explorer.Document.Dialogs;
using Connectivity.Explorer.Document;
using System.Collections.Generic;
using Connectivity.Services.Item;
using Connectivity.Common;
using Connectivity.Request.Foundation.Currency;
using System.Drawing;
using DevExpress.XtraBars;

namespace Connectivity.Explorer.Item
{
    /// <summary>
    /// Item plugin VaultApplicationPlugin class
    /// </summary>
    public partial class VaultApplicationPlugin : IVaultApplicationBasePlugin
    {
        /// <summary>
        /// Registers the static converter under "ITEM". Nothing happens when the service is not
        /// available.
        /// </summary>
        public static void RegisterItemEntityToExplorerObjectConverter()
        {
            var entityToExplorerObjectService = CommonApp.Instance.Services.Get<EntityToExplorerObjectService>();
            if (null != entityToExplorerObjectService)
            {
                entityToExplorerObjectService.RegisterConverter("ITEM", itemRevisionToExplorerObject);
            }
        }

        /// <summary>
        /// Returns null for any entity that is not an item revision, so callers get no explorer
        /// object for other types.
        /// </summary>
        public static IExplorerObject itemRevisionToExplorerObject(IEntity entity)
        {
            IExplorerObject rElement = null;
            if (entity is ItemRevision)
                rElement = new ItemRevisionExplorerObject(entity as ItemRevision);

            return rElement;
        }


        /// <summary>
        /// Handler for the Shellwindow loaded event, inorder to fire the creation of the context menu
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Application_ShellWindowLoaded(object sender, EventArgs e)
        {
             //This context menu is loaded via the tree
            ExplorerContextMenu contextMenu = CommandManager.CreateContextMenu(ExplorerApp.Application.ExplorerForm,
                ExplorerApp.Application.CommandConfiguration, "ItemMaster.ContextMenu");
            // Default context menu definition
            CommonApp.Instance.ContextManager.CreateDefaultConfiguration(typeof(ItemMaster),
                new ExplorerContextMenu[] { contextMenu });

            //this Context menu is loaded via the Grid
            contextMenu = CommandManager.CreateContextMenu(ExplorerApp.Application.ExplorerForm,
                ExplorerApp.Application.CommandConfiguration, "Item.ContextMenu");
            CommonApp.Instance.ContextManager.CreateDefaultConfiguration(typeof(ItemRevisionExplorerObject),
                new ExplorerContextMenu[] { contextMenu });

            /// Customizing the New Custom Entity contextMenu caption and image based on current selection
            contextMenu = CommandManager.CreateContextMenu(ExplorerApp.Application.ExplorerForm,
                ExplorerApp.Application.CommandConfiguration, "CustomEntityMaster.ContextMenu");
            CommonApp.Instance.ContextManager.CreateDefaultConfiguration(typeof(CustomEntityMaster),
                new ExplorerContextMenu[] { contextMenu });

            // The handler is attached only to the custom entity master menu; it updates the "new"
            // entry each time the menu is about to open.
            contextMenu.PreShowPopup += new ExplorerContextMenu.PreShowPopupHandler(customEntityMasterMenu_PreShowPopup);

            contextMenu = CommandManager.CreateContextMenu(ExplorerApp.Application.ExplorerForm,
                ExplorerApp.Application.CommandConfiguration, "CustomEntity.ContextMenu");
            CommonApp.Instance.ContextManager.CreateDefaultConfiguration(typeof(CustomEntityExplorerObject),
                new ExplorerContextMenu[] { contextMenu });


            // Vertical Grid provider
            ItemVerticalGridProvider.Register();
            ItemAssociatedFileVerticalGridProvider.Register();

            //register ItemXXXEntityName to ItemExplorerObject converter
            var entityToExplorerObjectService = CommonApp.Instance.Services.Get<EntityToExplorerObjectService>();
            if (null != entityToExplorerObjectService)
            {
                // Registers under "ITEM" again, after the static converter registered in
                // Initialize; both build an item revision explorer object and return null
                // otherwise.
                entityToExplorerObjectService.RegisterConverter("ITEM", itemEntityToExplorerObject);
            }

            // Turns client item revisions into request entities for "ITEM"; other entity types map
            // to null.
            Connectivity.Request.Foundation.Services.VdfEntToReqEnt.Instance.RegisterConverter("ITEM", itemVdfEntToReqEnt);

            //Register ItemQueryProvider
            CommonApp.Instance.Services.Add<IEditPropertiesProvider, string>(new ItemEditPropertyProvider(),
                "ITEM");

            // Add/Remove Provider
            CommonApp.Instance.Services.Add<Connectivity.Explorer.DocumentPS.IAddRemovePropertiesProvider, string>(new ItemAddRemovePropertiesProvider(),
            "ITEM");
        }

        private void customEntityMasterMenu_PreShowPopup(ExplorerContextMenu contexMenu, IExplorerObject selectedObject)
        {
            CustomEntityMaster selectedMaster = selectedObject as CustomEntityMaster;
            // Selections that are not custom entity masters leave the menu as it is.
            if (null == selectedMaster) return;

            UpdateNewCustomEntityContextMenuStringAndImage(selectedMaster);
        }

        private static void UpdateNewCustomEntityContextMenuStringAndImage(CustomEntityMaster ceMaster)
        {
            // This instance used for caption and ReplaceString ID creation.
            string strTextToReplace = string.Format(Connectivity.Explorer.Document.Resource.newCustomEntityCaption, ceMaster.CustomEntitySubtype.DisplayName);
            // Search the item links updating the Caption and Image objects. This link was replace by the markup configuration string.
            IList<ExplorerContextMenu> ecmList = CommonApp.Instance.ContextManager.GetDefaultConfiguration<ExplorerContextMenu>(typeof(CustomEntityMaster));

            // Only the first default menu configured for CustomEntityMaster is updated.
            if (ecmList != null && ecmList.Count > 0)
            {
                BarItemLinkCollection barLinkList = ecmList[0].Popup.ItemLinks;
                if (barLinkList != null && barLinkList.Count > 0)
                {
                    string strReplacedId = "New_Custom_Entity_Text_Placeholder";
                    BarItemLink currentBarLink = null;
                    foreach (BarItemLink itemLink in barLinkList)
                    {
                        string strCheckValue = null;
                        // On the first pass the placeholder is found by caption. The caption is
                        // then overwritten, so the placeholder id is stored in Data and later
                        // popups match on Data instead.
                        if (itemLink.Data == null)
                        {
                            strCheckValue = itemLink.Caption;
                        }
                        else
                        {
                            strCheckValue = itemLink.Data as string;
                        }
                        // The placeholder comparison ignores case.
                        if (string.Compare(strCheckValue, strReplacedId, true) == 0)
                        {
                            if (itemLink.Data == null)
                            {
                                itemLink.Data = strReplacedId;
                            }
                            currentBarLink = itemLink;
                            break;
                        }
                    }
                    if (currentBarLink != null)
                    {
                        // Changing the text of the menu items
                        currentBarLink.Caption = strTextToReplace;
                        //Update the menu item image
                        Image image = ceMaster.CustomEntitySubtype.GetImage(16, 16);
                        // Without a 16 by 16 subtype image only the caption changes and the
                        // previous image stays.
                        if (image != null)
                            ecmList[0].Manager.UpdateBarItemImage(ceMaster.CustomEntitySubtype.SystemName, image, currentBarLink.Item);
                    }
                }

            }

        }

        #region Custom Host ICommandExtensionTabHost Members

        /// <summary>
        /// The name of the plugin instance as it will appear when it is called.
        /// </summary>
		public string HostName
        {
            get { return ITEM_TAB_HOST_NAME; }
        }

		/// <summary>
		/// Item custom tabs.
		/// </summary>
		public string[] ExistingTabNames
        {
            get
            {
                List<TabPageDescription> ItemTabPages = TabManager.GetTabPages(typeof(ItemRevision));
                List<string> CustomTabList = new List<string>();
                if (ItemTabPages != null)
                {
                    foreach (TabPageDescription pd in ItemTabPages)
                    {
                        // Pages with a null or empty id are left out of the reported tab names.
                        if ((pd.Id != null) && (!pd.Id.Equals(string.Empty)))
                        {
                            CustomTabList.Add(pd.Id);
                        }
                    }
                }
                return CustomTabList.ToArray();
            }
        }

        /// <summary>
        /// Hidden types.
        /// </summary>
        public string[] HiddenEntityTypes
        {
            get
            {
                // Always an empty list; values set through the setter are discarded.
                return new string[] { };
            }
            set
            {
            }
        }
		
        /// <summary>
        /// Add a page to the UI.  When installing the page, a markup configuration file must be parsed and registered
        /// relating the pageid to the associated markup config tag value.
        /// </summary>
        /// <param name="id"></param>
        /// <param name="label"></param>
        /// <param name="userControlType"></param>
        /// <param name="dispatcher"></param>
        /// <param name="subType"></param>
		public void AddTabPage(string id, string label, System.Type userControlType, string subType, ICommandExtensionTabEventDispatcher dispatcher)
        {
            // The page is built from the id, label, control type and dispatcher, and the sub type
            // decides which items show it.
            TabPageDescription ItemCustomeTabPage = new TabPageDescription( id, typeof(CommandExtensionItemTabPageControl),
                    new object[] { id, label, userControlType, dispatcher });
            ItemCustomeTabPage.SubType = subType;
            TabManager.AddPage(typeof(ItemRevision), ItemCustomeTabPage);
        }

		/// <summary>
		/// Replace an already existing page in the UI with a new one
		/// </summary>
		/// <param name="oldPageId"></param>
		/// <param name="newPageId"></param>
		/// <param name="label"></param>
		/// <param name="userControlType"></param>
		/// <param name="dispatcher"></param>
        public void ReplaceTabPage(string oldPageId, string newPageId, string label, System.Type userControlType, ICommandExtensionTabEventDispatcher dispatcher)
        {
            TabPageDescription customCOTabPage = new TabPageDescription( newPageId, typeof(CommandExtensionItemTabPageControl),
                new object[] { newPageId, label, userControlType, dispatcher });
            // The old page is found by exact id match. When no page matches, nothing is replaced
            // and the new page is not added.
            List<TabPageDescription> pageCategories = TabManager.GetTabPages(typeof(ItemRevision));
            TabPageDescription anchorPage = null;
            foreach (TabPageDescription tab in pageCategories)
            {
                if (tab.Id != null)
                    if (tab.Id.Equals(oldPageId))
                    {
                        anchorPage = tab;
                        break;
                    }
            }
            if (anchorPage != null)
            {
                TabManager.ReplacePage(typeof(ItemRevision), anchorPage, customCOTabPage);
            }
        }
        #endregion

        /// <summary>
        /// Converts ItemXXXEntity to IExplorerObject
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        IExplorerObject itemEntityToExplorerObject(IEntity entity)
        {
            IExplorerObject rElement = null;
            if (entity is ItemRevision)
                rElement = new ItemRevisionExplorerObject((Connectivity.Services.Item.ItemRevision)entity);

            return rElement;
        }

        /// <summary>
        /// 把VDFEntity转换为req的entity
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="bVersionBased"></param>
        /// <returns></returns>
        Connectivity.Request.Foundation.Currency.IEntity itemVdfEntToReqEnt(Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.IEntity entity, bool bVersionBased)
        {
            Connectivity.Request.Foundation.Currency.IEntity rList = null;

            if (entity is Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.ItemRevision)
            {
                rList = new Connectivity.Services.Item.ItemRevision(entity as Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.ItemRevision);
            }
            return rList;
        }

        #region Folder View Customization
        /// <summary>
        /// event handler for the grid state reset
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FolderViewGridState_GridStateReset(object sender, EventArgs e)
        {            
            if (!(sender is FolderViewGridState)) return;
            
            // Only the folder view checks the item enablement cache; the two change order
            // attachment grids always get the linked-item column. That cache is filled at sign-in,
            // so resets before sign-in see whatever state it had then.
            if (!ItemCOUIEnablementCache.Instance.ItemEnabled) return;
            InsertLinkToItemColumn((FolderViewGridState)sender);
            
        }
        /// <summary>
        /// event handler for the grid state reset
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void PinnedCOFileAttachmentsGridState_GridStateReset(object sender, EventArgs e)
        {
            // The type check keeps a reset raised by another grid state from getting the column.
            if (!(sender is PinnedCOFileAttachmentsGridState)) return;
            InsertLinkToItemColumn((PinnedCOFileAttachmentsGridState)sender);
        }
        /// <summary>
        /// event handler for the grid state reset
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void NonPinnedCOFileAttachmentsGridState_GridStateReset(object sender, EventArgs e)
        {
            if (!(sender is NonPinnedCOFileAttachmentsGridState)) return;
            InsertLinkToItemColumn((NonPinnedCOFileAttachmentsGridState)sender);
        }
        /// <summary>
        /// Using this handler on the above mentioned grid events to insert the hot cell column in the grid
        /// </summary>
        /// <param name="gridState"></param>
        private void InsertLinkToItemColumn(GridState gridState)
        {
            if (null == gridState) return;
            
            // The column is inserted only once: a grid state that already holds the linked-item
            // hot cell column is left as it is, so repeated resets do not stack duplicate columns.
            if (!((ArrayList)gridState.Columns).Contains("ItemLinked"))
            {
                var colCounter = 0;

                foreach (GridState.GridColumnData columnData in gridState.Columns)
                {
                    // The hot cell column is put just before the entity icon column, which moves
                    // the icon one place to the right. If no column has that key, nothing is
                    // inserted.
                    if (columnData.PropertyKey == "EntityIcon")
                    {
                        gridState.Columns.Insert(colCounter, "ItemLinked");
                        // Returning right after the insert matters because changing the Columns
                        // collection while the foreach is still enumerating it would break the
                        // loop.
                        return;
                    }
                    colCounter++;
                }
            }
        }
        #endregion
    }
}
