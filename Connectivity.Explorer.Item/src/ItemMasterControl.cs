/*
 * Shows the item revisions under an ItemMaster in a paged DevExpress grid. Activate binds the
 * control to an ItemMaster, subscribes to application events and calls Populate. Populate chooses
 * a view-style context and asks the GridPageController for the first page, and the pager calls
 * back into LoadPage, which searches with the quick-find parameters, the location and the server
 * filters. When the grid finishes populating, the revisions that were focused and selected before
 * are found again by master ID and selected. Data-change events keep the grid rows and a master-ID
 * lookup table in step, and Deactivate undoes the subscriptions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Autodesk.DataManagement.Client.Framework.Forms.SkinUtils;
using DevExpress.Data;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

using Connectivity.Application.VaultBase;
using Connectivity.Common;
using Connectivity.Common.Utils;
using Connectivity.Common.Windows;
using Connectivity.Explorer.Framework;
using FrameworkResource = Autodesk.DataManagement.Client.Framework.Forms.Library;
using static Connectivity.Explorer.Framework.GridPageController;
using Connectivity.Explorer.Document;
using Connectivity.Services.Item;
using Connectivity.Request.Foundation.Currency;
using ACW = Autodesk.Connectivity.WebServices;
using DevExpress.XtraGrid;
using DevExpress.XtraBars;

namespace Connectivity.Explorer.Item
{
    /// <summary>
    ///  Control to display Items in explorer
    /// </summary>
    public class ItemMasterControl : UserControl, IExplorerControl, IExplorerDataProvider, IHotCellHandler, IExplorerControlHelpContextProvider, IGridPageLoader
    {
        // identifies the service in the mapping
        public const string SERVICE_NAME = "Item Master Grid";

        // Currently selected object
        private ItemRevisionExplorerObject m_focusedItem = null;

        // cached selected objects
        private List<ItemRevisionExplorerObject> m_selectedItems = null;

        // Data manager for associated with this control
        private ItemDataMgr m_itemDataMgr = null;

        // root object
        private ItemMaster m_itemMaster = null;

        // image list for objects
        private ImageList m_ImageList;

        // is selecting?
        private bool m_bSelecting = false;

        // Driver for the grid
        private GridDriver m_itemsGridOptions = null;

        // Title bar
        private TitleBar m_titleBar = null;

        //there might be less search result than the current item rev in the grid (
        //( this can happen when we are refreshing the grid after a QF search, with both activeObj & cachedSel)
        //in this case, the current item rev will be added to the grid by default
        private bool m_mayHaveLessSearchResults = false;

        // selection set for the items in the grid
        private ExplorerSelectionContainer m_itemSelectionSet = new ExplorerSelectionContainer();

        /// <summary>
        /// Constructor
        /// </summary>
        public ItemMasterControl()
        {
            // The designer code must run first, because it creates the grid, view, title bar,
            // pager control and message bar that every later step in the constructor uses.
            InitializeComponent();
            m_itemSelectionSet.DefaultType = typeof(ItemRevisionExplorerObject);

            // The GridDriver wraps the grid for the rest of this class: objects are added,
            // replaced, deleted and selected through it, never directly on the grid control.
            m_itemsGridOptions = new GridDriver(m_itemMasterGrid, ItemMasterControl.SERVICE_NAME);
            m_itemsGridOptions.TypeAheadEnabled = true;

            // The driver is also stored in the grid's Tag, so code that only has the grid control
            // can still reach the driver.
            m_itemMasterGrid.Tag = m_itemsGridOptions;

            m_itemsGridOptions.SelectionSet = m_itemSelectionSet;
            m_itemsGridOptions.HotCellHandler = this;
            m_itemsGridOptions.UpdateDockedPropertiesGrid = true;
            // Paging is added to the customizer's default capabilities only when the driver has a
            // customizer; the rest of the control assumes one exists when it reads
            // Customizer.State or subscribes to ServerFilterChanged.
            if (m_itemsGridOptions.Customizer != null)
            {
                m_itemsGridOptions.Customizer.DefaultCapabilities |= Connectivity.Explorer.Framework.Capability.Page;
            }

            m_itemsGridOptions.DeleteRequested += new EventHandler(OnItemsGridOptionsDeleteRequested);
            m_itemsGridOptions.FocusChanged += new GridDriver.FocusChangedHandler(OnItemsGridOptionsFocusChanged);

            // Double-click is handled by m_itemMasterGrid_DoubleClick, which opens the item, so
            // the driver's own default command on double-click is switched off to keep it from
            // running twice.
            m_itemsGridOptions.ExecuteDefaultCommandOnDblClk = false;
            m_itemMasterGrid.MouseDown += new MouseEventHandler(OnItemMasterMouseDown);
            m_itemMasterGrid.DoubleClick += new EventHandler(m_itemMasterGrid_DoubleClick);
            this.Load += new EventHandler(ItemMasterControl_Load);

            // The pager receives this control as its page loader, so every page request comes back
            // through LoadPage; the pager control in the title area only displays and drives that
            // pager.
            m_pager.Initialize(m_itemsGridOptions, this, m_messageBar);
            m_gridPagerControl.Initialize(m_pager);
            m_pager.PageLoadCancelled += m_pager_PageLoadCancelled;
            // FirstPageLoaded is the point where a selection cached during loading is applied and
            // where focused or selected revisions missing from the new results are put back.
            m_pager.FirstPageLoaded += OnFirstPageLoaded;

            // PopulateComplete restores the highlighted rows after each populate, and it also
            // initializes quick find if the Load event has not done it yet.
            m_itemsGridOptions.PopulateComplete += new EventHandler(m_itemsGridOptions_PopulateComplete);

            //Enable drag drop
            m_itemMasterGrid.DragDrop += new DragEventHandler(gridControlItemList_DragDrop);
            m_itemMasterGrid.DragOver += new DragEventHandler(gridControlItemList_DragOver);

            // The theme is applied once now and then again whenever the application theme changes.
            SetTheme(this, null);
            WinFormsTheme.Instance.OnApplyTheme += SetTheme;
        }

        private void SetTheme(object sender, EventArgs e)
        {
            // The modern grid look is used only while the default theme is active.
            m_itemsGridOptions.UseModernUI = WinFormsTheme.Instance.IsDefault;
            WinFormsTheme.Instance.ApplyTheme(m_itemMasterGrid);
        }

        /// <summary>
        /// A cancelled page load leaves nothing pending: the cached selection and callback are
        /// dropped and the first-page flag is cleared, so later SetSelection calls reach the grid
        /// directly instead of being cached forever.
        /// </summary>
        private void m_pager_PageLoadCancelled(object sender, PageCancelledEventArgs e)
        {
            m_cachedSelection = null;
            m_cachedSetSelectionCallback = null;
            m_loadingFirstPage = false;

            m_itemsGridOptions.CancelPopulate();

            // Only this combination of cancel reason and error code is shown as an information
            // message and marked handled; other cancellations are left to the pager's own
            // handling.
            if (e.Reason == PageCancelledReason.PagingSettingsRulesChanged && Autodesk.DataManagement.Client.Framework.Library.ExceptionParser.GetErrorCode(e.Exception) == "303" /*SequenceContainsNoElements*/ )
            {
                m_messageBar.Message = Autodesk.DataManagement.Client.Framework.Library.ExceptionParser.GetMessage(e.Exception);
                m_messageBar.Image = FrameworkImages.GetImage(FrameworkImages.ImageIds16.Information16);
                e.Handled = true;
                m_messageBar.Show();
            }
            // The narrowing flag belongs to a single load, so it is reset both here and at the end
            // of OnFirstPageLoaded.
            m_mayHaveLessSearchResults = false;

        }

        private void OnFirstPageLoaded(object sender, PageLoadedEventArgs e)
        {
            //After indexing occurs, the cache may call SetSelections before the first page is loaded

            //if this happens we can cache the selection here & it will be processed here.
            IExplorerObject cachedSel = m_cachedSelection;
            // The cached values are copied and cleared, and m_loadingFirstPage is set to false,
            // before SetSelection is called; otherwise SetSelection would see the loading flag and
            // simply cache the selection again.
            SetSelectionCallback cachedCallback = m_cachedSetSelectionCallback;

            m_cachedSelection = null;
            m_cachedSetSelectionCallback = null;
            m_loadingFirstPage = false;

            // A cached selection takes priority. Otherwise the focused and selected revisions are
            // put back into the grid, but only when the last quick-find search did not narrow the
            // results; after a narrowing search, rows that drop out of the results stay out.
            if (cachedSel != null)
            {
                ((IExplorerControl)this).SetSelection(cachedSel, cachedCallback);
            }
            else if (!m_mayHaveLessSearchResults && m_focusedItem != null)
            {
                //if the previously addded current item rev is not part of the new search results, add back after search

                List<IExplorerObject> objectsToAdd = new List<IExplorerObject>();

                // Matching is by master ID, so a different revision of the same item already in
                // the results counts as present and is not added again.
                if (!m_itemsGridOptions.ContainsObjectWithSameMasterId(m_focusedItem))
                {
                    // For example, if A was focused and B and C were also selected, and only B
                    // appears in the new page, then A and C are appended and the grid is
                    // re-applied once.
                    objectsToAdd.Add(m_focusedItem);
                }


                if (m_selectedItems != null)
                {
                    // m_selectedItems never holds the focused item, because Populate removes it,
                    // so the focused item is not added twice by this step.
                    objectsToAdd.AddRange(m_selectedItems.Where(x => !m_itemsGridOptions.ContainsObjectWithSameMasterId(x)));
                }

                if (objectsToAdd.Any())
                {
                    m_itemsGridOptions.AddObjects(objectsToAdd);
                    m_itemsGridOptions.Apply();
                }
            }

            m_mayHaveLessSearchResults = false;
        }

        private void ItemMasterControl_Load(object sender, EventArgs e)
        {
            // Quick find is set up on Load; PopulateComplete calls the same method, and the
            // Initialized check makes a second call do nothing.
            InitializeQuickSearchMananger();
        }

        /// <summary>
        /// Registers three property definitions, looked up by name from the item revision property
        /// provider, as the editable quick-find fields, restricts property definitions to the ITEM
        /// entity class, and hooks the search events that re-run Populate. The title-bar filter
        /// control is inserted at the same time.
        /// </summary>
        private void InitializeQuickSearchMananger()
        {
            if (m_quickFindManager.Initialized)
            {
               return;
            }

            PropertyProvider propertyProvider = ExplorerApp.PropertyManager.GetProviderCache(typeof(ItemRevisionExplorerObject));

            List<PropertyDefinition> editPropDefList = new List<PropertyDefinition>();
            editPropDefList.Add(propertyProvider.Definitions["Number"]);
            editPropDefList.Add(propertyProvider.Definitions["Title(Item,CO)"]);
            editPropDefList.Add(propertyProvider.Definitions["Description(Item,CO)"]);

            m_quickFindManager.Options.AllowedPropDefEntityClass = "ITEM";
            
            m_quickFindManager.Initialize(m_titleBar, m_messageBar, Resource.IDS_ITEMMASTER_QUICKSEARCH_EMPTY, typeof(ItemRevisionExplorerObject), propertyProvider, editPropDefList);
            m_quickFindManager.SearchStarted += new EventHandler<SearchEventArgs>(m_quickFindManager_SearchStarted);
            m_quickFindManager.SearchCancelled += new EventHandler<EventArgs>(m_quickFindManager_SearchCancelled);

            m_titleBar.InsertControl(m_titleBarFilter, TitleBar.EControlLocation.Right);
        }

        /// <summary>
        /// Cancelling quick find removes the stored search parameters, so the next LoadPage
        /// searches without quick-find conditions, and a full reload follows.
        /// </summary>
        private void m_quickFindManager_SearchCancelled(object sender, EventArgs e)
        {
            m_mayHaveLessSearchResults = false;
            m_quickFindSearchParams = null;
            Populate(true);
        }

        private void m_quickFindManager_SearchStarted(object sender, SearchEventArgs e)
        {
            SearchParameters newSearchParams = e.SearchParameters;

            // Works out whether the new search may return fewer rows than the current grid. With
            // no previous search, any non-empty condition string counts as narrowing. With a
            // previous search, it counts as narrowing unless the previous parameters contain all
            // of the new conditions. The result decides whether OnFirstPageLoaded puts the old
            // focused and selected rows back.
            m_mayHaveLessSearchResults = (m_quickFindSearchParams == null ?
                                          newSearchParams != null && newSearchParams.ToSearchConditionString().Length > 0 :
                                         !m_quickFindSearchParams.ContainAllSearchConditions(newSearchParams));

            // The parameters are stored before Populate, because LoadPage reads
            // m_quickFindSearchParams when the pager asks for the first page.
            m_quickFindSearchParams = newSearchParams;
            Populate(true);
        }

        /// <summary>
        /// Control for the explorer to add to the all tabs panel
        /// </summary>
        public Control Control
        {
            // The control itself is the control hosted by the explorer.
            get { return this; }
        }

        /// <summary>
        /// Reload the grid with the objects it currently holds
        /// </summary>
        public void RefreshProperties()
        {
            // Re-adds the objects already held by the grid without searching again, so the rows
            // are redrawn with current property values while the same set of objects is kept.
            using (new ControlCursorChanger(Cursors.WaitCursor, ExplorerApp.Application.ExplorerForm))
            {
                //Clear and refill the grid
                if (m_itemsGridOptions != null && m_itemsGridOptions.GetObjects() != null)
                {
                    // Get objects
                    ArrayList myConCol = new ArrayList(m_itemsGridOptions.GetObjects());

                    // Clear objects
                    m_itemsGridOptions.ClearObjects();

                    // refill grid
                    m_itemsGridOptions.AddObjects(myConCol);

                    // Do first filter
                    m_itemsGridOptions.Apply();
                }
            }
        }

        /// <summary>
        /// Reload the object for this control
        /// </summary>
        void IExplorerControl.Refresh()
        {
            // A full refresh clears the cached item data, reloads the item revision property
            // definitions and the property constraint cache, and then runs a full Populate; the
            // performance message is logged even if one of these steps throws.
            try
            {
                using (new ControlCursorChanger(Cursors.WaitCursor, ExplorerApp.Application.ExplorerForm))
                {
                    //Clear and refill the grid
                    if (m_itemDataMgr != null)
                        m_itemDataMgr.Clear();

                    // property provider
                    PropertyProvider provider = ExplorerApp.PropertyManager.GetProviderCache(typeof(ItemRevisionExplorerObject));

                    // refresh definitions first
                    if (provider != null)
                    {
                        // Definitions are reloaded before Populate so that the new search and the
                        // columns use the current property definitions.
                        provider.ReloadDefinitions();
                    }

                    // Clear Change order refresh
                    PropConstraintMgr.Instance.Refresh();

                    // Populate(true) clears the master-ID table and asks the pager for the first
                    // page again, rather than only re-applying the rows already held.
                    Populate(true);
                }
            }
            finally
            {
                PerformanceLoggingUtil.LogPerformanceMessage("ItemMasterControl_Refresh_Finished");
            }
        }

        /// <summary>
        /// Activate this control
        /// </summary>
        /// <param name="activatedObject"></param>
        public void Activate(IExplorerObject activatedObject)
        {
            // Hide this if the control was hidden when we leave
            if (m_messageBar.Visible)
                m_messageBar.Hide();

            // The activated object is expected to be an ItemMaster; m_itemMaster is used without a
            // null check a few lines further down, when the title is set.
            m_itemMaster = activatedObject as ItemMaster;
            
            // Quick find is scoped to this item master's location. LoadPage adds the same location
            // to every search.
            m_quickFindManager.Options.LocationContext = new LocationContext(m_itemMaster);

            // Set parent object title
            m_titleBar.Title = m_itemMaster.DisplayName;

            // Register item drop handler if parent object is capable
            m_itemsGridOptions.EnableDragDrop(m_itemMaster, null);

            // create new data manager for this item
            m_itemDataMgr = new ItemDataMgr();

            // The status bar manager is created only on the first activation and then reused; each
            // Activate turns it on, and Deactivate turns it off again.
            if (m_objectCountStatusManager == null)
            {
                m_objectCountStatusManager = new ObjectCountStatusBarManager(ExplorerApp.Application.ExplorerForm.ExplorerStatusBar, m_itemsGridOptions, m_pager);
                m_objectCountStatusManager.ObjectTypeName = Document.Resource.IDS_ITEMS;
            }
            // Activate subscribes to application data changes, view-style changes and
            // server-filter changes, and only Deactivate removes those handlers, so the two calls
            // have to come in pairs to avoid duplicate handlers.
            m_objectCountStatusManager.Activate();

            //clear previous search
            PropertyProvider propertyProvider = ExplorerApp.PropertyManager.GetProviderCache(typeof(ItemRevisionExplorerObject));
            // Any search left from an earlier activation is cleared before populating, so the
            // first page of this activation is unfiltered by quick find.
            m_quickFindManager.ResetViewProperties(propertyProvider);
            m_quickFindManager.ClearSearchCriteria();
            // Clearing the stored parameters matters as well, because LoadPage reads this field
            // rather than the quick-find manager's state.
            m_quickFindSearchParams = null;

            // populate grid
            Populate(true);

            // register for data changes
            ExplorerApp.Application.DataChange += new EventHandler<DataChangeEventArgs>(this.OnDataChange);

            // register for view style changes
            ExplorerApp.Application.ExplorerForm.ViewStyleChanged += new EventHandler<ViewStyleChangedEventArgs>(OnViewStyleChanged);

            // Register the server filter changed event
            m_itemsGridOptions.Customizer.ServerFilterChanged += new GridState.ServerFilterChangedEventHandler(OnServerFilterChanged);
        }

        /// <summary>
        /// Deactivate this control
        /// </summary>
        public void Deactivate()
        {
            //Clear and refill the grid
            if (m_itemDataMgr != null)
                m_itemDataMgr.Clear();

            // deactivate leftover search manager
            m_objectCountStatusManager.Deactivate();

            // deregister for data  changes
            ExplorerApp.Application.DataChange -= new EventHandler<DataChangeEventArgs>(this.OnDataChange);

            // deregister for view style changes
            ExplorerApp.Application.ExplorerForm.ViewStyleChanged -= new EventHandler<ViewStyleChangedEventArgs>(OnViewStyleChanged);

            // De-Register the server filter changed event
            m_itemsGridOptions.Customizer.ServerFilterChanged -= new GridState.ServerFilterChangedEventHandler(OnServerFilterChanged);

            // The data manager is dropped after the handlers are removed, so OnViewStyleChanged,
            // which calls m_itemDataMgr.Clear without a check, cannot run against a null manager.
            // Deactivate also relies on Activate having created the status bar manager.
            m_itemDataMgr = null;
            m_itemSelectionSet.Clear();
        }
        #region IExplorerDataProvider Members

        /// <summary>
        /// Object to manager selection set for this tab
        /// </summary>
        public ExplorerSelectionSet SelectionSet
        {
            // The same container serves as both the selection set and the selection provider.
            get { return m_itemSelectionSet; }
        }

        /// <summary>
        /// All selection sets for this control
        /// </summary>
        public ISelectionProvider SelectionProvider
        {
            get
            {
                return m_itemSelectionSet;
            }
        }

        /// <summary>
        /// These three fields let SetSelection wait for the first page: while m_loadingFirstPage is
        /// true, only the most recent selection and its callback are kept, and OnFirstPageLoaded
        /// applies them.
        /// </summary>
        private IExplorerObject m_cachedSelection;
        private SetSelectionCallback m_cachedSetSelectionCallback;
        private bool m_loadingFirstPage = false;

        /// <summary>
        /// Set the selection in the explorer
        /// </summary>
        /// <param name="selections"></param>
        public void SetSelection(IExplorerObject selection, SetSelectionCallback callback)
        {

            // Populate sets this flag just before LoadFirstPage. A selection made while the flag
            // is set would target a grid that is about to be refilled, so it is held back until
            // the first page has arrived.
            if (m_loadingFirstPage)
            {
                //After indexing occurs, the cache may call SetSelections before the first page is loaded

                //if this happens we can cache the selection here & it will be processed onLoadFirstPage finish
                m_cachedSelection = selection;
                m_cachedSetSelectionCallback = callback;
                return;
            }

            // When the requested revision is not in the grid, it is put in place of a row for the
            // same master item if there is one, or appended if there is none, so the grid never
            // shows two revisions of the same item because of this call.
            if (!m_itemsGridOptions.ContainsObject(selection) && selection is ItemRevisionExplorerObject)
            {
                bool found = false;
                ItemRevisionExplorerObject itemRev = (ItemRevisionExplorerObject)selection;

                // check grid and replace if contains same item rev master item
                IEnumerable<ItemRevisionExplorerObject> objects = m_itemsGridOptions.GetObjects().Cast<ItemRevisionExplorerObject>();
                // Matching uses the master ID. For example, if revision B of an item is requested
                // while revision A of the same item is shown, A's row is replaced by B.
                ItemRevisionExplorerObject foundObj = objects.Where(x => x.ItemRevision.MasterId == itemRev.ItemRevision.MasterId).FirstOrDefault();
                if (foundObj != null)
                {
                    m_itemsGridOptions.ReplaceObject(foundObj, selection, false);
                    found = true;
                }

                if (!found)
                {
                    // add file into the grid driver if it's not already in there
                    List<ItemRevisionExplorerObject> objectsToAdd = new List<ItemRevisionExplorerObject>();
                    objectsToAdd.Add(itemRev);
                    // The new row is also recorded in the master-ID table, so later data-change
                    // updates for this item can find and replace it.
                    m_masterObjectsTable[itemRev.ItemRevision.MasterID] = itemRev;
                    m_itemsGridOptions.AddObjects(objectsToAdd);
                }

                m_itemsGridOptions.Apply();
            }

            // After the grid holds the object, selection and the caller's callback are handed to
            // the driver.
            m_itemsGridOptions.SetSelection(selection, callback);

        }

        /// <summary>
        /// Sets multiple selections.
		/// </summary>
		/// <param name="selections">A <see cref="List<ItemRevisionExplorerObject>"></see> that contains the Item Revision objects to be added to the selection list.</param>
        public bool SetSelection(List<ItemRevisionExplorerObject> selections)
        {
            // Selects the visible rows whose master ID matches any given revision and returns true
            // if at least one matched. Null entries are skipped, and for each revision only the
            // first matching row is selected.
            bool found = false;
            int selectedRowIndex = -1;
            List<ItemRevisionExplorerObject> explorerObjectsToAdd = new List<ItemRevisionExplorerObject>();
            int rowCount = m_itemMasterGridView.DataRowCount;
            // The previous selection is cleared first, so the result is exactly the matched rows.
            // The scan is a nested loop over selections and data rows.
            m_itemMasterGridView.ClearSelection();

            foreach (ItemRevisionExplorerObject conExpObj in selections)
            {
                if (conExpObj != null)
                {
                    for (int rowHandle = 0; rowHandle < rowCount; rowHandle++)
                    {
                        ItemRevisionExplorerObject gridObject = m_itemsGridOptions.GetRowExplorerObject(rowHandle) as ItemRevisionExplorerObject;
                        if (null != gridObject && gridObject.ItemRevision.MasterID == conExpObj.ItemRevision.MasterID)
                        {
                            m_itemMasterGridView.SelectRow(rowHandle);
                            explorerObjectsToAdd.Add(gridObject);
                            // The first row matched, in the order of the input list, is the one
                            // scrolled into view, not the topmost selected row.
                            if (selectedRowIndex == -1)
                            {
                                selectedRowIndex = rowHandle;
                            }
                            found = true;
                            break;
                        }
                    }
                }
            }
            // The grid scrolls only when that row is not fully visible; MakeRowVisible is called
            // without invalidating the view.
            if (selectedRowIndex != -1 && m_itemMasterGridView.IsRowVisible(selectedRowIndex) != RowVisibleState.Visible)
            {
                m_itemMasterGridView.MakeRowVisible(selectedRowIndex, false);
            }
            return found;
        }

        /// <summary>
        /// Customizer driver for this control
        /// </summary>
        public ICustomizer Customizer
        {
            get
            {
                // Exposes the driver's customizer, whose State supplies the server filters used by
                // LoadPage and the filter shown in the title bar.
                return m_itemsGridOptions.Customizer;
            }
        }

        /// <summary>
        /// Set of Command providers for this control
        /// </summary>
        public CommandProviderSet CommandProviders
        {
            // Reading this property has a side effect: each read sets the paste provider to the
            // active selection if that selection implements IPasteProvider, or to null otherwise,
            // so the provider always follows the current selection.
            get
            {
                // define drag drop provider if selection supports IPasteProvider
                // setting default provider to null here will result in the generic
                // explorer paste provider to be used for all items
                m_itemsGridOptions.DefaultProviderSet.PasteProvider = m_itemSelectionSet.ActiveSelection as IPasteProvider;
                return m_itemsGridOptions.DefaultProviderSet;
            }
        }

        #region Expost Data Provider Members

        /// <summary>
        /// Return an array of data models for this data provider
        /// </summary>
        /// <returns></returns>
        public IExplorerDataModel[] DataModels()
        {
            // Returns a one-element array holding the current data manager, which is null while
            // the control is deactivated.
            IExplorerDataModel[] tab = { m_itemDataMgr };
            return tab;
        }

        /// <summary>
        /// Return a data model to match the type
        /// </summary>
        /// <param name="dataModelType"></param>
        /// <returns></returns>
        public IExplorerDataModel DataModel(Type dataModelType)
        {
            // Compares the requested type with ItemDataMgr resolved by its type name; any other
            // type gives null.
            if (Type.GetType("Connectivity.Explorer.Item.ItemDataMgr") == dataModelType)
                return m_itemDataMgr;
            else
                return null;
        }

        /// <summary>
        /// Data model
        /// </summary>
        public IExplorerDataModel ExplorerDataModel
        {
            get
            {
                return m_itemDataMgr;
            }
            set
            {
                // The setter casts, so assigning a model that is not an ItemDataMgr throws
                // InvalidCastException.
                m_itemDataMgr = (ItemDataMgr)value;
            }
        }
        #endregion

        #endregion

        private ViewStyleManager ViewStyleManager
        {
            get
            {
                // View-style lookups go to the application-wide manager, which holds per-location
                // styles and the active group.
                return ExplorerApp.ViewStyleManager;
            }
        }

        /// <summary>
        /// Populate the grid with items
        /// </summary>
        public void Populate(bool refreshFiles)
        {
            //Begin updating the grid
            try
            {
                // All grid changes in Populate are wrapped in BeginUpdate and EndUpdate, and
                // EndUpdate runs in the finally block even when populating throws.
                m_itemMasterGridView.BeginUpdate();

                // The current focus and selection are captured before the grid is refilled, so
                // PopulateComplete and OnFirstPageLoaded can find them again by master ID. For
                // example, with A focused and A, B and C selected, m_focusedItem is A and
                // m_selectedItems is B and C.
                m_focusedItem = m_itemSelectionSet.ActiveSelection as ItemRevisionExplorerObject;
                m_selectedItems = m_itemSelectionSet.Selections.Cast<ItemRevisionExplorerObject>().ToList<ItemRevisionExplorerObject>();
                if (m_focusedItem != null)
                {
                    m_selectedItems.Remove(m_focusedItem);
                }

                //populate the image list and associate the image list in the explorer document grid view
                if (m_ImageList.Images.Count == 0)
                {
                    // The image list is filled only on the first Populate, which also sets the
                    // icon function for the title bar.
                    m_ImageList.Images.Add(FrameworkImages.GetImage(FrameworkImages.ImageIds16.Item16));
                    m_titleBar.ImageFunc = () => { return FrameworkImages.GetImage(FrameworkImages.ImageIds16.ItemMaster16); };
                }

                // With refreshFiles true, the grid reloads through the pager; with false, only the
                // filter and sort are re-applied to the objects already in the grid, which is what
                // OnDataChange requests.
                if (refreshFiles)
                {
                    // The master-ID table is emptied because the pager is about to refill it
                    // through LoadPage.
                    m_masterObjectsTable.Clear();

                    LocationContext key = new LocationContext(m_itemMaster as IExplorerObject);
                    ViewStyleManager.ViewStyleDefinition defn = this.ViewStyleManager.GetLocationStyle(key.URI);

                    // The grid context comes from the first match: the style assigned to this item
                    // master's location, then the default style of the active view-style group if
                    // that group is for item revisions, and otherwise the control's own service
                    // name.
                    if (defn != null)
                    {
                        m_itemsGridOptions.Customizer.Context = defn.ContextName;
                    }
                    else if (ViewStyleManager.ActiveGroup != null && ViewStyleManager.ActiveGroup.TypeName == typeof(ItemRevisionExplorerObject).FullName)
                    {
                        m_itemsGridOptions.Customizer.Context = ViewStyleManager.ActiveGroup.DefaultStyle.ContextName;
                    }
                    else
                    {
                        m_itemsGridOptions.Customizer.Context = ItemMasterControl.SERVICE_NAME;
                    }

                    // property provider
                    PropertyProvider provider = ExplorerApp.PropertyManager.GetProviderCache(typeof(ItemRevisionExplorerObject));

                    // The flag has to be set before LoadFirstPage, so that SetSelection calls made
                    // while the page loads are cached; OnFirstPageLoaded and PageLoadCancelled
                    // clear it again.
                    m_loadingFirstPage = true;
                    m_pager.LoadFirstPage(provider, null, true);
                }
                else
                {
                    // Without a reload, Apply only re-runs the grid's filter and sort over the
                    // objects it already holds.
                    m_itemsGridOptions.Apply();
                }
            }
            catch (Exception e)
            {
                // Handle any exception raised while populating
                ItemRestrictionUtility.HandleException(e, 14L);
            }
            finally
            {
                //End grid updating
                m_itemMasterGridView.EndUpdate();
            }

            // The title-bar filter is updated after the try block, so it shows the customizer
            // state even if populating threw.
            m_titleBarFilter.SetFilter(Customizer.State);
        }

        /// <summary>
        /// Handler for when the data populate finishes
        /// </summary>
        private void m_itemsGridOptions_PopulateComplete(object sender, EventArgs e)
        {
            // Puts the selection back after a populate and syncs the selection set if the
            // revisions now in the grid differ from the ones that were selected before.
            try
            {
                // to hold the list of the objects whose iteration or change order
                // control differs from the selection set
                List<ItemRevisionExplorerObject> updateList = new List<ItemRevisionExplorerObject>();

                // all the updated items that need to be synced with the selection set
                List<ItemRevisionExplorerObject> allUpdatedWorkGears = new List<ItemRevisionExplorerObject>();
                ItemRevisionExplorerObject expObj = null;

                // The focused revision is looked up by master ID, so its row is found even when
                // the grid now holds a newer iteration of the same item; that row is selected and
                // scrolled into view inside one selection batch.
                if (m_focusedItem != null)
                {
                    m_itemMasterGridView.BeginSelection();
                    int focusedObjectGridRow = GetExplorerObjectRowFromMasterId(m_focusedItem);
                    if (focusedObjectGridRow != int.MinValue)
                    {
                        m_itemMasterGridView.SelectRow(focusedObjectGridRow);
                        m_itemMasterGridView.MakeRowVisible(focusedObjectGridRow, false);
                        expObj = m_itemsGridOptions.GetRowExplorerObject(focusedObjectGridRow) as ItemRevisionExplorerObject;
                    }
                    m_itemMasterGridView.EndSelection();

                    if (expObj != null)
                    {
                        allUpdatedWorkGears.Add(expObj);
                        // For the focused item, either a changed iteration ID or a changed
                        // ControlledByChangeOrder flag counts as an update; for the other selected
                        // items further down, only the iteration ID is compared.
                        if (expObj.ItemRevision.IterationID != m_focusedItem.ItemRevision.IterationID ||
                            expObj.ItemRevision.ControlledByChangeOrder != m_focusedItem.ItemRevision.ControlledByChangeOrder)
                        {
                            updateList.Add(expObj);
                        }

                        if (expObj.ForceRefresh)
                        {
                            // An object flagged ForceRefresh replaces the current selection, so
                            // the selection holds the grid's instance rather than the older
                            // captured one.
                            m_itemSelectionSet.Add(expObj, ExplorerSelectionContainer.SelectOption.Replace);
                        }
                    }
                }

                if (m_selectedItems != null && m_selectedItems.Count > 0)
                {
                    m_itemMasterGridView.BeginSelection();
                    foreach (ItemRevisionExplorerObject obj in m_selectedItems)
                    {
                        expObj = null;
                        int iRow = GetExplorerObjectRowFromMasterId(obj);
                        if (iRow != int.MinValue)
                        {
                            m_itemMasterGridView.SelectRow(iRow);
                            expObj = m_itemsGridOptions.GetRowExplorerObject(iRow) as ItemRevisionExplorerObject;

                            // allUpdatedWorkGears collects every grid object that was selected
                            // again, without duplicates, and is passed to ProcessChanges as a
                            // whole even when only one of them changed.
                            if (expObj != null && !allUpdatedWorkGears.Contains(expObj))
                            {
                                allUpdatedWorkGears.Add(expObj);
                            }
                        }

                        if (expObj != null && expObj.ItemRevision.IterationID != obj.ItemRevision.IterationID)
                        {
                            updateList.Add(expObj);
                        }
                    }

                    m_itemMasterGridView.EndSelection();
                }

                // The selection set is resynced only when at least one revision differs; otherwise
                // it is left as it is.
                if (updateList.Count > 0)
                {
                    m_itemSelectionSet.ProcessChanges(allUpdatedWorkGears);
                }

                // Quick find is initialized here if this populate finished before the Load event
                // did it, and SearchCompleted is reported after every populate, including those
                // not started by a search.
                if (!m_quickFindManager.Initialized)
                {
                    InitializeQuickSearchMananger();
                }
                m_quickFindManager.SearchCompleted();
            }
            finally
            {
                PerformanceLoggingUtil.LogPerformanceMessage("ItemMasterControl_PopulateComplete_Finished");
            }
        }

        /// <summary>
        /// Grid view for the item masters grid
        /// </summary>
        public GridView CurrentGridView
        {
            get
            {
                // Exposes the DevExpress grid view that shows the item revisions.
                return m_itemMasterGridView;
            }
        }

        /// <summary>
        ///	Callback method for when the server filters are changed
        /// </summary>
		/// <param name="grid">Reference to the grid.</param>
        protected void OnServerFilterChanged(GridState grid)
        {
            // Any change of server filter triggers a full reload, because LoadPage adds the server
            // filters to the search itself.
            this.Populate(true);
        }

        // Gets the row of the first found item that matches the master ID of a given item revision object
        // Returns INT_MIN if no match is found
        private int GetExplorerObjectRowFromMasterId(ItemRevisionExplorerObject obj)
        {
            // Returns the row handle of the first row with the same master ID as obj, or
            // int.MinValue when none matches. The scan starts at handle 0 and stops at the first
            // handle for which the driver gives no object, so it covers only consecutive rows from
            // 0. Every row object is cast to ItemRevisionExplorerObject.
            System.Diagnostics.Debug.Assert(obj != null);

            int rowMatch = int.MinValue;

            // Navigate each row to find the matching object
            int i = 0;
            while (true)
            {
                ItemRevisionExplorerObject nextObj = (ItemRevisionExplorerObject)m_itemsGridOptions.GetRowExplorerObject(i);
                if (nextObj == null) break;
                if (nextObj.ItemRevision.MasterId == obj.ItemRevision.MasterId)
                {
                    rowMatch = i;
                    break;
                }
                i++;
            }

            // Row number to return (if match was found)
            return rowMatch;
        }

        /// <summary>
        /// Data change handler registered with explorer events
        /// </summary>
        private void OnDataChange(object sender, DataChangeEventArgs args)
        {
            // Applies explorer change lists to this grid. Only item revisions are considered:
            // additions and removals are taken only when they carry no LinkInfo, and updates only
            // when the revision is not cloaked. The grid is then re-applied only if rows were
            // added, replaced or removed.
            try
            {
                bool recalc = false;
                List<ItemRevisionExplorerObject> newItems = new List<ItemRevisionExplorerObject>();
                List<ItemRevisionExplorerObject> removeItems = new List<ItemRevisionExplorerObject>();
                foreach (ExplorerChangeList.AddContext add in args.ChangeList.Additions)
                {
                    ItemRevisionExplorerObject item = add.Object as ItemRevisionExplorerObject;
                    if (item != null && item.ItemRevision.LinkInfo == null)
                    {
                        if (!m_masterObjectsTable.ContainsKey(item.ItemRevision.MasterID))
                        {
                            // The table ends up pointing at the newly added object whether or not
                            // its master ID was present before, and the object is queued to be
                            // added to the grid in both cases.
                            m_masterObjectsTable.Add(item.ItemRevision.MasterID, item);
                        }
                        m_masterObjectsTable[item.ItemRevision.MasterID] = item;
                        newItems.Add(item);
                    }
                }

                foreach (ExplorerChangeList.RemoveContext remove in args.ChangeList.Removals)
                {
                    ItemRevisionExplorerObject item = remove.Object as ItemRevisionExplorerObject;
                    if (item != null && item.ItemRevision.LinkInfo == null)
                    {
                        // Removal is by master ID, so the table entry for that item is removed
                        // whichever revision object it held.
                        m_masterObjectsTable.Remove(item.ItemRevision.MasterID);
                        removeItems.Add(item);
                    }
                }

                foreach (ExplorerChangeList.UpdateContext update in args.ChangeList.Updates)
                {
                    ItemRevisionExplorerObject item = update.Object as ItemRevisionExplorerObject;
                    if (item != null && !item.ItemRevision.IsCloaked)
                    {
                        // An update for a known item replaces the old grid object in place. For
                        // example, if master ID 5 maps to revision A and an update brings revision
                        // B, A's row is replaced by B and the table now maps 5 to B. An unknown
                        // item is added as a new row.
                        if (m_masterObjectsTable.ContainsKey(item.ItemRevision.MasterID))
                        {
                            ItemRevisionExplorerObject oldItem = m_masterObjectsTable[item.ItemRevision.MasterID];
                            m_masterObjectsTable[item.ItemRevision.MasterID] = item;
                            m_itemsGridOptions.ReplaceObject(oldItem, item, false);
                            recalc = true;
                        }
                        else
                        {
                            m_masterObjectsTable.Add(item.ItemRevision.MasterID, item);
                            newItems.Add(item);
                        }
                        // UpdateObject runs for every accepted update, whether the row was
                        // replaced or newly queued.
                        m_itemsGridOptions.UpdateObject(item);
                    }
                }

                if (newItems.Count > 0)
                {
                    m_itemsGridOptions.AddObjects(newItems);
                    recalc = true;
                }

                // Deletions run with the driver's selection locked, so the selection is not
                // recomputed after each single delete.
                m_itemsGridOptions.LockSelection();
                foreach (ItemRevisionExplorerObject item in removeItems)
                {
                    m_itemsGridOptions.DeleteObject(item);
                    recalc = true;
                }
                m_itemsGridOptions.UnlockSelection();

                if (recalc)
                {
                    // Populate(false) only re-applies the grid and does not search again, and it
                    // still records the current focus and selection.
                    Populate(false);
                }
            }
            finally
            {
                PerformanceLoggingUtil.LogPerformanceMessage("ItemMasterControl_OnDataChange_Finished");
            }
        }

        /// <summary>
        /// Runs on every focus change. The first selected object becomes the focused item and is
        /// checked against the server tip; when the server holds a newer iteration, a new explorer
        /// object replaces the grid row and the master-ID table entry. A failed sync shows an error
        /// message and keeps the grid as it was.
        /// </summary>
        private void UpdateData()
        {
            // Ensure the focused object still points at the latest version of the item on the server
            if (m_itemsGridOptions.GetSelectedObjects().Count > 0)
            {
                ItemRevisionExplorerObject itemRevObj = m_itemsGridOptions.GetSelectedObjects()[0] as ItemRevisionExplorerObject;
                m_focusedItem = itemRevObj;

                if (m_itemDataMgr != null)
                {
                    try
                    {
                        Connectivity.Services.Item.ItemRevision server = m_itemDataMgr.SyncToServerTip(itemRevObj.ItemRevision, false);
                        // The row is replaced only when the server returns a revision and its
                        // iteration ID differs, so an unchanged item keeps its existing explorer
                        // object.
                        if (server != null && server.IterationID != itemRevObj.ItemRevision.IterationID)
                        {
                            m_focusedItem = new ItemRevisionExplorerObject(server);
                            m_itemsGridOptions.ReplaceObject(itemRevObj, m_focusedItem, true);
                            m_masterObjectsTable[itemRevObj.ItemRevision.MasterID] = m_focusedItem;
                        }
                    }
                    catch
                    {
                        FrameworkResource.ShowError(Resource.ErrorItemsLostFromSelectionSet, Resource.IDS_ERROR);
                    }

                }
            }

            //Added for Consumed Properties (Controlled by Change Orders)
            //if user changed the selection, then we need to clear extra property definitions
            //those were added to manage the case in which the active object is not the first one

            if (m_itemDataMgr != null)
            {
                // Extra property definitions that were added for the previous selection are
                // cleared on every focus change, whether or not the sync above ran or succeeded.
                m_itemDataMgr.PropertyManager.ClearUserDefinedPropertyDefinitions();
            }
        }

        private void OnViewStyleChanged(object sender, ViewStyleChangedEventArgs e)
        {
            // The cached item data is always cleared, but the grid reloads only when this location
            // has no style of its own, so it follows the group or default style, or when its own
            // style is among the changed views.
            m_itemDataMgr.Clear();
            if (m_itemsGridOptions != null && m_itemMaster != null)
            {
                LocationContext key = new LocationContext(m_itemMaster as IExplorerObject);
                ViewStyleManager.ViewStyleDefinition defn = this.ViewStyleManager.GetLocationStyle(key.URI);
                if (defn == null || e.ChangedViews.Contains(defn))
                {
                    Populate(true);
                }
            }
        }

        private void OnItemMasterSelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
            if (m_bSelecting)
                return;

            m_bSelecting = true;

            // GetSelectedRows returns the selected row handles; each handle is mapped back to its
            // row object before the selection set is updated.
            int[] rows = m_itemMasterGridView.GetSelectedRows();
            if (rows != null)
            {
                List<ItemRevisionExplorerObject> selectedItems = new List<ItemRevisionExplorerObject>();
                for (int i = 0; i < rows.Length; i++)
                {
                    ItemRevisionExplorerObject item = m_itemMasterGridView.GetRow(rows[i]) as ItemRevisionExplorerObject;
                    selectedItems.Add(item);
                }
                m_itemSelectionSet.ProcessChanges(selectedItems);
            }
            else
            {
                m_itemSelectionSet.Clear();
            }

            m_bSelecting = false;
        }

        #region Delete

        private void OnItemsGridOptionsDeleteRequested(object sender, EventArgs e)
        {
            // Delete is allowed only when the Item.Delete command is present in the application's
            // command configuration and its override style is not Disable; otherwise the delete
            // request is ignored.
            CommandConfiguration.Command deleteItemCommand = ((Connectivity.Application.VaultBase.ApplicationClass)VaultExplorerAppBase.Instance).CommandConfiguration.FindCommand("Item.Delete");

            if (deleteItemCommand != null && deleteItemCommand.Override != CommandConfiguration.Command.EOverrideStyle.Disable)
            {
                DeleteItemCommand command = new DeleteItemCommand();
                command.Execute();
            }
        }

        #endregion

        #region Grid View Methods

        // Selected item
        private void OnItemsGridOptionsFocusChanged(GridDriver sender, object o)
        {
            // A performance marker is logged at the start of each focus change, before the data
            // sync.
            PerformanceLoggingUtil.LogPerformanceMessage("ItemMasterControl_FocusChanged_Start");

            UpdateData();
        }

        #endregion

        /// <summary>
        /// Double-clicking the column header panel does nothing; elsewhere, the item opens only
        /// when there is an active selection. The hit info used here is the one recorded by the
        /// last mouse-down.
        /// </summary>
        private void m_itemMasterGrid_DoubleClick(object sender, EventArgs e)
        {
            if (m_gridHitInfo.InColumnPanel)
                return;

            if (m_itemSelectionSet.ActiveSelection != null)
            {
                OpenItemCommand command = new OpenItemCommand();
                command.Execute();
            }
        }

        GridHitInfo m_gridHitInfo = null;
        string m_selectedColumnFieldName = String.Empty;

        private void OnItemMasterMouseDown(object sender, MouseEventArgs e)
        {
            //Added for show when click on a row, the corresponding row will be highlighted.
            Point pt = new Point(e.X, e.Y);
            // The hit info is stored for the double-click handler, and the grid takes keyboard
            // focus on every mouse-down.
            m_gridHitInfo = m_itemMasterGridView.CalcHitInfo(pt);

            m_itemMasterGrid.Focus();

            // The clicked column's field name is remembered only for clicks inside a row with a
            // column; any other click resets it to an empty string.
            if (m_gridHitInfo.InRow == true && m_gridHitInfo.Column != null)
            {
                m_selectedColumnFieldName = m_gridHitInfo.Column.FieldName;
            }
            else
            {
                m_selectedColumnFieldName = String.Empty;
            }

            return;

        }

        #region Clean up code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer's component container, which owns the image list.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ItemMasterControl));
            this.m_ImageList = new System.Windows.Forms.ImageList(this.components);
            this.m_titleBar = new Connectivity.Explorer.Framework.TitleBar();
            this.m_gridPagerControl = new Connectivity.Explorer.Framework.GridPagerControl();
            this.m_messageBar = new Connectivity.Common.PopupMessageBarThemed();
            this.m_itemMasterGrid = new DevExpress.XtraGrid.GridControl();
            this.m_itemMasterGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            ((System.ComponentModel.ISupportInitialize)(this.m_itemMasterGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_itemMasterGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // m_ImageList
            // 
            this.m_ImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            resources.ApplyResources(this.m_ImageList, "m_ImageList");
            this.m_ImageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // m_titleBar
            // 
            this.m_titleBar.Active = false;
            resources.ApplyResources(this.m_titleBar, "m_titleBar");
            this.m_titleBar.ImageFunc = null;
            this.m_titleBar.Name = "m_titleBar";
            this.m_titleBar.Title = "";
            this.m_titleBar.ToolTip = "";
            // 
            // m_gridPagerControl
            // 
            resources.ApplyResources(this.m_gridPagerControl, "m_gridPagerControl");
            this.m_gridPagerControl.Name = "m_gridPagerControl";
            // 
            // m_messageBar
            // 
            this.m_messageBar.AllowCloseButton = true;
            resources.ApplyResources(this.m_messageBar, "m_messageBar");
            this.m_messageBar.Image = null;
            this.m_messageBar.Message = "message goes here...";
            this.m_messageBar.Name = "m_messageBar";
            this.m_messageBar.ResizeParent = true;
            this.m_messageBar.ToolTip = null;
            // 
            // m_itemMasterGrid
            // 
            resources.ApplyResources(this.m_itemMasterGrid, "m_itemMasterGrid");
            this.m_itemMasterGrid.EmbeddedNavigator.Name = "";
            this.m_itemMasterGrid.MainView = this.m_itemMasterGridView;
            this.m_itemMasterGrid.Name = "m_itemMasterGrid";
            this.m_itemMasterGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.m_itemMasterGridView});
            // 
            // m_itemMasterGridView
            // 
            this.m_itemMasterGridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.m_itemMasterGridView.GridControl = this.m_itemMasterGrid;
            resources.ApplyResources(this.m_itemMasterGridView, "m_itemMasterGridView");
            this.m_itemMasterGridView.Name = "m_itemMasterGridView";
            this.m_itemMasterGridView.OptionsMenu.EnableColumnMenu = false;
            this.m_itemMasterGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.m_itemMasterGridView.OptionsSelection.MultiSelect = true;
            this.m_itemMasterGridView.OptionsView.ShowGroupPanel = false;
            // 
            // ItemMasterControl
            // 
            this.Controls.Add(this.m_itemMasterGrid);
            this.Controls.Add(this.m_messageBar);
            this.Controls.Add(this.m_gridPagerControl);
            this.Controls.Add(this.m_titleBar);
            this.Name = "ItemMasterControl";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.m_itemMasterGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_itemMasterGridView)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Designer container for components that need disposal; it is created in
        /// InitializeComponent.
        /// </summary>
        private System.ComponentModel.IContainer components;

		#endregion

		#region IHotCellHandler

		/// <summary>
		/// Getting the tool tip for the hot cell
		/// </summary>
		/// <param name="explorerObject">Explorer Row Object</param>
		/// <param name="propDef">Property Def</param>
		/// <param name="currentValue">Current value of the property.</param>
		/// <param name="currentToolTip">Current tool tip text of the property.</param>
		/// <returns></returns>
		public string GetHotCellToolTip(IExplorerObject explorerObject, PropertyDefinition propDef, object currentValue, string currentToolTip)
		{
			// Adds a line to the existing tool tip for clickable cells, using the same tests as
			// IsHotCell: a positive attachment count, for example "3", or a
			// ControlledByChangeOrder value equal to the localized true string, compared without
			// regard to case and with that string trimmed.
			string hotCellToolTip = currentToolTip;

            // Unlike IsHotCell, this method neither checks propDef for null nor catches parse
            // errors in the attachment count.
            if (propDef.SystemName == "NumManualAttachments")
            {
                if (currentValue != null && Int32.Parse(currentValue.ToString()) > 0)
                {
                    //it's a hotcell to click
                    hotCellToolTip = hotCellToolTip + "\n" + Resource.IDS_ATTACHMENT_CTRL_CLICK;
                }
            }
            else if (propDef.SystemName == "ControlledByChangeOrder")
            {
                if (currentValue != null && string.Compare(currentValue.ToString(), Resource.IDS_BOOLVALUE_TRUE.Trim(), true) == 0)
                {
                    //it's a hotcell to click
                    hotCellToolTip = hotCellToolTip + "\n" + Resource.IDS_CONTROLLED_BY_CO_CTRL_CLICK;
                }
            }

            return hotCellToolTip;
		}

		/// <summary>
		/// Is this cell hot?
		/// </summary>
		/// <param name="row">Explorer Row Object (object being edited)</param>
		/// <param name="propDef">Property Def</param>
		/// <param name="currentValue">Current value of the property.</param>
		/// <returns></returns>
		public bool IsHotCell(IExplorerObject row, PropertyDefinition propDef, object currentValue)
		{
			// A cell is hot only for these two system properties. A null definition, a null value,
			// or a value that cannot be parsed or compared gives false instead of an exception.
			bool isHotCell = false;

            if (propDef == null) { return isHotCell; }

            if (propDef.SystemName == "NumManualAttachments")
			{
                try
                {
                    // Int32.Parse throws for non-numeric text such as "n/a"; the catch turns that
                    // into a cell that is not hot.
                    if (currentValue != null && Int32.Parse(currentValue.ToString()) > 0) 
						isHotCell = true;
                }
                catch
                {
                    // Something happened when parsing the value, lets treat it as false.
                    isHotCell = false;
                }

			}
            else if (propDef.SystemName == "ControlledByChangeOrder")
            {
                try
                {
                    if (currentValue != null
                        && string.Compare(currentValue.ToString(), Resource.IDS_BOOLVALUE_TRUE.Trim(), true) == 0) 
                        isHotCell = true;
                }
                catch
                {
                    // Something happened when comparing strings lets treat it as false.
                    isHotCell = false;
                }
            }

			return isHotCell;
		}

		/// <summary>
		/// Execute the behavior for clicking a hot cell
		/// </summary>
		/// <param name="row">Explorer Row Object (object being edited)</param>
		/// <param name="propDef">Property Def</param>
		/// <param name="currentValue">Current value of the property.</param>
		/// <param name="shiftKeyDown"></param>
		/// <returns></returns>
		public void OnHotCellClicked(IExplorerObject row, PropertyDefinition propDef, object currentValue, bool shiftKeyDown)
		{
            // Clicking an attachments cell runs the attachments command. Clicking a change-order
            // cell builds the item's change-order context menu just to look up the command that
            // goes to the change order, runs it if it exists, and disposes the menu afterwards.
            if (propDef.SystemName == "NumManualAttachments")
			{				
				ExplorerCommand attachmentCommands = new AttachmentsCommand();
				attachmentCommands.Execute();
			}
            else if (propDef.SystemName == "ControlledByChangeOrder")
            {
                using (ExplorerContextMenu itemCOContextMenu = CommandManager.CreateContextMenu(this, ExplorerApp.Application.CommandConfiguration, "Item.GoToChangeOrderContextMenu"))
                {
                    ExplorerCommand GoTOCOCmd = itemCOContextMenu.Manager.FindExplorerCommand("CO.GoToCOFromItem");
                    if (GoTOCOCmd != null)
                    {
                        GoTOCOCmd.Execute();
                    }
                }
            }
		}
		#endregion
		/// <summary>
		/// A constant help context for this tab, independent of the active item master.
		/// </summary>
		public string HelpContext
		{
			get
			{
				return "Item Master";
			}
		}

        /// <summary>
        /// Builds the search for one page. It starts from the stored quick-find parameters or from
        /// empty ones, adds this item master's location and any server filters, and asks the item
        /// revision search provider for the page described by context.
        /// </summary>
        public IList<IExplorerObject> LoadPage(PageContext context, out string resultBookmark, out int totalRowCount, out IndexingStatus indexingStatus, out int numRestrictedObjects)
        {
            SearchParameters searchParams;
            if (m_quickFindSearchParams != null)
            {
                // A new SearchParameters object is built from the quick-find parameters here, so
                // the location and filters added below go into that object rather than into
                // m_quickFindSearchParams.
                searchParams = new SearchParameters(m_quickFindSearchParams);
            }
            else
            {
                searchParams = new SearchParameters();
            }

            searchParams.Locations.Add(new LocationContext(m_itemMaster));
            // Server filters are added only when there are any; the second argument passed to
            // AddConditions is false.
            if (m_itemsGridOptions.Customizer.State.ServerFilters.Count != 0)
            {
                searchParams.AddConditions(m_itemsGridOptions.Customizer.State.ServerFilters, false);
            }

            SearchData searchData = new SearchData(searchParams, null);

            // property provider
            PropertyProvider provider = ExplorerApp.PropertyManager.GetProviderCache(typeof(ItemRevisionExplorerObject));

            IList<IExplorerObject> rows = provider.SearchProvider.Search(searchData, context, out resultBookmark, out totalRowCount, out indexingStatus, out numRestrictedObjects);

            List<IExplorerObject> container = new List<IExplorerObject>();
            // Every returned row is cast to ItemRevisionExplorerObject by the foreach. Cloaked
            // revisions are left out of both the page and the master-ID table, so the number of
            // rows returned can be smaller than the number found.
            foreach (ItemRevisionExplorerObject item in rows)
            {
                // Don't add cloaked objects in here.
                if (!item.ItemRevision.IsCloaked)
                {
                    // Each loaded row is recorded by master ID, which lets OnDataChange replace it
                    // later when an update for the same item arrives.
                    m_masterObjectsTable[item.ItemRevision.MasterID] = item;
                    container.Add(item);
                }
            }

            return container;
        }

        /// <summary>
        /// Maps master ID to the explorer object currently shown for that item. It is cleared by
        /// Populate(true) and refilled by LoadPage, SetSelection, OnDataChange and UpdateData.
        /// </summary>
        private Dictionary<long, ItemRevisionExplorerObject> m_masterObjectsTable = new Dictionary<long, ItemRevisionExplorerObject>();
        private SearchParameters m_quickFindSearchParams = null;
        private QuickFindManager m_quickFindManager = new QuickFindManager();
        private TitleBarFilterControl m_titleBarFilter = new TitleBarFilterControl();

        private void gridControlItemList_DragOver(object sender, DragEventArgs e)
        {
            // Allows a drop only onto a row whose object supports drag and drop and whose drop
            // handler accepts the data; the effect is None otherwise.
            ColumnView gridView = m_itemMasterGrid.MainView as ColumnView;
            if (gridView == null)
            {
                return;
            }
            GridView gridViewDetails = gridView as GridView;

            e.Effect = DragDropEffects.None;

            // Get mouse pointer
            Point pt = m_itemMasterGrid.PointToClient(new Point(e.X, e.Y));
            bool couldDrop = true;
            int rowHandle = int.MinValue;

            // The row handle under the pointer is used to highlight the drop target; int.MinValue
            // clears that highlight.
            IDragDropExplorerObject item = m_itemsGridOptions.GetObjectAtPoint(pt, out rowHandle) as IDragDropExplorerObject;
            if (item == null)
            {
                couldDrop = false;
            }

            // Find target explorer object
            if (item != null)
            {
                IExplorerDropHandler dh = item.DropHandler;
                if (dh != null)
                {
                    DragDropEffects effect = DragDropEffects.None;
                    // The effect comes from the drop handler's CanDrop return value; its out
                    // parameter is not used.
                    e.Effect = dh.CanDrop(e.Data, out effect);
                }
            }

            // Set override selection color if possible
            if (e.Effect != DragDropEffects.None && couldDrop != false)
            {
                m_itemsGridOptions.SetOverrideSelection(rowHandle);
            }
            else
            {
                m_itemsGridOptions.SetOverrideSelection(int.MinValue);
            }

            // scroll when needed
            if (pt.Y < 22)
            {
                if (gridViewDetails != null)
                {
                    gridViewDetails.TopRowIndex = gridViewDetails.TopRowIndex - 1;
                }

            }
            else if (pt.Y > m_itemMasterGrid.Height - 11)
            {
                if (gridViewDetails != null)
                {
                    gridViewDetails.TopRowIndex = gridViewDetails.TopRowIndex + 1;
                }
            }

        }

        private void gridControlItemList_DragDrop(object sender, DragEventArgs e)
        {
            // The drop goes to the handler of the object under the pointer; when there is no such
            // object or no handler, the drop is ignored.
            Point pt = m_itemMasterGrid.PointToClient(new Point(e.X, e.Y));

            int rowkHandle = int.MinValue;
            IDragDropExplorerObject item = m_itemsGridOptions.GetObjectAtPoint(pt, out rowkHandle) as IDragDropExplorerObject;

            if (item == null)
                return;

            IExplorerDropHandler handler = item.DropHandler as IExplorerDropHandler;
            if (handler == null)
                return;

            try
            {
                handler.OnDrop(e.Data, e.Effect);
            }
            catch(Exception dropException)
            {
                // Exceptions thrown by the drop handler are passed to the shared exception handler
                // rather than escaping the drag-and-drop event.
                ItemRestrictionUtility.HandleException(dropException, 14L);
            }
        }

        /// <summary>
        /// The pager is created when the field is initialized, before the constructor body runs, so
        /// it already exists when the constructor calls Initialize on it.
        /// </summary>
        private GridPageController m_pager = new GridPageController();
        private GridPagerControl m_gridPagerControl;
        private ObjectCountStatusBarManager m_objectCountStatusManager;
        private PopupMessageBarThemed m_messageBar;
        private GridControl m_itemMasterGrid;
        private GridView m_itemMasterGridView;
    }
}
