using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework;
using Autodesk.DataManagement.Client.Framework.Forms;
using Connectivity.Common;
using Connectivity.Common.Utils;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Foundation;
using Connectivity.Explorer.Framework;
using Connectivity.Services.Item;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraPrinting;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.ViewInfo;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Connectivity.Explorer.Item
{
	public partial class ItemRevBomControl : UserControl, IExportable, Connectivity.Explorer.Framework.IPropertyEditor, IExplorerControl, ActiveControlObject, IPasteProvider, ICommandPlugin, ICustomExpandAll
	{
		public static string OverrideContextName = "BomControl";

		#region BomActionArgs Class

		/// <summary>
		/// Carries the effective revision that has just been selected.
		/// </summary>
		public class SelectedRevisionChangedEventArgs : EventArgs
		{
			public SelectedRevisionChangedEventArgs(BOMEffectiveRevision effRev)
			{
				BOMEffectiveRevision = effRev;
			}

			public BOMEffectiveRevision BOMEffectiveRevision { get; private set; }
		}

		#endregion // BomActionArgs Class

		#region Expand Class

		/// <summary>
		/// Store data needed to set the tree state after refresh
		/// </summary>
		private class ExpandRequestArgs
		{
			public ExpandRequestArgs(List<long> nodeToExpandKeys, bool expandAll, int topVisibleNodeIndex)
			{
				// The keys are copied, so the caller can change its list after the request is
				// made.
				NodeToExpandKeys = new List<long>(nodeToExpandKeys);
				ExpandAll = expandAll;
				TopVisibleNodeIndex = topVisibleNodeIndex;
			}

			public List<long> NodeToExpandKeys { get; private set; }

			public int TopVisibleNodeIndex { get; private set; }

			public bool ExpandAll { get; private set; }
		}

		private class ExpandResults
		{
			public ExpandResults(List<long> nodeToExpandKeys, bool expandAll, int topVisibleNodeIndex)
			{
				// Unlike ExpandRequestArgs, the list is kept by reference, not copied.
				NodeToExpandKeys = nodeToExpandKeys;
				ExpandAll = expandAll;
				TopVisibleNodeIndex = topVisibleNodeIndex;
			}

			public List<long> NodeToExpandKeys { get; private set; }

			public bool ExpandAll { get; private set; }

			public int TopVisibleNodeIndex { get; private set; }
		}

		#endregion // Expand Class

		#region BomView Classes

		/// <summary>
		/// Abstract base class for BomViews
		/// </summary>
		protected abstract class BaseBomView
		{
			protected ItemRevBomControl m_control;

			private string m_displayName;
			private bool m_activated;
			private Image m_image;

			public BaseBomView(ItemRevBomControl control)
			{
				m_control = control;
				m_displayName = string.Empty;
			}

			/// <summary>
			/// Name value used for UI
			/// </summary>
			public string DisplayName
			{
				get { return m_displayName; }
				set { m_displayName = value; }
			}

			/// <summary>
			/// The BomUIMgr for the underlying driving control
			/// </summary>
			public BomUIMgr BomUIMgr
			{
				get
				{
					if (m_control == null)
						return null;

					return m_control.m_bomUIMgr;
				}
			}

			/// <summary>
			/// Indicates whether this view has been activated by the driving control
			/// </summary>
			public bool IsActivated
			{
				get { return m_activated; }
			}

			public override string ToString()
			{
				return DisplayName;
			}

			/// <summary>
			/// Base implementation guards against impropper activation of this view.
			/// Sub-classes should implement DoActivate() for all their activation logic.
			/// </summary>
			public void Activate()
			{
				if (m_control == null)
					return;

				using (new CurrentCursorChanger(Cursors.WaitCursor))
				{
					DoActivate();

					// After DoActivate regenerates the tree or flat list, the comparison is
					// applied again to the new data, using the stored compare iteration, date and
					// type.
					if (m_control.CompareMode)
					{
						ItemRevision itemRev = m_control.m_itemDataMgr.GetItemRevisionByIterationID(m_control.m_currentCompareToItemIterationId);
						m_control.SetCompareToItemRev(itemRev, m_control.m_compareDate, m_control.m_compareType);
					}
				}
			}

			/// <summary>
			/// Base implementation guards against impropper population of this view.  Sub-classes should
			/// also call this methd to ensure they the proper sate it set.
			/// Sub-classes should implement DoActivate() for all their activation logic.
			/// </summary>
			public void Populate()
			{
				// The view is marked activated before population runs, so it stays marked even if
				// DoPopulate returns early. Reset is the only way to clear it.
				m_activated = true;

				DoPopulate();

				// Read-only, preview and compare modes, and showing reference designators, all
				// turn drag and drop off. Edit and new modes turn it on. Any other mode leaves the
				// current drag-drop state as it was.
				if (m_control.m_showRefDes || m_control.m_mode == ComponentMode.OPEN_READONLY_MODE ||
					m_control.m_mode == ComponentMode.PREVIEW_MODE || m_control.CompareMode)
				{
					m_control.m_itemsTreeListOptions.DisableDragDrop();
				}
				else if (m_control.m_mode.IsEditOrNewMode())
				{
					m_control.m_itemsTreeListOptions.EnableDragDrop();
				}
			}

			/// <summary>
			/// Virtual call to sub-classes to perform view specific population
			/// </summary>
			protected virtual void DoPopulate()
			{
			}

			/// <summary>
			/// Indicates to the base implementation that this view has been deactivated,
			/// allowing activation to be performed again if necessary.
			/// </summary>
			public void Reset()
			{
				m_activated = false;
			}

			/// <summary>
			/// Used to perform any neccessary activation in sub classes
			/// </summary>
			protected virtual void DoActivate()
			{
			}

			/// <summary>
			/// Image to display in comboBox
			/// </summary>
			public Image Image
			{
				get { return m_image; }
				set { m_image = value; }
			}
		}

		/// <summary>
		/// Concrete implementation of a TreeView
		/// </summary>
		protected class TreeBomView : BaseBomView
		{
			public TreeBomView(ItemRevBomControl control)
			 :  base(control)
			{
				DisplayName = Resource.IDS_MULTI_LEVEL_NAME;
			}

			protected override void DoActivate()
			{
				if (m_control == null || BomUIMgr == null)
					return;

				BomUIMgr.ShowRefDes = false;
				BomUIMgr.GenerateTree(true);
				m_control.LockBomViewFilterToOnRows = false;
				m_control.loadOnOffFilterPreference();
			}

			/// <summary>
			/// Concrete implementation of the population of the TreeList
			/// </summary>
			protected override void DoPopulate()
			{
				if (m_control != null && BomUIMgr != null)
					m_control.PopulateTree();

				UpdateUI();
			}

			/// <summary>
			/// Performs any necessary UI updates when TreeBomView is activated
			/// </summary>
			private void UpdateUI()
			{
				// Need to toggle visible before enabled to get the treelist enabled state
				// when we activate.
				m_control.TreeList.Visible = false;
				// The visible toggle has to come before setting Enabled, so the tree list comes
				// back in the enabled state.
				m_control.TreeList.Visible = true;
				m_control.TreeList.Enabled = true;

				m_control.m_ItemRevBomGridControl.Visible = false;
				m_control.m_ItemRevBomGridControl.Enabled = false;

				m_control.CanShowRefDesignators = false; // Not supported by tree view
				m_control.ShowRefDesignators = false; // Not supported by tree view
			}
		}

		/// <summary>
		/// Abstract base concrete implementation of a GridList
		/// </summary>
		protected class ListBomView : BaseBomView
		{
			public ListBomView(ItemRevBomControl control)
				: base(control)
			{
			}

			protected List<IExplorerObject> GetGridDataSource()
			{
				Dictionary<string, List<IExplorerObject>> indentedDataUIObjList = null;

				if (m_control != null && BomUIMgr != null)
					indentedDataUIObjList = BomUIMgr.GetGridDataSource(false);

				// Get a copy of the list so we can manipulate it without affecting the master copy
				List<IExplorerObject> itemsList = new List<IExplorerObject>(indentedDataUIObjList.Count);

				foreach (List<IExplorerObject> levelItemsList in indentedDataUIObjList.Values)
				{
					itemsList.AddRange(levelItemsList);
				}
				return itemsList;
			}


			/// <summary>
			/// Applies options for grid; allows overriding of PropertyProvider.
			/// </summary>
			/// <param name="provider">Specifies a specific PropertyProvider to use instead of the Data Model's.</param>
			protected void ApplyOptions(PropertyProvider provider = null)
			{
				BomGridDriver dataProvider = m_control.m_itemsGridOptions;
				if (provider == null)
				{
					provider = m_control.m_dataModelGrid.PropertyProvider;
				}

				if (dataProvider != null && provider != null)
				{
					dataProvider.SetContext(provider, (string)null, true);

					List<IExplorerObject> itemsList = GetGridDataSource();

					List<IExplorerObject> portionsToCloak = new List<IExplorerObject>();
					// Both flags are cleared before every scan. showCloakedWarningBasedOnRowFilter
					// reads them, so stale values from an earlier population would show or hide
					// the warning wrongly.
					m_control.m_hasCloakedOffRows = false;
					m_control.m_hasCloakedOnRows = false;
					foreach (IExplorerObject item in itemsList)
					{
						ItemUIObject itemObject = item as ItemUIObject;
						if (itemObject.IsItemRevision)
						{
							if (itemObject.ItemRevision.ItemRevision.IsCloaked)
							{
								portionsToCloak.Add(item);
								if (itemObject.GetIsIncludedInBOM(m_control.m_itemDataMgr))
								{
									m_control.m_hasCloakedOnRows = true;
								}
								else
								{
									m_control.m_hasCloakedOffRows = true;
								}
							}
						}
						else if (itemObject.BOMComponent.BOMComponent.IsCloaked)
						{
							portionsToCloak.Add(item);
							m_control.m_hasCloakedOffRows = true;
						}
					}

					// Cloaked rows are removed only after the scan, because removing them inside
					// the foreach would change the list while it is being enumerated. The grid
					// therefore never receives them, and the warning stands in for the rows that
					// are missing.
					portionsToCloak.ForEach(item => itemsList.Remove(item));

					// The warning is decided here, before the grid is refilled. It depends only on
					// the flags set above and on the current on/off filter selection.
					m_control.showCloakedWarningBasedOnRowFilter();

					dataProvider.ClearObjects();
					dataProvider.AddObjects(itemsList);
					// Both lookup tables are taken from the driver after AddObjects, so they map
					// the rows that are actually shown, with cloaked rows left out.
					m_control.m_rowToItemUIObjLookupTable = dataProvider.RowsToExplorerObjects;
					m_control.m_itemUIObjToRowLookupTable = dataProvider.ExplorerObjectsToRows;

					dataProvider.Apply();
				}

				UpdateUI();
			}

			/// <summary>
			/// Performs any necessary UI updates when ListBomView is activated
			/// </summary>
			private void UpdateUI()
			{
				if (m_control.m_itemDataMgr != null)
				{
					m_control.CanShowRefDesignators = m_control.m_itemDataMgr.RefDesAvailable;

					if (!m_control.m_itemDataMgr.RefDesAvailable)
						m_control.ShowRefDesignators = false;
				}

				m_control.TreeList.Visible = false;
				m_control.TreeList.Enabled = false;

				m_control.m_ItemRevBomGridControl.Visible = true;
				m_control.m_ItemRevBomGridControl.Enabled = true;
			}
		}

		/// <summary>
		/// Concrete implementation of a GridList that shows single (file) level bom data
		/// </summary>
		protected class SingleListBomView : ListBomView
		{
			public SingleListBomView(ItemRevBomControl control)
				: base(control)
			{
				DisplayName = Resource.IDS_SINGLE_LEVEL_NAME;
			}

			/// <summary>
			/// Performs any necessary prework to activate this view
			/// </summary>
			protected override void DoActivate()
			{
				if (m_control == null || BomUIMgr == null)
					return;

				BomUIMgr.ShowRefDes = m_control.ShowRefDesignators;
				BomUIMgr.ShowSingleLevel = true;
				BomUIMgr.GenerateFlatlist();
				m_control.LockBomViewFilterToOnRows = false;
				m_control.loadOnOffFilterPreference();
			}

			/// <summary>
			/// Concrete implementation of the population of the GridList with all data
			/// </summary>
			protected override void DoPopulate()
			{
				// The grid data model and its context are set again on every population, before
				// the options are applied.
				m_control.m_dataModelGrid = ExplorerApp.Application.ExplorerTypeManager[typeof(ItemUIObject)] as ItemBomObjectType;
				m_control.m_dataModelGrid.Context = m_control.PersistentKeyGrid;
				ApplyOptions();
			}
		}

		/// <summary>
		/// Concrete implementation of a GridList that shows only items
		/// </summary>
		protected class PartsOnlyListBomView : ListBomView
		{
			public PartsOnlyListBomView(ItemRevBomControl control)
				: base(control)
			{
				DisplayName = Resource.IDS_PARTS_LIST_NAME;
			}

			/// <summary>
			/// Performs any necessary prework to activate this view
			/// </summary>
			protected override void DoActivate()
			{
				if (m_control == null || BomUIMgr == null)
					return;

				BomUIMgr.ShowRefDes = m_control.ShowRefDesignators;
				BomUIMgr.ShowSingleLevel = false;
				BomUIMgr.GenerateFlatlist();
				// The parts-only view forces the filter to on rows and does not load the saved
				// on/off preference, unlike the other two views.
				m_control.LockBomViewFilterToOnRows = true;
			}

			/// <summary>
			/// Concrete implementation of the population of the GridList with only items
			/// </summary>
			protected override void DoPopulate()
			{
				m_control.m_dataModelGrid = ExplorerApp.Application.ExplorerTypeManager[typeof(ItemUIObject)] as ItemBomObjectType;
				m_control.m_dataModelGrid.Context = m_control.PersistentKeyGrid;
				ApplyOptions(m_control.m_dataModelGrid.PartsOnlyPropertyProvider);
			}
		}
		#endregion // BomView Classes

		#region Enums

		/// <summary>
		/// Identifies supported BomViews so we can use it in a single grid view dropdown.
		/// </summary>
		protected enum BomViewType
		{
			/// <summary>
			/// These numeric values are explicit and must stay stable wherever they are stored or
			/// compared.
			/// </summary>
			AllItems = 0,
			NewItems = 1,
			UpdatedItems = 2,
		}

		/// <summary>
		/// Which rows the on/off filter shows.
		/// </summary>
		private enum OnOffRowFilterBehavior
		{
			/// <summary>
			/// The on/off filter combo box items hold these values and are cast back from
			/// item.Value.
			/// </summary>
			ShowAll = 0,
			ShowOnOnly = 1,
			ShowOffOnly = 2,
		}
		#endregion // Enums

		private class BomViewImageComboBoxItem : ImageComboBoxItem
		{
			public BomViewImageComboBoxItem(BaseBomView bomView, int imageIndex)
			{
				this.Value = bomView;
				this.Description = bomView.DisplayName;
				this.ImageIndex = imageIndex;
			}

			public BomViewImageComboBoxItem(BaseBomView bomView)
			{
				this.Value = bomView;
				this.Description = bomView.DisplayName;
			}
		}

		#region Methodss

		/// <summary>
		/// Makes sure value entered by user is valid date; if not set back to current date (last valid date)
		/// </summary>
		private void m_datePicker_Leave(object sender, EventArgs e)
		{
			if (!IsValidDate())
			{
				string csTitle = Resource.IDS_INVALID_DATE;
				string csMessage = Resource.IDS_INVALID_DATE_MESSAGE;
				Library.ShowError(csMessage, csTitle);
				// An invalid entry is replaced by the last date that passed validation, after the
				// error has been shown.
				m_datePicker.DateTime = m_currentSelectedValidatedDate;
			}
		}

		private bool IsDatePickerSetToToday()
		{
			string dateValue = m_datePicker.Text;
			return IsValueToday(dateValue);
		}

		private bool IsValueToday(string value)
		{
			// The text is trimmed and compared without regard to case against the localized
			// "Today" word, so " today " also matches.
			return (value.Trim().ToUpper() == Resource.IDS_BOM_DATE_TODAY.ToUpper());
		}

		private bool IsValidDate()
		{
			try
			{
				//if date picker value is "Today" no need to parse it as date since .Today is valid
				if (IsDatePickerSetToToday())
				{
					return true;
				}
				else
				{
					// Convert.ToDateTime throws on text it cannot parse, and the catch turns that
					// into false. A null EditValue converts to DateTime.MinValue without throwing.
					DateTime date = Convert.ToDateTime(m_datePicker.EditValue);
					return true;
				}
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Shut off custom drawing methods from the tree list and
		/// grid view. The name is a bit deceptive. Turn off.
		/// Likely turned off to enhance performance as bulk set of
		/// values will occur before turning back on
		/// </summary>
		public void SuppressDrawing()
		{
			if (m_itemsTreeListOptions != null)
				m_itemsTreeListOptions.DisconnectCustomDrawEvents();
		}

		/// <summary>
		/// Turn back on previously suppressed drawing functions
		/// </summary>
		/// <param name="invalidate"></param>
		public void ResumeDrawing(bool invalidate)
		{
			if (m_itemsTreeListOptions != null)
				m_itemsTreeListOptions.ReconnectCustomDrawEvents(invalidate);
		}
		#endregion

		#region Events
		protected virtual void m_onOffRowFilterComboBox_SelectedValueChanged(object sender, EventArgs e)
		{
			ImageComboBoxItem item = m_onOffRowFilterComboBox.SelectedItem as ImageComboBoxItem;
			OnOffRowFilterBehavior filterValue = (OnOffRowFilterBehavior)(item.Value);
			// The choice is not saved while the parts-only view is active, so its forced filter
			// never overwrites the user's saved preference.
			if (!(m_activeView is PartsOnlyListBomView))
			{
				// The preference is saved as the enum member name, for example "ShowOnOnly", not
				// as its number.
				Library.ApplicationPreferences.Set(ITEM_REV_BOM_CONTROL_CATEGORY, ON_OFF_FILTER_VALUE_PREFERENCE, filterValue.ToString());
			}
			m_ItemRevBomTreeList.FilterNodes();
			m_ItemRevBomGridView.RefreshData();
			showCloakedWarningBasedOnRowFilter();
		}

		private void showCloakedWarningBasedOnRowFilter()
		{
			ImageComboBoxItem item = m_onOffRowFilterComboBox.SelectedItem as ImageComboBoxItem;
			OnOffRowFilterBehavior filterValue = (OnOffRowFilterBehavior)(item.Value);
			ItemPreviewTabControl itemPreviewTabControl = Parent as ItemPreviewTabControl;
			// Outside an ItemPreviewTabControl there is no message area, so nothing is shown or
			// hidden.
			if (itemPreviewTabControl == null)
				return;
			// The warning shows only when hidden rows fall inside the current filter. With
			// ShowOffOnly it depends only on cloaked off rows, and with ShowAll on either kind.
			switch (filterValue)
			{
				case OnOffRowFilterBehavior.ShowAll:
					if (m_hasCloakedOffRows || m_hasCloakedOnRows)
					{
						itemPreviewTabControl.ShowPopupMsgControl();
					}
					else
					{
						itemPreviewTabControl.HidePopupMsgControl();
					}
					break;
				case OnOffRowFilterBehavior.ShowOffOnly:
					if (m_hasCloakedOffRows)
					{
						itemPreviewTabControl.ShowPopupMsgControl();
					}
					else
					{
						itemPreviewTabControl.HidePopupMsgControl();
					}
					break;
				case OnOffRowFilterBehavior.ShowOnOnly:
					if (m_hasCloakedOnRows)
					{
						itemPreviewTabControl.ShowPopupMsgControl();
					}
					else
					{
						itemPreviewTabControl.HidePopupMsgControl();
					}
					break;
				default:
					//This shouldn't happen...
					break;
			}
		}

		private void m_ItemRevBomTreeList_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
		{
			// save path for later use; this node is deleted when edit occurs and results saved
			// (java utility does an open and close)
			m_focusedNodePath = getNodePath(e.Node);
		}
		#endregion

		private void m_ItemRevBomTreeList_CustomDrawNodeCell(object sender, CustomDrawNodeCellEventArgs e)
		{
			// Cells are drawn in gray while the tree list is disabled, for example when the list
			// view is showing.
			if (!m_ItemRevBomTreeList.Enabled)
				e.Appearance.ForeColor = SystemColors.GrayText;
		}
	}

	public class ViewSelectionEventArgs : EventArgs
	{
		private ViewSelectType m_activeViewType;

		public ViewSelectionEventArgs(ViewSelectType viewType)
		{
			m_activeViewType = viewType;
		}

		public ViewSelectType ViewSelectionType
		{
			get { return m_activeViewType; }
		}

		public enum ViewSelectType
		{
			TreeView = 1,
			ListView = 2,
		}
	}

	public class BomSelectionEventArgs : EventArgs
	{
		private BomSelectionContext m_context;

		public BomSelectionEventArgs(BomSelectionContext context)
		{
			m_context = context;
		}

		public BomSelectionContext Context
		{
			get { return m_context; }
		}
	}

	public class BomSelectionChangedEventArgs : EventArgs
	{
		private List<BomSelectionContext> m_selection;

		public BomSelectionChangedEventArgs(List<BomSelectionContext> selection)
		{
			m_selection = selection;
		}

		public List<BomSelectionContext> Selection
		{
			get { return m_selection; }
		}
	}

	public class BomNavigationSetupArgs : EventArgs
	{
		private int m_numDiffs;
		private int m_currDiff;

		public BomNavigationSetupArgs(int numDiffs, int currDiff)
		{
			m_numDiffs = numDiffs;
			m_currDiff = currDiff;
		}

		public int NumDiffs
		{
			get { return m_numDiffs; }
		}

		public int CurrDiff
		{
			get { return m_currDiff; }
		}
	}

	public class BomNavigationMessageArgs : EventArgs
	{
		private ItemUIObject.ItemUIDiffStates m_state;

		public BomNavigationMessageArgs(ItemUIObject.ItemUIDiffStates state)
		{
			m_state = state;
		}

		public ItemUIObject.ItemUIDiffStates State
		{
			get { return m_state; }
		}
	}

	#region Sizing helpers

	/// <summary>
	/// A dropdown used in the item revision tab.
	/// This class adds sizing functionality and additional properties.
	/// </summary>
	/// <typeparam name="TDataRow">Data row used to populate the drop down.</typeparam>
	public class ItemRevisionGridDropDownControl<TDataRow> : GridLookUpEdit
	{
		/// <summary>
		/// A indicator to provide initial form sizing rather than always being the default value.
		/// </summary>
		private Boolean IsInitialCalcPopupFormSize = true;
		DevExpress.Utils.ToolTipController m_toolTip;
		/// <summary>
		/// The default width of the dropdown on popup.
		/// </summary>
		private int m_popupDefaultWidth = 350;

		/// <summary>
		/// The default constructor.
		/// </summary>
		public ItemRevisionGridDropDownControl()
		{
			//remove the gridview specific column layout persistence in a dropdown.
			Properties.NullText = string.Empty;
			Properties.View.OptionsCustomization.AllowColumnMoving = false;
			Properties.View.OptionsCustomization.AllowFilter = false;
			Properties.View.OptionsCustomization.AllowGroup = false;
			Properties.View.OptionsCustomization.AllowSort = false;
			Properties.View.OptionsMenu.EnableColumnMenu = false;

			//Add tooltiip
			m_toolTip = new DevExpress.Utils.ToolTipController();
			m_toolTip.AddClientControl(this);
			this.ToolTipController = m_toolTip;
		}


		/// <summary>
		/// Calcluate popup form size.
		/// Does the initial form size calculations.
		/// </summary>
		/// <returns>form size</returns>
		protected override Size CalcPopupFormSize()
		{
			if (PopupForm != null)
			{
				if (IsInitialCalcPopupFormSize)
				{
					// While the default width is positive, every calculation resets the popup to
					// that width, 350, with the height taken from the minimum size. The initial
					// flag is never cleared on this path, so a user's resize does not carry over
					// to the next popup.
					if (m_popupDefaultWidth > 0)
					{
						//use the user setting
						PopupForm.Size = new Size(m_popupDefaultWidth, Properties.PopupFormMinSize.Height);
					}
					else
					{
						//use the auto setting width from the grid.
						PopupForm.Size = Properties.PopupFormMinSize;
						// Only the auto-width path clears the flag, so after that later popups
						// keep their current size.
						IsInitialCalcPopupFormSize = false;
					}
				}
				return PopupForm.Size;
			}
			else
			{
				return base.CalcPopupFormSize();
			}
		}

		/// <summary>
		/// Occurs when the control size changes. Does nothing it also recalc popup form size and set it
		/// correctly in CalcPopupFormSize.
		/// </summary>
		/// <param name="e">The event id.</param>
		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);

			// recalc popup form size
			Properties.PopupFormMinSize = new Size(this.Width, 120);
		}

		/// <summary>
		/// Occurs when the edit value changes.
		/// </summary>
		protected override void OnEditValueChanged()
		{
			base.OnEditValueChanged();
			// The tooltip shows the selected row's ToString, and is empty when nothing is
			// selected.
			this.ToolTip = (this.EditValue == null) ? string.Empty : SelectedDataSource.ToString();
			//notify subscribers of SelectionChanged
			SelectionChanged?.Invoke(this, null);
		}

		/// <summary>
		/// Selection changed event.
		/// </summary>
		public event EventHandler SelectionChanged;

		/// <summary>
		/// Gets or sets the datasource for the dropdown.
		/// </summary>
		new public List<TDataRow> DataSource
		{
			// The as cast returns null if the data source was set to something that is not a
			// List<TDataRow>.
			get { return (this.Properties.DataSource == null) ? null : (this.Properties.DataSource as List<TDataRow>); }
			set { this.Properties.DataSource = value; }
		}

		/// <summary>
		/// Selects an object in the datasource and makes it the selected value.
		/// </summary>
		/// <param name="idx">Index o the object in the data source.</param>
		public void SelectDataSourceByIndex(int idx)
		{
			// Negative or out-of-range indexes, or a missing data source, are ignored, and the
			// current selection stays.
			if (idx < 0)
				return;

			List<TDataRow> ds = this.DataSource;

			if (ds == null || ds.Count <= idx)
				return;

			this.EditValue = ds[idx];
		}

		/// <summary>
		/// Gets the selected value as per the edit value.
		/// </summary>
		public TDataRow SelectedDataSource
		{
			// EditValue must be a TDataRow or null here. Any other type throws an
			// InvalidCastException.
			get { return (this.EditValue == null) ? default(TDataRow) : (TDataRow)this.EditValue; }
		}
	}

	#endregion
}
