/*
 * Shows the change orders under an activated master node in a paged grid and restores focus and
 * selection whenever that grid is rebuilt. Activate wires data-change, view-style and
 * server-filter handlers and calls Populate. Deactivate removes those handlers and clears the data
 * manager. Populate picks a column context and asks the pager for a first page, which the pager
 * fetches through LoadPage using the quick-find parameters, the master's location and any server
 * filters. Refresh and application data changes record the focused object and the selections
 * first. PopulateComplete and FirstPageLoaded then use that recorded state to reselect rows once
 * the grid is filled.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

using Autodesk.DataManagement.Client.Framework.Library;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Forms;
using Autodesk.DataManagement.Client.Framework.Forms.SkinUtils;
using Autodesk.DataManagement.Client.Framework.Vault;
using Autodesk.DataManagement.Client.Framework.Vault.Library;

using Connectivity.Application.VaultBase;
using Connectivity.Explorer.Admin;
using Connectivity.Common;
using Connectivity.Common.Utils;
using Connectivity.Explorer.ChangeOrderObjects;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.ChangeOrderFW
{
	public class COMasterControl : XtraUserControl, Connectivity.Explorer.Framework.IExplorerControl, IExplorerDataProvider, IHotCellHandler, Connectivity.Explorer.Framework.GridPageController.IGridPageLoader
	{
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Rows matched by the last selection change or selection restore; set to null on data
		/// changes and when the connection is released.
		/// </summary>
		private List<ChangeOrderExplorerObject> m_selectedRows = null;
		/// <summary>
		/// Selections recorded before the grid is rebuilt; PopulateComplete reselects them, and
		/// FirstPageLoaded re-adds any that the new first page lacks.
		/// </summary>
		private List<ChangeOrderExplorerObject> m_selectionsBeforeDataChange = null;
		/// <summary>
		/// Focused object recorded before a rebuild; PopulateComplete refocuses it, or records the
		/// current focus when it is null.
		/// </summary>
		private IExplorerObject m_focusedBeforeDataChange = null;

		/// <summary>
		/// Data manager created on each Activate, cleared on Refresh and Deactivate, and returned
		/// by DataModel and DataModels.
		/// </summary>
		private ChangeOrderMgr m_CODataMgr = null;
		/// <summary>
		/// Node set by Activate; the title, location contexts and view-style lookup are all built
		/// from it.
		/// </summary>
		private COMaster m_COMaster = null;

		private GridDriver m_COGridDriver = null;
		/// <summary>
		/// Hit info from the latest mouse-down, read by the double-click handler.
		/// </summary>
		private GridHitInfo m_gridHitInfo = null;
		/// <summary>
		/// Names the grid driver and is the customizer context used when neither a location style
		/// nor an active view-style group exists.
		/// </summary>
		public const string SERVICE_NAME = "Change Order Master Grid";
		/// <summary>
		/// Count shown in the status bar; data changes raise it by the number of added objects and
		/// lower it by the number of removed ones.
		/// </summary>
		private int m_COTotal = 0;

		private TitleBar m_titleBar;

		private SearchParameters m_quickFindSearchParams;
		/// <summary>
		/// True when the latest quick-find search may return fewer rows than the previous one;
		/// FirstPageLoaded then does not re-add missing selections.
		/// </summary>
		private bool m_mayHaveLessSearchResults;

		private ObjectCountStatusBarManager m_objectCountStatusManager;
		private GridPagerControl m_gridPagerControl;

        private PopupMessageBarThemed m_messageBar;
        private GridControl m_COGridControl;
        private GridView m_COGridView;

        /// <summary>
        /// Set while the selection handler runs, so a nested selection event returns early instead
        /// of rebuilding the lists again.
        /// </summary>
        private bool m_bSelecting = false;

		/// <summary>
		/// Shared by the grid driver and this control, and exposed as both SelectionSet and
		/// SelectionProvider.
		/// </summary>
		private ExplorerSelectionContainer m_COSelectionSet = new ExplorerSelectionContainer();

		/// <summary>
		/// Creates the designer controls first, because every later step uses the grid, pager
		/// control and message bar that InitializeComponent builds.
		/// </summary>
		public COMasterControl()
		{
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            m_COSelectionSet.DefaultType = typeof(ChangeOrderExplorerObject);

            //Grid Driver
            m_COGridDriver = new GridDriver(m_COGridControl, SERVICE_NAME);

            m_COGridDriver.TypeAheadEnabled = true;
            this.m_COGridControl.Tag = m_COGridDriver;
            this.m_COGridDriver.SelectionSet = m_COSelectionSet;
            this.m_COGridDriver.UpdateDockedPropertiesGrid = true;

            if (m_COGridDriver.Customizer != null) this.m_COGridDriver.Customizer.DefaultCapabilities |= Capability.AllowMultiColumnFilter;

            //Event Handling
            this.m_COGridDriver.DeleteRequested += m_COGridDriver_DeleteRequested;
            this.m_COGridDriver.SelectionChanged += m_COGridDriver_SelectionChanged;
            this.m_COGridDriver.FocusChanged += m_COGridDriver_FocusChanged;
            this.m_COGridDriver.PopulateComplete += m_COGridDriver_PopulateComplete;

            this.m_COGridControl.MouseDown += m_COGridControl_MouseDown;
            this.m_COGridControl.DoubleClick += m_COGridControl_DoubleClick;

            this.Load += COMasterControl_Load;

            // The grid's default double-click command is turned off; m_COGridControl_DoubleClick
            // runs the view command instead.
            this.m_COGridDriver.ExecuteDefaultCommandOnDblClk = false;

            // This control is passed as the page loader, so each page request the pager makes is
            // served by LoadPage.
            m_pager.Initialize(this.m_COGridDriver, this, this.m_messageBar);
			this.m_gridPagerControl.Initialize(this.m_pager);
			this.m_pager.FirstPageLoaded += m_pager_FirstPageLoaded;
			this.m_pager.PageLoadCancelled += m_pager_PageLoadCancelled;

            // Static event subscription; the handler clears the recorded focus and selection state
            // when the current connection is released.
            Autodesk.DataManagement.Client.Framework.Vault.Library.ConnectionManager.ConnectionReleased += ConnectionManager_ConnectionReleased;
		}

        /// <summary>
        /// Runs once from Load and again on every theme change; the modern grid look is used only
        /// with the default theme.
        /// </summary>
        private void SetTheme(object sender, EventArgs e)
        {
            this.m_COGridDriver.UseModernUI = WinFormsTheme.Instance.IsDefault;
            WinFormsTheme.Instance.ApplyTheme(this.m_COGridControl);
        }

		private QuickFindManager           m_quickFindManager = new QuickFindManager();
		TitleBarFilterControl              m_titleBarFilter = new TitleBarFilterControl();
		/// <summary>
		/// Field initializers run before the constructor body, so the pager and quick-find manager
		/// already exist when the constructor initializes them.
		/// </summary>
		private GridPageController         m_pager = new GridPageController();

		#region QuickFind / TitleBarFilter Event handling

		/// <summary>
		/// Example: A, B and C were selected and the first page holds only A and B, so C is
		/// appended and the grid applied, letting the restore reselect all three. When the search
		/// may have narrowed, nothing is appended. In both cases the flag is reset for the next
		/// load.
		/// </summary>
		void m_pager_FirstPageLoaded(object sender, GridPageController.PageLoadedEventArgs e)
		{
			// Workaround to reselect items that were removed from the search results
			// after the subsequent page load
			if (!m_mayHaveLessSearchResults && m_selectionsBeforeDataChange != null && m_selectionsBeforeDataChange.Any())
			{
				IEnumerable<ChangeOrderExplorerObject> missingItemsInLastSearch = m_selectionsBeforeDataChange.Where(x => !m_COGridDriver.ContainsObject(x));
				if (missingItemsInLastSearch.Any())
				{
					m_COGridDriver.AddObjects(missingItemsInLastSearch.ToList());
					m_COGridDriver.Apply();
				}
			}
			m_mayHaveLessSearchResults = false;
		}

		/// <summary>
		/// Stops grid population. Only an error whose code is "303" is shown in the message bar and
		/// marked handled; every other cancellation is left to the pager.
		/// </summary>
		void m_pager_PageLoadCancelled(object sender, GridPageController.PageCancelledEventArgs e)
		{
			m_COGridDriver.CancelPopulate();
			if (e.Reason == GridPageController.PageCancelledReason.ErrorThrown && ExceptionParser.GetErrorCode(e.Exception) == "303")
			{
				m_messageBar.Message = ExceptionParser.GetMessage(e.Exception);
				m_messageBar.Image = FrameworkImages.GetImage(FrameworkImages.ImageIds16.Alert);
				e.Handled = true;
				m_messageBar.Show();
			}
			m_mayHaveLessSearchResults = false;
		}

		/// <summary>
		/// Quick find is set up here, once the title bar exists. The theme is applied once and then
		/// reapplied on each change.
		/// </summary>
		private void COMasterControl_Load(object sender, EventArgs e)
		{
			InitializeQuickSearchMananger();
			this.SetTheme(this, null);
			Autodesk.DataManagement.Client.Framework.Forms.SkinUtils.WinFormsTheme.Instance.OnApplyTheme += this.SetTheme;
		}

		private void InitializeQuickSearchMananger()
		{
			// Load and PopulateComplete both call this method, so the guard keeps initialization
			// to a single run.
			if (m_quickFindManager.Initialized) { return; }

			// Quick find is limited to properties of this entity class and offers three
			// definitions, looked up by system name.
			m_quickFindManager.Options.AllowedPropDefEntityClass = "CO";
			PropertyProvider pvr = ExplorerApp.PropertyManager.GetProviderCache(typeof(ChangeOrderExplorerObject));
			List<Request.Foundation.Currency.PropertyDefinition> defs = new List<Request.Foundation.Currency.PropertyDefinition>();
			defs.Add(pvr.Definitions["Number"]);
			defs.Add(pvr.Definitions["Title(Item,CO)"]);
			defs.Add(pvr.Definitions["Description(Item,CO)"]);
			m_quickFindManager.Initialize(m_titleBar, m_messageBar, Connectivity.Explorer.ChangeOrderFW.Resource.IDS_COMASTER_QUICKSEARCH_EMPTY,
				typeof(ChangeOrderExplorerObject), pvr, defs);
			m_quickFindManager.SearchStarted += m_quickFindManager_SearchStarted;
			m_quickFindManager.SearchCancelled += m_quickFindManager_SearchCancelled;
			// The filter control goes last on the title bar; Populate keeps it in step with the
			// customizer state.
			m_titleBar.InsertControl(m_titleBarFilter, TitleBar.EControlLocation.Last);
		}

		/// <summary>
		/// Cancelling drops the quick-find criteria, so LoadPage searches only by location and
		/// server filters.
		/// </summary>
		void m_quickFindManager_SearchCancelled(object sender, EventArgs e)
		{
			m_mayHaveLessSearchResults = false;
			m_quickFindSearchParams = null;
			Populate();
		}

		private void m_quickFindManager_SearchStarted(object sender, SearchEventArgs e)
		{
            SearchParameters parameters = e.SearchParameters;
			// With no earlier search, any non-empty condition string may narrow the results. With
			// an earlier search, the results may narrow unless the old parameters contain all of
			// the new conditions. Example: going from one condition to that condition plus another
			// sets the flag; dropping a condition does not.
			m_mayHaveLessSearchResults = (m_quickFindSearchParams == null)
				? parameters != null && parameters.ToSearchConditionString().Length > 0
				: !m_quickFindSearchParams.ContainAllSearchConditions(parameters);
			// Stored before Populate because LoadPage reads these parameters when the pager asks
			// for the page.
			m_quickFindSearchParams = parameters;
			Populate();
		}

		#endregion // QuickFind / TitleBarFilter Event handling

		#region Explorer Control members

		/// <summary>
		/// Required by IExplorerControl
		/// </summary>
		/// <param name="activatedObject"></param>
		public void Activate(IExplorerObject activatedObject)
		{
            PerformanceLoggingUtil.LogPerformanceMessage("COMasterControl_Activate");

            // A message left over from an earlier node or load is hidden before the new node is
            // shown.
            if (this.m_messageBar.Visible) this.m_messageBar.Hide();

			this.m_COMaster = activatedObject as COMaster;
			this.m_quickFindManager.Options.LocationContext = new LocationContext(this.m_COMaster);
			this.m_titleBar.Title = this.m_COMaster.DisplayName;

			//Object Driver
			this.m_COGridDriver.EnableDragDrop(this.m_COMaster, null);

			//Object Model
			m_CODataMgr = new ChangeOrderMgr();

			// The status-bar manager is created on the first activation only, then activated here
			// and deactivated in Deactivate on every cycle.
			if (this.m_objectCountStatusManager == null)
			{
				this.m_objectCountStatusManager = new ObjectCountStatusBarManager(ExplorerApp.Application.ExplorerForm.ExplorerStatusBar, m_COGridDriver, m_pager);
				this.m_objectCountStatusManager.ObjectTypeName = Resource.IDS_CHANGE_ORDERS_STATUS_BAR;
			}
			this.m_objectCountStatusManager.Activate();

			PropertyProvider pr = ExplorerApp.PropertyManager.GetProviderCache(typeof(ChangeOrderExplorerObject));
			m_quickFindManager.ResetViewProperties(pr);

			// Only clear the quick find search criteria on an activation or refresh to its home page
			m_quickFindManager.ClearSearchCriteria();
			m_quickFindSearchParams = null;

			// The handlers below are added after the first Populate and removed in Deactivate, so
			// Activate and Deactivate have to be called in pairs.
			Populate();

			ExplorerApp.Application.DataChange += Application_DataChange;
			ExplorerApp.Application.ExplorerForm.ViewStyleChanged += OnViewStyleChanged;
			this.m_COGridDriver.Customizer.ServerFilterChanged += this.OnServerFilterChanged;
		}


		/// <summary>
		/// Required by IExplorerControl
		/// </summary>
		public void Deactivate()
		{
			//Cleanup state
			this.m_objectCountStatusManager.Deactivate();
			ExplorerApp.Application.DataChange -= this.Application_DataChange;
			ExplorerApp.Application.ExplorerForm.ViewStyleChanged -= this.OnViewStyleChanged;
			this.m_COGridDriver.Customizer.ServerFilterChanged -= this.OnServerFilterChanged;
			this.m_COSelectionSet.Clear();

			//Cleanup all data

			if (this.m_CODataMgr != null)
			{
				this.m_CODataMgr.Clear();
			}
			this.m_CODataMgr = null;

			// The static instance is cleared along with the field; DataModel compares against that
			// instance's type.
			ChangeOrderMgr.Instance = null;
		}

		/// <summary>
		/// Refresh the control
		/// </summary>
		void IExplorerControl.Refresh()
		{
			// Records focus and selection, clears cached data, reloads property definitions, then
			// repopulates. An empty selection list is in place while Populate runs, and the
			// recorded selections are stored after it returns, for the restore that follows
			// population.
			using (new ControlCursorChanger(Cursors.WaitCursor, ExplorerApp.Application.ExplorerForm))
			{
				m_selectionsBeforeDataChange = new List<ChangeOrderExplorerObject>();

				List<ChangeOrderExplorerObject> selectedObjectsBefore = new List<ChangeOrderExplorerObject>();

				//Record the focus and selection information pre-refresh
				this.m_focusedBeforeDataChange = this.m_COGridDriver.GetFocusedObject();

				foreach (ChangeOrderExplorerObject currentObject in this.m_COSelectionSet.Selections)
				{
					selectedObjectsBefore.Add(currentObject);
				}

				if (this.m_CODataMgr != null)
				{
					this.m_CODataMgr.Clear();
				}

				// Force an update of the property definitions.
				PropertyProvider pvr = ExplorerApp.PropertyManager.GetProviderCache(typeof(ChangeOrderExplorerObject));
				if (pvr != null)
				{
					pvr.ReloadDefinitions();
				}

				Populate();

				m_selectionsBeforeDataChange = new List<ChangeOrderExplorerObject>(selectedObjectsBefore);
			}
		}

		/// <summary>
		/// Required by IExplorerControl
		/// </summary>
		public Connectivity.Explorer.Framework.ICustomizer Customizer
		{
			get { return m_COGridDriver.Customizer; }
		}

		/// <summary>
		/// Required by IExplorerControl
		/// </summary>
		public ExplorerSelectionSet SelectionSet
		{
			get
			{
				return this.m_COSelectionSet;
			}
		}

		/// <summary>
		/// Returns the ISelectionProvider interface.
		/// </summary>
		public Connectivity.Explorer.Framework.ISelectionProvider SelectionProvider
		{
			get { return this.m_COSelectionSet; }
		}

		/// <summary>
		/// Required by IExplorerControl
		/// </summary>
		public Control Control
		{
			get
			{
				return this;
			}
		}

		/// <summary>
		/// Set's the selection in the active control view
		/// </summary>
		/// <param name="selection"></param>
		/// <param name="callback"></param>
		public void SetSelection(IExplorerObject selection, SetSelectionCallback callback)
		{
			// An object missing from the grid is added and applied first, but only when it is a
			// change order, so that the driver can select it; other objects go straight to the
			// driver.
			if (!m_COGridDriver.ContainsObject(selection))
			{
				if (selection is Connectivity.Explorer.ChangeOrderObjects.ChangeOrderExplorerObject)
				{
					ArrayList objects = new ArrayList();
					objects.Add(selection);
					m_COGridDriver.AddObjects(objects);
					m_COGridDriver.Apply();
				}
			}

			m_COGridDriver.SetSelection(selection, callback);
		}

		/// <summary>
		/// Required by IExplorerControl
		/// </summary>
		public CommandProviderSet CommandProviders
		{
			get
			{
				return m_COGridDriver.DefaultProviderSet;
			}
		}

		/// <summary>
		/// Required by IExplorerControl
		/// </summary>
		/// <param name="dataModelType"></param>
		/// <returns></returns>
		public IExplorerDataModel DataModel(Type dataModelType)
		{
			// Returns the manager only when the requested type equals the runtime type of the
			// static instance; any other type gets null.
			if (ChangeOrderMgr.Instance.GetType() == dataModelType)
				return m_CODataMgr;

			return null;
		}

		/// <summary>
		/// Required by IExplorerControl
		/// </summary>
		/// <returns></returns>
		public IExplorerDataModel[] DataModels()
		{
			// Single-element array; the element is null after Deactivate.
			return new IExplorerDataModel[] { m_CODataMgr };
		}

		#endregion

		private ViewStyleManager ViewStyleManager { get { return ExplorerApp.ViewStyleManager; } }

		private void Populate()
		{
			try
			{
				// Selection stays locked during loading; PopulateComplete unlocks it when there is
				// something to restore or the grid is empty.
				this.m_COGridDriver.LockSelection();

				// Set icon and data
				m_titleBar.ImageFunc = () => FrameworkImages.GetImage(FrameworkImages.ImageIds16.SelectChangeOrderMasterIcon);
				m_titleBar.Title = this.m_COMaster.DisplayName;

				LocationContext context = new LocationContext(this.m_COMaster);
				// Context order: the style mapped to this location, then the active group's
				// default style, then SERVICE_NAME.
				ViewStyleManager.ViewStyleDefinition viewStyle = ViewStyleManager.GetLocationStyle(context.URI);

				if (viewStyle != null)
				{
					m_COGridDriver.Customizer.Context = viewStyle.ContextName;
				}
				else if (ViewStyleManager.ActiveGroup != null)
				{
					m_COGridDriver.Customizer.Context = ViewStyleManager.ActiveGroup.DefaultStyle.ContextName;
				}
				else
				{
					m_COGridDriver.Customizer.Context = SERVICE_NAME;
				}

				PropertyProvider pvr = ExplorerApp.PropertyManager.GetProviderCache(typeof(ChangeOrderExplorerObject));
				// Pages come back through LoadPage, and PopulateComplete and FirstPageLoaded run
				// once they arrive.
				m_pager.LoadFirstPage(pvr, null, true);
			}
			catch (Exception ex)
			{
				// Errors are shown rather than rethrown, so the title-bar filter below is still
				// updated.
				Library.ShowError(ex);
			}
			m_titleBarFilter.SetFilter(Customizer.State);
		}

		/// <summary>
		/// Matching is by change order Id rather than by reference, so objects recorded before a
		/// reload still find their new rows. Example: the list holds Ids 7 then 3, and the grid has
		/// Id 3 at row 1 and Id 7 at row 4. Both rows are selected, and row 4, matched first, is
		/// scrolled into view. Returns true if any row matched.
		/// </summary>
		private bool SetSelection(List<ChangeOrderExplorerObject> selections)
		{
            bool result = false;
            int selectedRowIndex = -1;
            List<ChangeOrderExplorerObject> selectionList = new List<ChangeOrderExplorerObject>();

            int numRows = this.m_COGridView.DataRowCount;
            this.m_COGridView.ClearSelection();               

            foreach (ChangeOrderExplorerObject co in selections)
			{
				for (int i = 0; i < numRows; ++i)
				{
					ChangeOrderExplorerObject row = m_COGridDriver.GetRowExplorerObject(i) as ChangeOrderExplorerObject;
					if (row != null && row.ChangeOrder.Id == co.ChangeOrder.Id)
					{
						this.m_COGridView.SelectRow(i);

						selectionList.Add(row);
						if (selectedRowIndex == -1)
							selectedRowIndex = i;

						result = true;
						break;
					}
				}
			}

			// Scrolls only when the first matched row is not fully visible.
			if (selectedRowIndex != -1)
				if (m_COGridView.IsRowVisible(selectedRowIndex) != RowVisibleState.Visible)
					m_COGridView.MakeRowVisible(selectedRowIndex, false);

            // m_selectedRows is replaced only when at least one row matched; otherwise it keeps
            // its earlier value.
            if (result) m_selectedRows = selectionList;
			return result;
		}

		private void UpdateStatusBar()
		{
			int nSelected = this.m_COGridDriver.GetSelectedObjects().Count;
			// The resource format gets the running total and the selected count.
			string statusBarMessage = string.Format(Connectivity.Explorer.ChangeOrderFW.Resource.IDS_STATUSBAR,
				this.m_COTotal,
				nSelected.ToString());

			ExplorerApp.Application.ExplorerForm.ExplorerStatusBar.Panels.View.Text = statusBarMessage;
		}

		/// <summary>
		/// Applies the change list to the existing rows instead of repopulating. Added or removed
		/// change orders that carry LinkInfo are ignored, but updates are applied to all change
		/// orders. Example: total 10 with two additions and one removal gives 11.
		/// </summary>
		private void Application_DataChange(object sender, DataChangeEventArgs args)
		{

			m_selectedRows = null;
			m_selectionsBeforeDataChange = new List<ChangeOrderExplorerObject>();

			List<ChangeOrderExplorerObject> selectedObjectsBefore = new List<ChangeOrderExplorerObject>();

			//Record the focus and selection information pre-refresh
			this.m_focusedBeforeDataChange = this.m_COGridDriver.GetFocusedObject();

			foreach (ChangeOrderExplorerObject currentObject in this.m_COSelectionSet.Selections)
			{
				selectedObjectsBefore.Add(currentObject);
			}

			//Additions
			ArrayList arAdded = new ArrayList();
			ArrayList arDeleted = new ArrayList();

			foreach (Connectivity.Explorer.Framework.ExplorerChangeList.AddContext addingContext in args.ChangeList.Additions)
			{
				ChangeOrderExplorerObject changeOrder = addingContext.Object as ChangeOrderExplorerObject;

				// Handle add if not a linked CO.
				if (changeOrder != null && changeOrder.ChangeOrder.LinkInfo == null)
				{
					arAdded.Add(changeOrder);
				}
			}

			//Removals
			foreach (Connectivity.Explorer.Framework.ExplorerChangeList.RemoveContext removalContext in args.ChangeList.Removals)
			{
				ChangeOrderExplorerObject co = removalContext.Object as ChangeOrderExplorerObject;

				// Handle removal if not a linked CO
				if (co != null && co.ChangeOrder.LinkInfo == null)
				{
					arDeleted.Add(co);
					// Removed objects are dropped from the recorded selection, so they are not
					// reselected later.
					selectedObjectsBefore.Remove(co);
				}
			}

			//Updates
			foreach (Connectivity.Explorer.Framework.ExplorerChangeList.UpdateContext updateContext in args.ChangeList.Updates)
			{
				ChangeOrderExplorerObject co = updateContext.Object as ChangeOrderExplorerObject;

				if (co != null)
				{
					//Get any updates in the change order
					m_CODataMgr.UpdateDataMgr(co.ChangeOrder);

					m_COGridDriver.UpdateObject(co);
				}
			}

			//Add Additions
			if (arAdded.Count > 0)
			{
				m_COGridDriver.AddObjects(arAdded);
				this.m_COTotal += arAdded.Count;
			}

			//Remove Deletions
			foreach (ChangeOrderExplorerObject co in arDeleted)
			{
				m_COGridDriver.DeleteObject(co);
			}
			this.m_COTotal -= arDeleted.Count;

			//Apply all
			m_COGridDriver.Apply();

			// Stored last, so the recorded selection already excludes removed objects.
			m_selectionsBeforeDataChange = new List<ChangeOrderExplorerObject>(selectedObjectsBefore);
		}

		#region Server Filtering Code

		/// <summary>
		/// Handles the server filter changed event.  
		/// </summary>
		/// <param name="grid"></param>
		protected void OnServerFilterChanged(GridState grid)
		{
			// Server filters are part of the search built in LoadPage, so a change needs a fresh
			// first page.
			Populate();
		}

		#endregion

        // When the view style setting changes, refresh our state so that we get the columns for this node's style.
		private void OnViewStyleChanged(object sender, ViewStyleChangedEventArgs e)
		{
			if (this.m_COGridDriver != null && this.m_COMaster != null)
			{
				LocationContext context = new LocationContext(this.m_COMaster);
				ViewStyleManager.ViewStyleDefinition viewStyle = ViewStyleManager.GetLocationStyle(context.URI);

				// If no matching view style exists we always repopulate.  Otherwise, check to see if our particular style was changed.
				if (viewStyle == null || e.ChangedViewStyles.Contains(viewStyle))
				{
					Populate();
				}
			}
		}

		/// <summary>
		/// Handles the Delete Requested event triggered by the grid driver.
		/// If the command is overridden, the default behavior is not performed.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void m_COGridDriver_DeleteRequested(object sender, EventArgs e)
		{
			// The default delete runs only when a "CO.Delete" command is configured and its
			// override style is not Type2; with no configured command, nothing happens.
			Connectivity.Explorer.Framework.CommandConfiguration.Command definedCommand = VaultExplorerAppBase.Instance.CommandConfiguration.FindCommand("CO.Delete");
			if ((definedCommand != null) && (definedCommand.Override != Connectivity.Explorer.Framework.CommandConfiguration.Command.EOverrideStyle.Type2))
			{
				// The default behavior is to delete selected objects.
				new DeleteCOCommand().Execute();
			}
		}


		private void m_COGridDriver_SelectionChanged(object sender, GridDriver.SelectionChangedEventArgs e)
		{
			PerformanceLoggingUtil.LogPerformanceMessage("COMasterControl_COGridDriver_SelectionChanged");

			// The list is replaced before the guard, so a nested call clears it and then returns.
			m_selectedRows = new List<ChangeOrderExplorerObject>();
			if (m_bSelecting) return;
			m_bSelecting = true;
			// The current grid selection is copied into both recorded lists; with nothing
			// selected, the previous recorded selections are kept.
			if (this.m_COGridDriver.GetSelectedObjects().Count > 0)
			{
				m_selectionsBeforeDataChange = new List<ChangeOrderExplorerObject>();
				foreach (ChangeOrderExplorerObject co in m_COGridDriver.GetSelectedObjects())
				{
					m_selectionsBeforeDataChange.Add(co);
					m_selectedRows.Add(co);
				}
                var firstSelected = this.m_COGridDriver.GetSelectedObjects()[0] as ChangeOrderExplorerObject;
                this.m_selectionsBeforeDataChange.Add(firstSelected);
            }
			UpdateStatusBar();
			m_bSelecting = false;
		}

		private void m_COGridDriver_FocusChanged(GridDriver sender, object o)
		{

		}


		/// <summary>
		/// Gives us a chance to update the selection after a populate and a call to the apply handler for the grid driver
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void m_COGridDriver_PopulateComplete(object sender, EventArgs e)
		{
			try
			{
				// The recorded focus is restored. When there is none, the current focus is
				// recorded instead, and with no recorded selections it becomes the one selection
				// to restore. Example: first load with row X focused and nothing recorded, so X is
				// reselected.
				if (this.m_focusedBeforeDataChange != null)
				{
					this.m_COGridDriver.SetFocus(this.m_focusedBeforeDataChange);
				}
				else
				{
					this.m_focusedBeforeDataChange = m_COGridDriver.GetFocusedObject();
					if (m_selectionsBeforeDataChange == null && m_focusedBeforeDataChange != null)
					{
						m_selectionsBeforeDataChange = new List<ChangeOrderExplorerObject>();
						m_selectionsBeforeDataChange.Add(m_focusedBeforeDataChange as ChangeOrderExplorerObject);
					}
				}

				if (m_selectionsBeforeDataChange != null && this.m_selectionsBeforeDataChange.Count > 0)
				{
					// this is lock selection and will prevent us getting locked selections.
					this.m_COGridDriver.UnlockSelection();
					this.SetSelection(this.m_selectionsBeforeDataChange);
				}
				if ((m_focusedBeforeDataChange == null) && (this.m_COGridDriver.GetObjects().Count == 0))
				{
					// this is intended to leave lock selection on if we have something to select and nothing to focus on
					this.m_COGridDriver.UnlockSelection();
				}

				// Population can finish before Load has set up quick find, so it is initialized
				// here in that case.
				if (!m_quickFindManager.Initialized)
				{
					InitializeQuickSearchMananger();
				}
				// Quick find is told that its search has finished.
				m_quickFindManager.SearchCompleted();

				UpdateStatusBar();

                PerformanceLoggingUtil.LogPerformanceMessage("COMasterControl_PopulateComplete_Finished");
			}
			catch (Exception ex)
			{
				// If restoring fails, the error is shown and the shared selection set is emptied.
				Library.ShowError(ex);
				m_COSelectionSet.Clear();
			}
		}

		/// <summary>
		/// Handles the connection released event by clearing explorer state that was tied to the previous connection.
		/// </summary>
		private void ConnectionManager_ConnectionReleased(object sender, ConnectionEventArgs e)
		{
			// workaround for documents remaining in the selection set after logging out
			if (Connectivity.Application.VaultBase.ConnectionManager.Instance.Connection == e.Connection)
			{
				this.m_selectedRows = null;
				this.m_selectionsBeforeDataChange = null;
				this.m_focusedBeforeDataChange = null;
			}
		}

		#region Component Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
        {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(COMasterControl));
            this.m_titleBar = new Connectivity.Explorer.Framework.TitleBar();
            this.m_gridPagerControl = new Connectivity.Explorer.Framework.GridPagerControl();
            this.m_messageBar = new Connectivity.Common.PopupMessageBarThemed();
            this.m_COGridControl = new DevExpress.XtraGrid.GridControl();
            this.m_COGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            ((System.ComponentModel.ISupportInitialize)(this.m_COGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_COGridView)).BeginInit();
            this.SuspendLayout();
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
            this.m_messageBar.ResizeParent = false;
            this.m_messageBar.ToolTip = null;
            // 
            // m_COGridControl
            // 
            resources.ApplyResources(this.m_COGridControl, "m_COGridControl");
            // 
            // m_COGridControl.EmbeddedNavigator
            // 
            this.m_COGridControl.EmbeddedNavigator.Name = "";
            this.m_COGridControl.MainView = this.m_COGridView;
            this.m_COGridControl.Name = "m_COGridControl";
            this.m_COGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.m_COGridView});
            // 
            // m_COGridView
            // 
            this.m_COGridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.m_COGridView.GridControl = this.m_COGridControl;
            resources.ApplyResources(this.m_COGridView, "m_COGridView");
            this.m_COGridView.Name = "m_COGridView";
            this.m_COGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.m_COGridView.OptionsSelection.MultiSelect = true;
            this.m_COGridView.OptionsView.ShowGroupPanel = false;
            // 
            // COMasterControl
            // 
            this.Controls.Add(this.m_COGridControl);
            this.Controls.Add(this.m_messageBar);
            this.Controls.Add(this.m_gridPagerControl);
            this.Controls.Add(this.m_titleBar);
            this.Name = "COMasterControl";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.m_COGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_COGridView)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion

		private void m_COGridControl_DoubleClick(object sender, EventArgs e)
		{
			// Double-clicks on column headers are ignored, using the hit info stored by the
			// preceding mouse-down.
			if (m_gridHitInfo.InColumnPanel) return;

			// We only want to do this if something is on the selection.
			if (m_COSelectionSet.ActiveSelection != null)
			{
				// Runs only when there is an active selection; it replaces the grid's disabled
				// default double-click command.
				ViewRespondCommand cCommand = new ViewRespondCommand();
				cCommand.Execute();
			}
		}

		private void m_COGridControl_MouseDown(object sender, MouseEventArgs e)
		{
			Point p = new Point(e.X, e.Y);
			// Hit info is computed on every mouse-down so the double-click handler can check where
			// the click landed.
			m_gridHitInfo = m_COGridView.CalcHitInfo(p);
		}

		public string GetHotCellToolTip(IExplorerObject explorerObject, Request.Foundation.Currency.PropertyDefinition propDef, object currentValue, string currentToolTip)
		{
			string newToolTip = currentToolTip;

			// For the NumFileAttachments property, append "Ctrl-Click to view Attached Files".
			if ((propDef.SystemName == "NumFileAttachments") &&
				 (currentValue != null) &&
				 (int.Parse(currentValue.ToString()) > 0))
			{
				newToolTip = newToolTip + "\n" + Resource.IDS_ATTACHMENT_CTRL_CLICK;
			}

			return newToolTip;
		}

		public bool IsHotCell(IExplorerObject row, Request.Foundation.Currency.PropertyDefinition propDef, object currentValue)
		{
			bool isHotCell = false;
			// Only an attachment count above zero makes the cell hot.
			if ((propDef.SystemName == "NumFileAttachments") &&
				 (currentValue != null) &&
				 (int.Parse(currentValue.ToString()) > 0))
			{
				isHotCell = true;
			}

			return isHotCell;
		}

		public void OnHotCellClicked(IExplorerObject row, Request.Foundation.Currency.PropertyDefinition propDef, object currentValue, bool shiftKeyDown)
		{
		}

		public IList<IExplorerObject> LoadPage(GridPageController.PageContext context, out string resultBookmark, out int totalRowCount, out Request.Foundation.Currency.IndexingStatus indexingStatus, out int numRestrictedObjects)
		{
			SearchParameters parms;
			// Starts from SearchParameters built from the stored quick-find parameters, or empty
			// ones when quick find is inactive.
			if (this.m_quickFindSearchParams != null)
			{
				parms = new SearchParameters(this.m_quickFindSearchParams);
			}
			else
			{
				parms = new SearchParameters();
			}
			// The master's location is always added, which keeps each page within this node.
			parms.Locations.Add(new LocationContext(this.m_COMaster));

			// Server filters are added only when the customizer has any.
			if (this.m_COGridDriver.Customizer.State.ServerFilters.Count != 0)
			{
				parms.AddConditions(this.m_COGridDriver.Customizer.State.ServerFilters, false);
			}

			// Use search parameters.
			SearchData searchData = new SearchData(parms);

			//Perform search on the change order objects
			PropertyProvider pvr = ExplorerApp.PropertyManager.GetProviderCache(typeof(ChangeOrderExplorerObject));
			// The search provider fills the page and every out value for the pager, including the
			// bookmark for the next page and the total row count.
			return pvr.SearchProvider.Search(searchData, context, out resultBookmark, out totalRowCount, out indexingStatus, out numRestrictedObjects);
		}
	}
}
