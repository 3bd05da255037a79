/*
 * Shows an administrator a read-only grid of portal definitions from an AdminPortalViewModel, with
 * a toolbar to create, copy, edit and delete portals and a combo box that narrows the grid to one
 * data source. The constructor builds the controls, loads the view model's data source, caches it
 * in m_allPortals and binds either the whole list or a filtered copy to the grid. Focus changes in
 * the grid feed the focused portal into the mappings detail pane. Each toolbar command records a
 * usage event, opens EditPortalDialog or a confirmation dialog, then calls RefreshGridContent,
 * which reloads the list, reapplies the filter and restores focus by portal Id. GatherPRIRORIOData
 * separately walks the same data source to record usage waypoints.
 */
using Autodesk.DataManagement.Client.Framework.Forms;
using Autodesk.DataManagement.Client.Framework.Forms.Controls.Utils;
using Connectivity.Common;
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.Portal.Admin.ViewModel;
using Connectivity.Explorer.Portal.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Connectivity.Explorer.DocumentPS.Admin;

namespace Connectivity.Explorer.Portal.Admin
{
	/// <summary>
	/// Inherits m_helpProviderDialog and PersistLocation from XtraExplorerDialog, since
	/// InitializeComponent uses both without declaring them here.
	/// </summary>
	public class PortalManagementDialog : XtraExplorerDialog
	{
		/// <summary>
		/// Set once in the constructor and passed to every EditPortalDialog opened here, so edits,
		/// copies and deletions all go through the same view model.
		/// </summary>
		AdminPortalViewModel m_viewModel;
		/// <summary>
		/// Unfiltered cache of the view model's data source. It stays null until InitializeGrid
		/// runs and is re-read by RefreshGridContent after each command, so the filter always works
		/// on current data.
		/// </summary>
		List<PortalDefinition> m_allPortals;
		/// <summary>
		/// Built in code rather than in InitializeComponent and hosted in the toolbar. Its selected
		/// string drives FilterGridContent.
		/// </summary>
		CategoryComboBox m_DSProvidersComboBox;

		private IContainer components;
		private ToolStrip m_toolStrip;
		private ToolStripLabel m_toolStripLabel;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripButton m_editButton;
		private ToolStripSeparator toolStripSeparator2;
		private DevExpress.XtraEditors.SimpleButton m_btnClose;
		private DevExpress.XtraEditors.SimpleButton m_btnHelp;
		private TableLayoutPanel tableLayoutPanel1;
		private ToolStripButton m_newButton;
		private ToolStripButton m_copyButton;
		private ToolStripButton m_deleteButton;
		private DevExpress.XtraGrid.GridControl m_portalDefinitionsGridControl;
		private GridView m_portalDefinitionsGridView;
		private GridColumn m_nameColumn;
		private GridColumn m_descriptionColumn;
		private GridColumn m_vaultPathColumn;
		private GridColumn m_sharedRelativePathColumn;
		private GridColumn m_stateColumn;
		private MappingsDetailControl m_mappingsDetailControl;
		private GridColumn m_connectorNameColumn;

		public PortalManagementDialog(AdminPortalViewModel viewModel)
		{
			InitializeComponent();
			// Initialize runs before m_viewModel is set, so the SelectedIndex = 0 it triggers
			// reaches FilterGridContent while m_allPortals is still null and is skipped there.
			Initialize();
			m_viewModel = viewModel;
			m_viewModel.PopulateDataSource();

			// Thrown after the data source is populated and before the grid is bound, so a cloaked
			// folder leaves the dialog unbuilt.
			if (m_viewModel.IsDataCloaked())
			{
				throw new ApplicationException(Connectivity.Explorer.Portal.Resource.portalCloakedFolder);
			}

			// InitializeGrid must follow PopulateDataSource, because it copies the data source
			// into m_allPortals and performs the first real binding.
			InitializeGrid();
			SetControlsReadOnlyStyle();
			// Best fit runs after binding, so the column widths reflect the loaded rows.
			SetColumnsBestFit();
			SortGridData();
			SelectFirstRow();
			m_mappingsDetailControl.RefreshPeriodComboBoxValue();
		}

		/// <summary>
		/// Records one waypoint per portal, one per mapping and one per search criterion. For
		/// example, 2 portals with 3 mappings each and 1 criterion per mapping make 2 + 6 + 6 = 14
		/// calls. A null Mappings list counts as 0 and records nothing further.
		/// </summary>
		public void GatherPRIRORIOData()
		{
			// Iterates the view model's full data source, not the filtered grid list, so portals
			// hidden by the data-source filter are recorded too.
			foreach (var portalDef in m_viewModel.GetDataSource())
			{
				int mappedFolders = portalDef.Mappings != null ? portalDef.Mappings.Count:0;

				Dictionary<string, string> properties = new Dictionary<string, string>
				{
					{"PW.PI.Enabled", portalDef.Enabled.ToString()},
					{"PW.PI.MappingCount", mappedFolders.ToString()}
				};

				CommonApp.Instance.Services.Get<CIPService>().RecordCustomWaypoint("PortalWaypoint", properties, "PW.PortalInfo", false);

				if (portalDef.Mappings != null)
				{
					foreach (var mapping in portalDef.Mappings)
					{
						Dictionary<string, string> mappingProperties = new Dictionary<string, string>
						{
							{"MW.MI.ApplySubfolders", mapping.ApplySubfolders.ToString()},
							{"MW.MI.ActionType", mapping.Action.ToString()},
							{"MW.MI.SyncType", mapping.SyncMode.ToString()},
						};

						CommonApp.Instance.Services.Get<CIPService>().RecordCustomWaypoint("MappingWaypoint", mappingProperties, "MW.MappingInfo", false);

						// A mapping without SearchCriteria still gets its MappingWaypoint. Only
						// the per-criterion filter waypoints are skipped.
						if (mapping.SearchCriteria != null)
						{
							foreach ( var sc in mapping.SearchCriteria)
							{
								Dictionary<string, string> filterProperties = new Dictionary<string, string>
								{
									{"MFW.FI.PropertyName", sc.PropertyKey.ToString()},
								};

								CommonApp.Instance.Services.Get<CIPService>().RecordCustomWaypoint("MappingFilterWaypoint", filterProperties, "MFW.FilterInfo", false);
							}
						}
					}
				}
			}
		}

        private void Initialize()
		{
			Text = Connectivity.Explorer.Portal.Resource.pdAdminFormCaption;
			InitToolStrip();
			PopulateDatasourcesCombo();
		}

		private void InitToolStrip()
		{
			m_toolStrip.Renderer = new ThemedToolStripRendererWithoutBorder();
			m_newButton.Image = PortalImages.GetImage(PortalImages.ImageIds16.New);
			m_copyButton.Image = PortalImages.GetImage(PortalImages.ImageIds16.Copy);
			m_editButton.Image = PortalImages.GetImage(PortalImages.ImageIds16.Edit);
			m_deleteButton.Image = FrameworkImages.GetImage(FrameworkImages.ImageIds16.Delete);
		}

		private void PopulateDatasourcesCombo()
		{
			m_DSProvidersComboBox = new ThemedCategoryComboBox();
			m_DSProvidersComboBox.SelectedIndexChanged += m_DSProvidersComboBox_SelectedIndexChanged;
			ToolStripControlHost tsc = new ToolStripControlHost(m_DSProvidersComboBox);
			// Index 1 places the combo right after the toolbar label at index 0.
			m_toolStrip.Items.Insert(1, tsc);
			// Each drive name becomes one filter entry after the all entry. For example, two names
			// A and B give entries all, A and B at indexes 0 to 2.
			string[] driveNames = AutodeskDriveUtils.GetDriveNames();
			// Entry 0 is the "all data sources" item. FilterGridContent recognizes it only by
			// comparing its display string.
			m_DSProvidersComboBox.AddStringCategoryItem(Connectivity.Explorer.Portal.Resource.pdAllDataSourcesString);
			foreach (string connectorDisplayName in driveNames )
			{
				m_DSProvidersComboBox.AddStringCategoryItem(connectorDisplayName);
			}

			// The handler is attached above, so this assignment raises SelectedIndexChanged right
			// away.
			m_DSProvidersComboBox.SelectedIndex = 0;
		}

		/// <summary>
		/// Each change of data source rebinds the grid to the matching subset of the cached list.
		/// </summary>
		void m_DSProvidersComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			FilterGridContent();
		}

        private void InitializeGrid()
		{
			// Columns bind to PortalDefinition properties by name. The state column shows the
			// EnabledString text rather than the Enabled value.
			m_nameColumn.FieldName = "Name";
			m_vaultPathColumn.FieldName = "VaultPath";
			m_connectorNameColumn.FieldName = "ConnectorName";
			m_sharedRelativePathColumn.FieldName = "SharedRelativePath";
			m_stateColumn.FieldName = "EnabledString";
			// Filtering only starts working once this cache is filled, because FilterGridContent
			// does nothing while m_allPortals is null.
			m_allPortals = m_viewModel.GetDataSource();
			FilterGridContent();
		}

		private void SetControlsReadOnlyStyle()
		{
			m_mappingsDetailControl.SetGlobalReadOnlyMode();
		}

		private void SetColumnsBestFit()
		{
			m_portalDefinitionsGridView.BestFitColumns(true);
		}

		private void SelectFirstRow()
		{
			// When this moves the focus, FocusedRowChanged loads that portal into the detail pane.
			m_portalDefinitionsGridView.FocusedRowHandle = 0;
		}

		/// <summary>
		/// Sorting runs before SelectFirstRow, so handle 0 is the alphabetically first visible
		/// portal.
		/// </summary>
		private void SortGridData()
		{
			m_portalDefinitionsGridView.BeginSort();
            m_nameColumn.SortOrder = (SortOrder)DevExpress.Data.ColumnSortOrder.Ascending;
			// BeginSort and EndSort bracket the change, so the view sorts once, ascending by name.
			m_portalDefinitionsGridView.EndSort();
		}

		/// <summary>
		/// The dialog edits a clone. The grid is refreshed whatever the dialog returns and the
		/// portal is refocused by Id.
		/// </summary>
		private void EditPortal()
		{
			// The live grid object is kept while the dialog works on a clone, so its Id still
			// identifies the row when focus is restored.
			PortalDefinition selectedPortal = m_portalDefinitionsGridView.GetFocusedRow() as PortalDefinition;
			EditPortalDialog dialog = new EditPortalDialog(m_viewModel, EditPortalDialog.Mode.Edit, selectedPortal.DeepClone());
			dialog.ShowDialog();
			RefreshGridContent(selectedPortal);
		}

		private void m_DSProvidersComboBox_SelectedValueChanged(object sender, EventArgs e)
		{
			FilterGridContent();
		}

		private void m_btnHelp_Click(object sender, EventArgs e)
		{
			// Opens the help topic for this list by file name. This is separate from the
			// HelpKeyword that InitializeComponent sets for the form.
			ExplorerApp.Application.ShowHelp("ID_AdminPortalListHelp.htm", ExplorerApp.Application.HelpProductName);
		}

		private void m_newButton_Click(object sender, EventArgs e)
		{
			CommonApp.Instance.Services.Get<CIPService>().RecordCommandExecuted("VS.Portals.AllPortalsDlg.NewPortal", CommandContext.ToolBar);

			// The empty definition is handed to the dialog, which fills it in. Its Id is then used
			// to focus the new row.
			PortalDefinition newPortal = new PortalDefinition();
			Form dialog = new EditPortalDialog(m_viewModel, EditPortalDialog.Mode.New, newPortal);
			dialog.ShowDialog();
			// The grid is reloaded and refocused only when the dialog returns OK. Any other result
			// leaves the grid as it was.
			if (dialog.DialogResult == DialogResult.OK)
			{
				RefreshGridContent(newPortal);
			}
		}

		private void m_editButton_Click(object sender, EventArgs e)
		{
			CommonApp.Instance.Services.Get<CIPService>().RecordCommandExecuted("VS.Portals.AllPortalsDlg.EditPortal", CommandContext.ToolBar);

			// Edit, copy and delete act only when exactly one row is selected.
			if (m_portalDefinitionsGridView.SelectedRowsCount != 1)
			{
				return;
			}

			EditPortal();
		}

		private void m_deleteButton_Click(object sender, EventArgs e)
		{
			// Usage is recorded before the selection check, so the command counts even when
			// nothing is deleted. The same order is used for new, copy and edit.
			CommonApp.Instance.Services.Get<CIPService>().RecordCommandExecuted("VS.Portals.AllPortalsDlg.DeletePortal", CommandContext.ContextMenu);

			if (m_portalDefinitionsGridView.SelectedRowsCount != 1)
			{
				return;
			}

			PortalDefinition selectedPortal = m_portalDefinitionsGridView.GetFocusedRow() as PortalDefinition;
			DialogResult result = ShowDeleteConfirmationDialog(selectedPortal);
			// Only an explicit Yes deletes. No, Cancel and closing the dialog all leave the portal
			// in place.
			if (result != DialogResult.Yes)
			{
				return;
			}

			m_viewModel.DeletePortal(selectedPortal);
			// Passing null leaves focus wherever the grid puts it after reloading.
			RefreshGridContent(null);
		}

		private void m_copyButton_Click(object sender, EventArgs e)
		{
			CommonApp.Instance.Services.Get<CIPService>().RecordCommandExecuted("VS.Portals.AllPortalsDlg.CopyPortal", CommandContext.ToolBar);

			if (m_portalDefinitionsGridView.SelectedRowsCount != 1)
			{
				return;
			}

			PortalDefinition selectedPortal = m_portalDefinitionsGridView.GetFocusedRow() as PortalDefinition;

			// The copy gets fresh Ids and a prefixed name. Its mappings are registered with the
			// view model before the dialog opens.
			PortalDefinition newPortal = selectedPortal.DeepCloneUniqueIds();
			// For example, a portal named Site is shown as the copy prefix followed by Site.
			newPortal.Name = Connectivity.Explorer.Portal.Resource.peCopyOfPrefix + newPortal.Name;

			newPortal.Mappings.ForEach(m => m_viewModel.AddMapping(m, newPortal));

			Form copyDialog = new EditPortalDialog(m_viewModel, EditPortalDialog.Mode.Copy, newPortal);
			copyDialog.ShowDialog();
			// Only Cancel falls back to the source portal. Any other result refocuses the copy by
			// its new Id.
			if (copyDialog.DialogResult == DialogResult.Cancel)
			{
				// As this values may be changed insed Copy object 
				newPortal = selectedPortal;
			}

			RefreshGridContent(newPortal);
		}

		private void m_portalDefinitionsGridView_RowClick(object sender, RowClickEventArgs e)
		{
			// Only a double click opens the editor. Single clicks just move focus.
			if (e.Clicks != 2)
			{
				return;
			}

			EditPortal();
		}

		private void m_portalDefinitionsGridView_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
		{
			// Each focus change reloads the detail pane for the newly focused handle.
			SelectPortal(e.FocusedRowHandle);
		}

		private DialogResult ShowDeleteConfirmationDialog(PortalDefinition portal)
		{
			// A portal without mappings gets a plain message. Otherwise each mapped vault path is
			// listed with its action.
			if (!portal.Mappings.Any())
			{
				return Autodesk.DataManagement.Client.Framework.Forms.Library.ShowMessage(
					String.Format(Connectivity.Explorer.Portal.Resource.pdDeleteConfMessageNoMappings, portal.Name),
					Connectivity.Explorer.Portal.Resource.pdDeleteConfTitleNoMappings,
					Autodesk.DataManagement.Client.Framework.Forms.Currency.ButtonConfiguration.YesNoCancel);
			}

			// Capacity matches the mapping count. Each item pairs a mapping's vault path with its
			// action text, which the dialog shows in the two columns set below.
			ArrayList arrItems = new ArrayList(portal.Mappings.Count);
			foreach (MappingDefinition mapping in portal.Mappings)
			{
				arrItems.Add(new Connectivity.Explorer.Framework.RestrictionsDialog.RestrictionReasonPair(mapping.VaultPath, mapping.ActionString));
			}

			Connectivity.Explorer.Framework.RestrictionsDialog saveDlg = new Connectivity.Explorer.Framework.RestrictionsDialog(arrItems);
			// This list dialog offers only Yes and No, with no override, unlike the Yes/No/Cancel
			// message used for a portal without mappings.
			saveDlg.ItemsDisplay = true;
			saveDlg.HasOverride = false;
			saveDlg.Buttons = Connectivity.Explorer.Framework.RestrictionsDialog.ButtonConfiguration.YesNo;
			saveDlg.Type = Connectivity.Explorer.Framework.RestrictionsDialog.DialogType.DeleteDialog;
			saveDlg.SetMessagesExplicit(
				Connectivity.Explorer.Portal.Resource.pdDeleteConfTitleWMappings,
				String.Format(Connectivity.Explorer.Portal.Resource.pdDeleteConfMessageWMappings, portal.Name),
				Connectivity.Explorer.Portal.Resource.pdDeleteConfQuestionWMappings,
				Connectivity.Explorer.Portal.Resource.pdDeleteConfListWMappings);
			saveDlg.SetColumnHeadersExplicit(
				Connectivity.Explorer.Portal.Resource.pdDeleteConfMappedFoldersColumn,
				Connectivity.Explorer.Portal.Resource.pdDeleteConfMappedFoldersAction
				);

			// The result goes straight back to the delete handler, which acts only on Yes.
			return saveDlg.ShowDialog();
		}

		private void SelectPortal(int rowHandle)
		{
			// The as cast passes null to the detail pane when the row is not a PortalDefinition.
			var selectedPortal = m_portalDefinitionsGridView.GetRow(rowHandle) as PortalDefinition;
			m_mappingsDetailControl.SelectPortal(selectedPortal);
		}

		private void RefreshGridContent(PortalDefinition selectedPortal)
		{
			// Re-reads the view model's list so that additions and deletions made through it
			// appear in the grid.
			m_allPortals = m_viewModel.GetDataSource();
			FilterGridContent();
			if (m_portalDefinitionsGridView.RowCount > 0 && selectedPortal != null)
			{
				// DataSource is either the full List or the filtered List from
				// FilterGridContent; both implement IEnumerable<PortalDefinition>. The index found
				// is a data-source index, not a row handle.
				var indexPairs = m_portalDefinitionsGridControl.DataSource as IEnumerable<PortalDefinition>;
				var results = indexPairs
					.Select((p, i) => new { p, i })
					.Where(x => x.p.Id == selectedPortal.Id)
					.Select(x => x.i)
					.DefaultIfEmpty(-1)
					.First();

				// -1 means the portal is not in the current filter, for example one created for
				// another data source, so focus stays where it is.
				if (results != -1)
				{
					// The name sort makes row handles differ from list positions. For example, a
					// portal at list index 2 may show as row 0, so the index is mapped through
					// GetRowHandle.
					m_portalDefinitionsGridView.FocusedRowHandle = m_portalDefinitionsGridView.GetRowHandle(results);
				}
			}
			// Reloads the detail pane even when the focused handle is unchanged, because
			// FocusedRowChanged does not fire in that case but the row data may have changed.
			SelectPortal(m_portalDefinitionsGridView.FocusedRowHandle);
		}

		/// <summary>
		/// Returns early while m_allPortals is null, which always happens during construction
		/// before InitializeGrid loads the list.
		/// </summary>
		private void FilterGridContent()
		{
			if (m_allPortals == null) return;

			// The combo's current string is read on every call, so the filter always follows the
			// latest choice.
			string selConnectorName = m_DSProvidersComboBox.SelectedStringCategoryItem;
			if (selConnectorName == Connectivity.Explorer.Portal.Resource.pdAllDataSourcesString)
			{
				// Binds the cached list itself rather than a copy, so the grid shows the objects
				// GetDataSource returned.
				m_portalDefinitionsGridControl.DataSource = m_allPortals;
				return;
			}

			// Portals are kept when ConnectorName exactly equals the selected drive name.
			var resultList = m_allPortals.Where(p => p.ConnectorName == selConnectorName).ToList();
			m_portalDefinitionsGridControl.DataSource = resultList;
		}

		protected override void Dispose(bool disposing)
		{
			// The container is disposed only on an explicit Dispose call and only when it exists.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Creates the controls, applies localized resources and wires the toolbar, help and grid
		/// events. The data-source combo and the column field names are added afterwards by
		/// Initialize and InitializeGrid.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(PortalManagementDialog));
			m_toolStrip = new ToolStrip();
			m_toolStripLabel = new ToolStripLabel();
			toolStripSeparator1 = new ToolStripSeparator();
			m_newButton = new ToolStripButton();
			m_copyButton = new ToolStripButton();
			m_editButton = new ToolStripButton();
			toolStripSeparator2 = new ToolStripSeparator();
			m_deleteButton = new ToolStripButton();
			m_btnClose = new DevExpress.XtraEditors.SimpleButton();
			m_btnHelp = new DevExpress.XtraEditors.SimpleButton();
			tableLayoutPanel1 = new TableLayoutPanel();
			m_portalDefinitionsGridControl = new DevExpress.XtraGrid.GridControl();
			m_portalDefinitionsGridView = new GridView();
			m_nameColumn = new GridColumn();
			m_vaultPathColumn = new GridColumn();
			m_connectorNameColumn = new GridColumn();
			m_sharedRelativePathColumn = new GridColumn();
			m_stateColumn = new GridColumn();
			m_descriptionColumn = new GridColumn();
			m_mappingsDetailControl = new MappingsDetailControl();
			m_toolStrip.SuspendLayout();
			tableLayoutPanel1.SuspendLayout();
			((ISupportInitialize)m_portalDefinitionsGridControl).BeginInit();
			((ISupportInitialize)m_portalDefinitionsGridView).BeginInit();
			SuspendLayout();
			// 
			// m_toolStrip
			// 
			m_toolStrip.Items.AddRange(new ToolStripItem[] {
				m_toolStripLabel,
				toolStripSeparator1,
				m_newButton,
				m_copyButton,
				m_editButton,
				toolStripSeparator2,
				m_deleteButton});
			resources.ApplyResources(m_toolStrip, "m_toolStrip");
			m_toolStrip.Name = "m_toolStrip";
			// 
			// m_toolStripLabel
			// 
			m_toolStripLabel.Name = "m_toolStripLabel";
			resources.ApplyResources(m_toolStripLabel, "m_toolStripLabel");
			// 
			// toolStripSeparator1
			// 
			toolStripSeparator1.Name = "toolStripSeparator1";
			resources.ApplyResources(toolStripSeparator1, "toolStripSeparator1");
			// 
			// m_newButton
			// 
			resources.ApplyResources(m_newButton, "m_newButton");
			m_newButton.Name = "m_newButton";
			m_newButton.Click += m_newButton_Click;
			// 
			// m_copyButton
			// 
			resources.ApplyResources(m_copyButton, "m_copyButton");
			m_copyButton.Name = "m_copyButton";
			m_copyButton.Click += m_copyButton_Click;
			// 
			// m_editButton
			// 
			resources.ApplyResources(m_editButton, "m_editButton");
			m_editButton.Name = "m_editButton";
			m_editButton.Click += m_editButton_Click;
			// 
			// toolStripSeparator2
			// 
			toolStripSeparator2.Name = "toolStripSeparator2";
			resources.ApplyResources(toolStripSeparator2, "toolStripSeparator2");
			// 
			// m_deleteButton
			// 
			resources.ApplyResources(m_deleteButton, "m_deleteButton");
			m_deleteButton.Name = "m_deleteButton";
			m_deleteButton.Click += m_deleteButton_Click;
			// 
			// m_btnClose
			// 
			resources.ApplyResources(m_btnClose, "m_btnClose");
			m_btnClose.DialogResult = DialogResult.Cancel;
			m_btnClose.Name = "m_btnClose";
			// 
			// m_btnHelp
			// 
			resources.ApplyResources(m_btnHelp, "m_btnHelp");
			m_btnHelp.Name = "m_btnHelp";
			m_btnHelp.Click += m_btnHelp_Click;
			// 
			// tableLayoutPanel1
			// 
			resources.ApplyResources(tableLayoutPanel1, "tableLayoutPanel1");
			tableLayoutPanel1.Controls.Add(m_portalDefinitionsGridControl, 0, 0);
			tableLayoutPanel1.Controls.Add(m_mappingsDetailControl, 0, 1);
			tableLayoutPanel1.Name = "tableLayoutPanel1";
			// 
			// m_portalDefinitionsGridControl
			// 
			resources.ApplyResources(m_portalDefinitionsGridControl, "m_portalDefinitionsGridControl");
			m_portalDefinitionsGridControl.MainView = m_portalDefinitionsGridView;
			m_portalDefinitionsGridControl.Name = "m_portalDefinitionsGridControl";
			m_helpProviderDialog.SetShowHelp(m_portalDefinitionsGridControl, (bool)resources.GetObject("m_portalDefinitionsGridControl.ShowHelp"));
			m_portalDefinitionsGridControl.ViewCollection.AddRange(new BaseView[] {
				m_portalDefinitionsGridView});
			// 
			// m_portalDefinitionsGridView
			// 
			m_portalDefinitionsGridView.Columns.AddRange(new GridColumn[] {
				m_nameColumn,
				m_vaultPathColumn,
				m_connectorNameColumn,
				m_sharedRelativePathColumn,
				m_stateColumn});
			m_portalDefinitionsGridView.GridControl = m_portalDefinitionsGridControl;
			m_portalDefinitionsGridView.Name = "m_portalDefinitionsGridView";
			m_portalDefinitionsGridView.OptionsDetail.EnableMasterViewMode = false;
			m_portalDefinitionsGridView.OptionsNavigation.UseTabKey = false;
			m_portalDefinitionsGridView.OptionsView.ShowDetailButtons = false;
			m_portalDefinitionsGridView.OptionsView.ShowGroupPanel = false;
			m_portalDefinitionsGridView.RowClick += m_portalDefinitionsGridView_RowClick;
			m_portalDefinitionsGridView.FocusedRowChanged += m_portalDefinitionsGridView_FocusedRowChanged;
			// 
			// m_nameColumn
			// 
			resources.ApplyResources(m_nameColumn, "m_nameColumn");
			m_nameColumn.Name = "m_nameColumn";
			m_nameColumn.OptionsColumn.AllowEdit = false;
			m_nameColumn.OptionsColumn.AllowFocus = false;
			m_nameColumn.OptionsColumn.AllowMove = false;
			m_nameColumn.OptionsColumn.ReadOnly = true;
			m_nameColumn.OptionsFilter.AllowFilter = false;
			// 
			// m_vaultPathColumn
			// 
			resources.ApplyResources(m_vaultPathColumn, "m_vaultPathColumn");
			m_vaultPathColumn.Name = "m_vaultPathColumn";
			m_vaultPathColumn.OptionsColumn.AllowEdit = false;
			m_vaultPathColumn.OptionsColumn.AllowFocus = false;
			m_vaultPathColumn.OptionsColumn.AllowMove = false;
			m_vaultPathColumn.OptionsColumn.ReadOnly = true;
			m_vaultPathColumn.OptionsFilter.AllowFilter = false;
			// 
			// m_connectorNameColumn
			// 
			resources.ApplyResources(m_connectorNameColumn, "m_connectorNameColumn");
			m_connectorNameColumn.Name = "m_connectorNameColumn";
			m_connectorNameColumn.OptionsColumn.AllowEdit = false;
			m_connectorNameColumn.OptionsColumn.AllowFocus = false;
			m_connectorNameColumn.OptionsColumn.AllowMove = false;
			m_connectorNameColumn.OptionsColumn.ReadOnly = true;
			m_connectorNameColumn.OptionsFilter.AllowFilter = false;
			// 
			// m_sharedRelativePathColumn
			// 
			resources.ApplyResources(m_sharedRelativePathColumn, "m_sharedRelativePathColumn");
			m_sharedRelativePathColumn.Name = "m_sharedRelativePathColumn";
			m_sharedRelativePathColumn.OptionsColumn.AllowEdit = false;
			m_sharedRelativePathColumn.OptionsColumn.AllowFocus = false;
			m_sharedRelativePathColumn.OptionsColumn.AllowMove = false;
			m_sharedRelativePathColumn.OptionsColumn.ReadOnly = true;
			m_sharedRelativePathColumn.OptionsFilter.AllowFilter = false;
			// 
			// m_stateColumn
			// 
			resources.ApplyResources(m_stateColumn, "m_stateColumn");
			m_stateColumn.Name = "m_stateColumn";
			m_stateColumn.OptionsColumn.AllowEdit = false;
			m_stateColumn.OptionsColumn.AllowFocus = false;
			m_stateColumn.OptionsColumn.AllowMove = false;
			m_stateColumn.OptionsColumn.ReadOnly = true;
			m_stateColumn.OptionsFilter.AllowFilter = false;
			// 
			// m_mappingsDetailControl
			// 
			resources.ApplyResources(m_mappingsDetailControl, "m_mappingsDetailControl");
			m_mappingsDetailControl.Name = "m_mappingsDetailControl";
			// 
			// m_descriptionColumn
			// 
			resources.ApplyResources(m_descriptionColumn, "m_descriptionColumn");
			m_descriptionColumn.Name = "m_descriptionColumn";
			m_descriptionColumn.OptionsColumn.AllowEdit = false;
			m_descriptionColumn.OptionsColumn.AllowFocus = false;
			m_descriptionColumn.OptionsColumn.AllowMove = false;
			m_descriptionColumn.OptionsColumn.ReadOnly = true;
			// 
			// PortalManagementDialog
			// 
			AcceptButton = m_btnClose;
			resources.ApplyResources(this, "$this");
			AutoScaleMode = AutoScaleMode.Font;
			CancelButton = m_btnClose;
			Controls.Add(m_toolStrip);
			Controls.Add(tableLayoutPanel1);
			Controls.Add(m_btnClose);
			Controls.Add(m_btnHelp);
			FormBorderStyle = FormBorderStyle.Sizable;
			HelpKeyword = "ID_life_adminLifecycleDefinition.htm";
			m_helpProviderDialog.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
			m_helpProviderDialog.SetHelpNavigator(this, (HelpNavigator)resources.GetObject("$this.HelpNavigator"));
			Name = "PortalManagementDialog";
			PersistLocation = true;
			m_helpProviderDialog.SetShowHelp(this, (bool)resources.GetObject("$this.ShowHelp"));
			m_toolStrip.ResumeLayout(false);
			m_toolStrip.PerformLayout();
			tableLayoutPanel1.ResumeLayout(false);
			((ISupportInitialize)m_portalDefinitionsGridControl).EndInit();
			((ISupportInitialize)m_portalDefinitionsGridView).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
