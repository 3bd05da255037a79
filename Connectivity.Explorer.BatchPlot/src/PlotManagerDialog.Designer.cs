using System;
using System.Text;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraGrid;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;

using Connectivity.Common;
using Connectivity.Common.XtraCommonDialog;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Forms.Controls;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties;
using Autodesk.DataManagement.Client.Framework.Vault.Results;

using Autodesk.Connectivity.WebServicesTools;
using Connectivity.Common.BatchPlot;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;

namespace Connectivity.Explorer.BatchPlot
{
	/// <summary>
	/// Summary description for PlotManagerDialog.
	/// </summary>
	[NoAcceptButton]
	[NoCancelButton]
	public partial class PlotManagerDialog :
			Connectivity.Explorer.Framework.XtraExplorerDialog, Connectivity.Common.BatchPlot.IMessageFilter
	{
		#region WinForms Designer generated code

		/// <summary>
		/// Designer-generated layout; edit it through the designer, because hand changes are lost
		/// when the form is regenerated. Sorting, filtering and column moving are turned off on the
		/// grid, so the rows stay in list order and only the move up and move down commands change
		/// that order. MaxItemId is 53, above the highest bar item Id of 52; any new bar item needs
		/// a fresh Id below it, or MaxItemId raised to match.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PlotManagerDialog));
			this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
			this.m_plotJobNameLabel = new System.Windows.Forms.Label();
			this.m_plotJobNameTextBox = new DevExpress.XtraEditors.TextEdit();
			this.m_plotListGridControl = new DevExpress.XtraGrid.GridControl();
			this.m_plotListGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.m_fileIconGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.m_fileNameGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.m_revisionGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.m_plotDataGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.m_sheetNameGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.m_sheetImageComboBox = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
			this.m_sheetSizeGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.m_copiesGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.m_copyColumnSpinEdit = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
			this.m_deviceGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.m_deviceColumnComboBox = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
			this.m_pageSetupGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.m_sizeGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.m_sizeColumnComboBox = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
			this.m_scaleGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.m_scaleColumnComboBox = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
			this.m_locationGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.m_plotListToolTipController = new DevExpress.Utils.ToolTipController(this.components);
			this.m_infoTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this.m_plotManagerPageSetup = new Connectivity.Explorer.BatchPlot.PlotManagerPageSetup();
			this.m_previewGroupBox = new DevExpress.XtraEditors.GroupControl();
			this.m_plotJobPanel = new System.Windows.Forms.Panel();
			this.m_plotManagerBarManager = new DevExpress.XtraBars.BarManager(this.components);
			this.m_plotManagerMenuBar = new DevExpress.XtraBars.Bar();
			this.m_fileMenuItem = new DevExpress.XtraBars.BarSubItem();
			this.m_newListCmdItem = new DevExpress.XtraBars.BarButtonItem();
			this.m_openListCmdItem = new DevExpress.XtraBars.BarButtonItem();
			this.m_openFromVaultCmdItem = new DevExpress.XtraBars.BarButtonItem();
			this.m_submitCmdItem = new DevExpress.XtraBars.BarButtonItem();
			this.m_saveCmdItem = new DevExpress.XtraBars.BarButtonItem();
			this.m_saveAsCmdItem = new DevExpress.XtraBars.BarButtonItem();
			this.m_saveToVaultCmdItem = new DevExpress.XtraBars.BarButtonItem();
			this.m_exportCmdItem = new DevExpress.XtraBars.BarButtonItem();
			this.m_loginCmdItem = new DevExpress.XtraBars.BarButtonItem();
			this.m_logoutCmdItem = new DevExpress.XtraBars.BarButtonItem();
			this.m_pageSetupCmdItem = new DevExpress.XtraBars.BarButtonItem();
			this.m_printCmdItem = new DevExpress.XtraBars.BarButtonItem();
			this.m_printPreviewCmdItem = new DevExpress.XtraBars.BarButtonItem();
			this.m_closeCmdItem = new DevExpress.XtraBars.BarButtonItem();
			this.m_editMenuItem = new DevExpress.XtraBars.BarSubItem();
			this.m_copyCmdItem = new DevExpress.XtraBars.BarButtonItem();
			this.m_selectAllCmdItem = new DevExpress.XtraBars.BarButtonItem();
			this.m_optionsCmdItem = new DevExpress.XtraBars.BarButtonItem();
			this.m_viewMenuItem = new DevExpress.XtraBars.BarSubItem();
			this.m_refreshCmdItem = new DevExpress.XtraBars.BarButtonItem();
			this.m_detailsCmdItem = new DevExpress.XtraBars.BarButtonItem();
			this.m_dataSourceCmdItem = new DevExpress.XtraBars.BarButtonItem();
			this.m_barsCustomizeItems = new DevExpress.XtraBars.BarToolbarsListItem();
			this.m_actionsMenuItem = new DevExpress.XtraBars.BarSubItem();
			this.m_addFilesCmdItem = new DevExpress.XtraBars.BarButtonItem();
			this.m_addFoldersCmdItem = new DevExpress.XtraBars.BarButtonItem();
			this.m_addFileSheetsCmdItem = new DevExpress.XtraBars.BarButtonItem();
			this.m_addItemsCmdItem = new DevExpress.XtraBars.BarButtonItem();
			this.m_addItemSheetsCmdItem = new DevExpress.XtraBars.BarButtonItem();
			this.m_removeCmdItem = new DevExpress.XtraBars.BarButtonItem();
			this.m_moveUpCmdItem = new DevExpress.XtraBars.BarButtonItem();
			this.m_moveDownCmdItem = new DevExpress.XtraBars.BarButtonItem();
			this.m_helpMenuItem = new DevExpress.XtraBars.BarSubItem();
			this.m_plotHelpTopicsCmdItem = new DevExpress.XtraBars.BarButtonItem();
			this.m_psHelpTopicCmdItem = new DevExpress.XtraBars.BarButtonItem();
			this.m_aboutPSCmdItem = new DevExpress.XtraBars.BarButtonItem();
			this.m_plotManagerToolBar = new DevExpress.XtraBars.Bar();
			this.m_addCmdItem = new DevExpress.XtraBars.BarButtonItem();
			this.m_addPopupMenu = new DevExpress.XtraBars.PopupMenu(this.components);
			this.m_plotManagerStatusBar = new DevExpress.XtraBars.Bar();
			this.m_objectCountStaticItem = new DevExpress.XtraBars.BarStaticItem();
			((System.ComponentModel.ISupportInitialize)(this.m_plotJobNameTextBox.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_plotListGridControl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_plotListGridView)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_sheetImageComboBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_copyColumnSpinEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_deviceColumnComboBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_sizeColumnComboBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_scaleColumnComboBox)).BeginInit();
			this.m_infoTableLayoutPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_previewGroupBox)).BeginInit();
			this.m_plotJobPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_plotManagerBarManager)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_addPopupMenu)).BeginInit();
			this.SuspendLayout();
			// 
			// barDockControlTop
			// 
			this.barDockControlTop.CausesValidation = false;
			resources.ApplyResources(this.barDockControlTop, "barDockControlTop");
			this.barDockControlTop.ForeColor = System.Drawing.Color.FromArgb(((byte)(32)), ((byte)(31)), ((byte)(53)));
			// 
			// barDockControlBottom
			// 
			this.barDockControlBottom.CausesValidation = false;
			resources.ApplyResources(this.barDockControlBottom, "barDockControlBottom");
			this.barDockControlBottom.ForeColor = System.Drawing.Color.FromArgb(((byte)(32)), ((byte)(31)), ((byte)(53)));
			// 
			// barDockControlLeft
			// 
			this.barDockControlLeft.CausesValidation = false;
			resources.ApplyResources(this.barDockControlLeft, "barDockControlLeft");
			this.barDockControlLeft.ForeColor = System.Drawing.Color.FromArgb(((byte)(32)), ((byte)(31)), ((byte)(53)));
			// 
			// barDockControlRight
			// 
			this.barDockControlRight.CausesValidation = false;
			resources.ApplyResources(this.barDockControlRight, "barDockControlRight");
			this.barDockControlRight.ForeColor = System.Drawing.Color.FromArgb(((byte)(32)), ((byte)(31)), ((byte)(53)));
			// 
			// m_plotJobNameLabel
			// 
			resources.ApplyResources(this.m_plotJobNameLabel, "m_plotJobNameLabel");
			this.m_plotJobNameLabel.Name = "m_plotJobNameLabel";
			// 
			// m_plotJobNameTextBox
			// 
			resources.ApplyResources(this.m_plotJobNameTextBox, "m_plotJobNameTextBox");
			this.m_plotJobNameTextBox.Name = "m_plotJobNameTextBox";
			this.m_plotJobNameTextBox.TextChanged += new System.EventHandler(this.OnPlotJobNameTextChanged);
			// 
			// m_plotListGridControl
			// 
			resources.ApplyResources(this.m_plotListGridControl, "m_plotListGridControl");
			this.m_plotListGridControl.MainView = this.m_plotListGridView;
			this.m_plotListGridControl.Name = "m_plotListGridControl";
			this.m_plotListGridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.m_copyColumnSpinEdit,
            this.m_deviceColumnComboBox,
            this.m_sheetImageComboBox,
            this.m_sizeColumnComboBox,
            this.m_scaleColumnComboBox});
			this.m_plotListGridControl.ToolTipController = this.m_plotListToolTipController;
			this.m_plotListGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.m_plotListGridView});
			this.m_plotListGridControl.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnControlKeyDown);
			this.m_plotListGridControl.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnControlKeyUp);
			this.m_plotListGridControl.MouseClick += new System.Windows.Forms.MouseEventHandler(this.OnControlMouseClick);
			// 
			// m_plotListGridView
			// 
			this.m_plotListGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.m_fileIconGridColumn,
            this.m_fileNameGridColumn,
            this.m_revisionGridColumn,
            this.m_plotDataGridColumn,
            this.m_sheetNameGridColumn,
            this.m_sheetSizeGridColumn,
            this.m_copiesGridColumn,
            this.m_deviceGridColumn,
            this.m_pageSetupGridColumn,
            this.m_sizeGridColumn,
            this.m_scaleGridColumn,
            this.m_locationGridColumn});
			this.m_plotListGridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
			this.m_plotListGridView.GridControl = this.m_plotListGridControl;
			this.m_plotListGridView.Name = "m_plotListGridView";
			this.m_plotListGridView.OptionsBehavior.FocusLeaveOnTab = true;
			this.m_plotListGridView.OptionsCustomization.AllowColumnMoving = false;
			this.m_plotListGridView.OptionsCustomization.AllowFilter = false;
			this.m_plotListGridView.OptionsCustomization.AllowSort = false;
			this.m_plotListGridView.OptionsMenu.EnableColumnMenu = false;
			this.m_plotListGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
			this.m_plotListGridView.OptionsSelection.MultiSelect = true;
			this.m_plotListGridView.OptionsView.ColumnAutoWidth = false;
			this.m_plotListGridView.OptionsView.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowOnlyInEditor;
			this.m_plotListGridView.OptionsView.ShowGroupPanel = false;
			this.m_plotListGridView.OptionsView.ShowIndicator = false;
			this.m_plotListGridView.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.OnCustomDrawCell);
			this.m_plotListGridView.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.OnSelectionChanged);
			this.m_plotListGridView.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.OnShowingEditor);
			this.m_plotListGridView.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.OnCellValueChanged);
			this.m_plotListGridView.CellValueChanging += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.OnCellValueChanging);
			// 
			// m_fileIconGridColumn
			// 
			resources.ApplyResources(this.m_fileIconGridColumn, "m_fileIconGridColumn");
			this.m_fileIconGridColumn.Name = "m_fileIconGridColumn";
			this.m_fileIconGridColumn.OptionsColumn.AllowEdit = false;
			this.m_fileIconGridColumn.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
			this.m_fileIconGridColumn.OptionsColumn.AllowSize = false;
			this.m_fileIconGridColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
			this.m_fileIconGridColumn.OptionsColumn.FixedWidth = true;
			this.m_fileIconGridColumn.OptionsColumn.ReadOnly = true;
			this.m_fileIconGridColumn.OptionsColumn.ShowCaption = false;
			// 
			// m_fileNameGridColumn
			// 
			resources.ApplyResources(this.m_fileNameGridColumn, "m_fileNameGridColumn");
			this.m_fileNameGridColumn.MinWidth = 100;
			this.m_fileNameGridColumn.Name = "m_fileNameGridColumn";
			this.m_fileNameGridColumn.OptionsColumn.AllowEdit = false;
			this.m_fileNameGridColumn.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
			this.m_fileNameGridColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
			this.m_fileNameGridColumn.OptionsColumn.ReadOnly = true;
			// 
			// m_revisionGridColumn
			// 
			resources.ApplyResources(this.m_revisionGridColumn, "m_revisionGridColumn");
			this.m_revisionGridColumn.Name = "m_revisionGridColumn";
			this.m_revisionGridColumn.OptionsColumn.AllowEdit = false;
			this.m_revisionGridColumn.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
			this.m_revisionGridColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
			this.m_revisionGridColumn.OptionsColumn.ReadOnly = true;
			// 
			// m_plotDataGridColumn
			// 
			resources.ApplyResources(this.m_plotDataGridColumn, "m_plotDataGridColumn");
			this.m_plotDataGridColumn.Name = "m_plotDataGridColumn";
			this.m_plotDataGridColumn.OptionsColumn.AllowEdit = false;
			this.m_plotDataGridColumn.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
			this.m_plotDataGridColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
			this.m_plotDataGridColumn.OptionsColumn.ReadOnly = true;
			// 
			// m_sheetNameGridColumn
			// 
			resources.ApplyResources(this.m_sheetNameGridColumn, "m_sheetNameGridColumn");
			this.m_sheetNameGridColumn.ColumnEdit = this.m_sheetImageComboBox;
			this.m_sheetNameGridColumn.MinWidth = 100;
			this.m_sheetNameGridColumn.Name = "m_sheetNameGridColumn";
			this.m_sheetNameGridColumn.OptionsColumn.AllowEdit = false;
			this.m_sheetNameGridColumn.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
			this.m_sheetNameGridColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
			// 
			// m_sheetImageComboBox
			// 
			resources.ApplyResources(this.m_sheetImageComboBox, "m_sheetImageComboBox");
			this.m_sheetImageComboBox.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_sheetImageComboBox.Buttons")))),});
			this.m_sheetImageComboBox.Name = "m_sheetImageComboBox";
			// 
			// m_sheetSizeGridColumn
			// 
			resources.ApplyResources(this.m_sheetSizeGridColumn, "m_sheetSizeGridColumn");
			this.m_sheetSizeGridColumn.Name = "m_sheetSizeGridColumn";
			this.m_sheetSizeGridColumn.OptionsColumn.AllowEdit = false;
			// 
			// m_copiesGridColumn
			// 
			this.m_copiesGridColumn.AppearanceCell.Options.UseTextOptions = true;
			this.m_copiesGridColumn.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.m_copiesGridColumn.AppearanceHeader.Options.UseTextOptions = true;
			this.m_copiesGridColumn.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			resources.ApplyResources(this.m_copiesGridColumn, "m_copiesGridColumn");
			this.m_copiesGridColumn.ColumnEdit = this.m_copyColumnSpinEdit;
			this.m_copiesGridColumn.Name = "m_copiesGridColumn";
			this.m_copiesGridColumn.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
			this.m_copiesGridColumn.OptionsColumn.AllowSize = false;
			this.m_copiesGridColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
			// 
			// m_copyColumnSpinEdit
			// 
			resources.ApplyResources(this.m_copyColumnSpinEdit, "m_copyColumnSpinEdit");
			this.m_copyColumnSpinEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.m_copyColumnSpinEdit.IsFloatValue = false;
			this.m_copyColumnSpinEdit.Mask.EditMask = resources.GetString("m_copyColumnSpinEdit.Mask.EditMask");
			this.m_copyColumnSpinEdit.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("m_copyColumnSpinEdit.Mask.MaskType")));
			this.m_copyColumnSpinEdit.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("m_copyColumnSpinEdit.Mask.ShowPlaceHolders")));
			this.m_copyColumnSpinEdit.MaxValue = new decimal(new int[] {
            100,
            0,
            0,
            0});
			this.m_copyColumnSpinEdit.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.m_copyColumnSpinEdit.Name = "m_copyColumnSpinEdit";
			// 
			// m_deviceGridColumn
			// 
			resources.ApplyResources(this.m_deviceGridColumn, "m_deviceGridColumn");
			this.m_deviceGridColumn.ColumnEdit = this.m_deviceColumnComboBox;
			this.m_deviceGridColumn.MinWidth = 100;
			this.m_deviceGridColumn.Name = "m_deviceGridColumn";
			this.m_deviceGridColumn.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
			this.m_deviceGridColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
			// 
			// m_deviceColumnComboBox
			// 
			resources.ApplyResources(this.m_deviceColumnComboBox, "m_deviceColumnComboBox");
			this.m_deviceColumnComboBox.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_deviceColumnComboBox.Buttons"))))});
			this.m_deviceColumnComboBox.Name = "m_deviceColumnComboBox";
			this.m_deviceColumnComboBox.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			// 
			// m_pageSetupGridColumn
			// 
			resources.ApplyResources(this.m_pageSetupGridColumn, "m_pageSetupGridColumn");
			this.m_pageSetupGridColumn.MinWidth = 40;
			this.m_pageSetupGridColumn.Name = "m_pageSetupGridColumn";
			this.m_pageSetupGridColumn.OptionsColumn.AllowEdit = false;
			this.m_pageSetupGridColumn.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
			this.m_pageSetupGridColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
			this.m_pageSetupGridColumn.OptionsColumn.ReadOnly = true;
			// 
			// m_sizeGridColumn
			// 
			resources.ApplyResources(this.m_sizeGridColumn, "m_sizeGridColumn");
			this.m_sizeGridColumn.ColumnEdit = this.m_sizeColumnComboBox;
			this.m_sizeGridColumn.MinWidth = 80;
			this.m_sizeGridColumn.Name = "m_sizeGridColumn";
			this.m_sizeGridColumn.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
			this.m_sizeGridColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
			// 
			// m_sizeColumnComboBox
			// 
			resources.ApplyResources(this.m_sizeColumnComboBox, "m_sizeColumnComboBox");
			this.m_sizeColumnComboBox.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_sizeColumnComboBox.Buttons"))))});
			this.m_sizeColumnComboBox.Name = "m_sizeColumnComboBox";
			this.m_sizeColumnComboBox.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			// 
			// m_scaleGridColumn
			// 
			resources.ApplyResources(this.m_scaleGridColumn, "m_scaleGridColumn");
			this.m_scaleGridColumn.ColumnEdit = this.m_scaleColumnComboBox;
			this.m_scaleGridColumn.MinWidth = 60;
			this.m_scaleGridColumn.Name = "m_scaleGridColumn";
			this.m_scaleGridColumn.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
			this.m_scaleGridColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
			// 
			// m_scaleColumnComboBox
			// 
			resources.ApplyResources(this.m_scaleColumnComboBox, "m_scaleColumnComboBox");
			this.m_scaleColumnComboBox.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_scaleColumnComboBox.Buttons"))))});
			this.m_scaleColumnComboBox.Name = "m_scaleColumnComboBox";
			this.m_scaleColumnComboBox.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			// 
			// m_locationGridColumn
			// 
			resources.ApplyResources(this.m_locationGridColumn, "m_locationGridColumn");
			this.m_locationGridColumn.MinWidth = 100;
			this.m_locationGridColumn.Name = "m_locationGridColumn";
			this.m_locationGridColumn.OptionsColumn.AllowEdit = false;
			this.m_locationGridColumn.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
			this.m_locationGridColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
			this.m_locationGridColumn.OptionsColumn.ReadOnly = true;
			// 
			// m_plotListToolTipController
			// 
			this.m_plotListToolTipController.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.OnPlotListToolTipGetActiveObjInfo);
			// 
			// m_infoTableLayoutPanel
			// 
			resources.ApplyResources(this.m_infoTableLayoutPanel, "m_infoTableLayoutPanel");
			this.m_infoTableLayoutPanel.Controls.Add(this.m_plotManagerPageSetup, 0, 0);
			this.m_infoTableLayoutPanel.Controls.Add(this.m_previewGroupBox, 1, 0);
			this.m_infoTableLayoutPanel.Name = "m_infoTableLayoutPanel";
			// 
			// m_plotManagerPageSetup
			// 
			resources.ApplyResources(this.m_plotManagerPageSetup, "m_plotManagerPageSetup");
			this.m_plotManagerPageSetup.Name = "m_plotManagerPageSetup";
			this.m_plotManagerPageSetup.Page = null;
			// 
			// m_previewGroupBox
			// 
			resources.ApplyResources(this.m_previewGroupBox, "m_previewGroupBox");
			this.m_previewGroupBox.GroupStyle = DevExpress.Utils.GroupStyle.Card;
			this.m_previewGroupBox.Name = "m_previewGroupBox";
			this.m_helpProviderDialog.SetShowHelp(this.m_previewGroupBox, ((bool)(resources.GetObject("m_previewGroupBox.ShowHelp"))));
			// 
			// m_plotJobPanel
			// 
			this.m_plotJobPanel.Controls.Add(this.m_plotJobNameLabel);
			this.m_plotJobPanel.Controls.Add(this.m_plotJobNameTextBox);
			this.m_plotJobPanel.Controls.Add(this.m_plotListGridControl);
			resources.ApplyResources(this.m_plotJobPanel, "m_plotJobPanel");
			this.m_plotJobPanel.Name = "m_plotJobPanel";
			// 
			// m_plotManagerBarManager
			// 
			this.m_plotManagerBarManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.m_plotManagerMenuBar,
            this.m_plotManagerToolBar,
            this.m_plotManagerStatusBar});
			this.m_plotManagerBarManager.Categories.AddRange(new DevExpress.XtraBars.BarManagerCategory[] {
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("m_plotManagerBarManager.Categories"))),
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("m_plotManagerBarManager.Categories1"))),
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("m_plotManagerBarManager.Categories2"))),
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("m_plotManagerBarManager.Categories3"))),
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("m_plotManagerBarManager.Categories4")))});
			this.m_plotManagerBarManager.DockControls.Add(this.barDockControlTop);
			this.m_plotManagerBarManager.DockControls.Add(this.barDockControlBottom);
			this.m_plotManagerBarManager.DockControls.Add(this.barDockControlLeft);
			this.m_plotManagerBarManager.DockControls.Add(this.barDockControlRight);
			this.m_plotManagerBarManager.Form = this;
			this.m_plotManagerBarManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.m_newListCmdItem,
            this.m_openListCmdItem,
            this.m_saveCmdItem,
            this.m_refreshCmdItem,
            this.m_submitCmdItem,
            this.m_removeCmdItem,
            this.m_moveUpCmdItem,
            this.m_moveDownCmdItem,
            this.m_detailsCmdItem,
            this.m_addFilesCmdItem,
            this.m_addFoldersCmdItem,
            this.m_addFileSheetsCmdItem,
            this.m_fileMenuItem,
            this.m_editMenuItem,
            this.m_viewMenuItem,
            this.m_helpMenuItem,
            this.m_saveAsCmdItem,
            this.m_exportCmdItem,
            this.m_addItemsCmdItem,
            this.m_addItemSheetsCmdItem,
            this.m_actionsMenuItem,
            this.m_copyCmdItem,
            this.m_selectAllCmdItem,
            this.m_optionsCmdItem,
            this.m_psHelpTopicCmdItem,
            this.m_plotHelpTopicsCmdItem,
            this.m_aboutPSCmdItem,
            this.m_pageSetupCmdItem,
            this.m_printCmdItem,
            this.m_printPreviewCmdItem,
            this.m_closeCmdItem,
            this.m_barsCustomizeItems,
            this.m_loginCmdItem,
            this.m_logoutCmdItem,
            this.m_addCmdItem,
            this.m_objectCountStaticItem,
            this.m_dataSourceCmdItem,
            this.m_openFromVaultCmdItem,
            this.m_saveToVaultCmdItem});
			this.m_plotManagerBarManager.MainMenu = this.m_plotManagerMenuBar;
			this.m_plotManagerBarManager.MaxItemId = 53;
			this.m_plotManagerBarManager.StatusBar = this.m_plotManagerStatusBar;
			this.m_plotManagerBarManager.CreateCustomizationForm += new DevExpress.XtraBars.CreateCustomizationFormEventHandler(this.OnCreateCustomizationForm);
			// 
			// m_plotManagerMenuBar
			// 
			this.m_plotManagerMenuBar.BarName = "Menu";
			this.m_plotManagerMenuBar.DockCol = 0;
			this.m_plotManagerMenuBar.DockRow = 0;
			this.m_plotManagerMenuBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
			this.m_plotManagerMenuBar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.m_fileMenuItem, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_editMenuItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_viewMenuItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_actionsMenuItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_helpMenuItem)});
			this.m_plotManagerMenuBar.OptionsBar.AllowQuickCustomization = false;
			this.m_plotManagerMenuBar.OptionsBar.DrawDragBorder = false;
			this.m_plotManagerMenuBar.OptionsBar.MultiLine = true;
			this.m_plotManagerMenuBar.OptionsBar.UseWholeRow = true;
			resources.ApplyResources(this.m_plotManagerMenuBar, "m_plotManagerMenuBar");
			// 
			// m_fileMenuItem
			// 
			resources.ApplyResources(this.m_fileMenuItem, "m_fileMenuItem");
			this.m_fileMenuItem.CategoryGuid = new System.Guid("3e8a79a3-63fc-4c46-a1f2-647bb9186917");
			this.m_fileMenuItem.Id = 16;
			this.m_fileMenuItem.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.m_newListCmdItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_openListCmdItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_openFromVaultCmdItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_submitCmdItem, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_saveCmdItem, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_saveAsCmdItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_saveToVaultCmdItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_exportCmdItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_loginCmdItem, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_logoutCmdItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_pageSetupCmdItem, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_printCmdItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_printPreviewCmdItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_closeCmdItem, true)});
			this.m_fileMenuItem.Name = "m_fileMenuItem";
			// 
			// m_newListCmdItem
			// 
			resources.ApplyResources(this.m_newListCmdItem, "m_newListCmdItem");
			this.m_newListCmdItem.CategoryGuid = new System.Guid("3e8a79a3-63fc-4c46-a1f2-647bb9186917");
			this.m_newListCmdItem.Id = 0;
			this.m_newListCmdItem.Name = "m_newListCmdItem";
			this.m_newListCmdItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnNewList);
			// 
			// m_openListCmdItem
			// 
			resources.ApplyResources(this.m_openListCmdItem, "m_openListCmdItem");
			this.m_openListCmdItem.CategoryGuid = new System.Guid("3e8a79a3-63fc-4c46-a1f2-647bb9186917");
			this.m_openListCmdItem.Id = 1;
			this.m_openListCmdItem.Name = "m_openListCmdItem";
			this.m_openListCmdItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnOpenList);
			// 
			// m_openFromVaultCmdItem
			// 
			resources.ApplyResources(this.m_openFromVaultCmdItem, "m_openFromVaultCmdItem");
			this.m_openFromVaultCmdItem.Id = 51;
			this.m_openFromVaultCmdItem.Name = "m_openFromVaultCmdItem";
			this.m_openFromVaultCmdItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnOpenFromVault);
			// 
			// m_submitCmdItem
			// 
			resources.ApplyResources(this.m_submitCmdItem, "m_submitCmdItem");
			this.m_submitCmdItem.CategoryGuid = new System.Guid("3e8a79a3-63fc-4c46-a1f2-647bb9186917");
			this.m_submitCmdItem.Id = 6;
			this.m_submitCmdItem.Name = "m_submitCmdItem";
			this.m_submitCmdItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnSubmit);
			// 
			// m_saveCmdItem
			// 
			resources.ApplyResources(this.m_saveCmdItem, "m_saveCmdItem");
			this.m_saveCmdItem.CategoryGuid = new System.Guid("3e8a79a3-63fc-4c46-a1f2-647bb9186917");
			this.m_saveCmdItem.Id = 2;
			this.m_saveCmdItem.Name = "m_saveCmdItem";
			this.m_saveCmdItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnSavePlotList);
			// 
			// m_saveAsCmdItem
			// 
			resources.ApplyResources(this.m_saveAsCmdItem, "m_saveAsCmdItem");
			this.m_saveAsCmdItem.CategoryGuid = new System.Guid("3e8a79a3-63fc-4c46-a1f2-647bb9186917");
			this.m_saveAsCmdItem.Id = 24;
			this.m_saveAsCmdItem.Name = "m_saveAsCmdItem";
			this.m_saveAsCmdItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnSaveAs);
			// 
			// m_saveToVaultCmdItem
			// 
			resources.ApplyResources(this.m_saveToVaultCmdItem, "m_saveToVaultCmdItem");
			this.m_saveToVaultCmdItem.Id = 52;
			this.m_saveToVaultCmdItem.Name = "m_saveToVaultCmdItem";
			this.m_saveToVaultCmdItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnSaveToVault);
			// 
			// m_exportCmdItem
			// 
			resources.ApplyResources(this.m_exportCmdItem, "m_exportCmdItem");
			this.m_exportCmdItem.CategoryGuid = new System.Guid("3e8a79a3-63fc-4c46-a1f2-647bb9186917");
			this.m_exportCmdItem.Id = 25;
			this.m_exportCmdItem.Name = "m_exportCmdItem";
			this.m_exportCmdItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnGridExport);
			// 
			// m_loginCmdItem
			// 
			resources.ApplyResources(this.m_loginCmdItem, "m_loginCmdItem");
			this.m_loginCmdItem.Id = 42;
			this.m_loginCmdItem.Name = "m_loginCmdItem";
			this.m_loginCmdItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnLogin);
			// 
			// m_logoutCmdItem
			// 
			resources.ApplyResources(this.m_logoutCmdItem, "m_logoutCmdItem");
			this.m_logoutCmdItem.Id = 43;
			this.m_logoutCmdItem.Name = "m_logoutCmdItem";
			this.m_logoutCmdItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnLogOut);
			// 
			// m_pageSetupCmdItem
			// 
			resources.ApplyResources(this.m_pageSetupCmdItem, "m_pageSetupCmdItem");
			this.m_pageSetupCmdItem.CategoryGuid = new System.Guid("3e8a79a3-63fc-4c46-a1f2-647bb9186917");
			this.m_pageSetupCmdItem.Id = 37;
			this.m_pageSetupCmdItem.Name = "m_pageSetupCmdItem";
			this.m_pageSetupCmdItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnGridPageSetup);
			// 
			// m_printCmdItem
			// 
			resources.ApplyResources(this.m_printCmdItem, "m_printCmdItem");
			this.m_printCmdItem.CategoryGuid = new System.Guid("3e8a79a3-63fc-4c46-a1f2-647bb9186917");
			this.m_printCmdItem.Id = 38;
			this.m_printCmdItem.ItemShortcut = new DevExpress.XtraBars.BarShortcut(((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P))));
			this.m_printCmdItem.Name = "m_printCmdItem";
			this.m_printCmdItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnGridPrint);
			// 
			// m_printPreviewCmdItem
			// 
			resources.ApplyResources(this.m_printPreviewCmdItem, "m_printPreviewCmdItem");
			this.m_printPreviewCmdItem.CategoryGuid = new System.Guid("3e8a79a3-63fc-4c46-a1f2-647bb9186917");
			this.m_printPreviewCmdItem.Id = 39;
			this.m_printPreviewCmdItem.Name = "m_printPreviewCmdItem";
			this.m_printPreviewCmdItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnGridPrintPreview);
			// 
			// m_closeCmdItem
			// 
			resources.ApplyResources(this.m_closeCmdItem, "m_closeCmdItem");
			this.m_closeCmdItem.CategoryGuid = new System.Guid("3e8a79a3-63fc-4c46-a1f2-647bb9186917");
			this.m_closeCmdItem.Id = 40;
			this.m_closeCmdItem.Name = "m_closeCmdItem";
			this.m_closeCmdItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnClosePlotManager);
			// 
			// m_editMenuItem
			// 
			resources.ApplyResources(this.m_editMenuItem, "m_editMenuItem");
			this.m_editMenuItem.CategoryGuid = new System.Guid("95b391e5-f17f-41a6-a29f-9e89c410c577");
			this.m_editMenuItem.Id = 17;
			this.m_editMenuItem.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.m_copyCmdItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_selectAllCmdItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_optionsCmdItem, true)});
			this.m_editMenuItem.Name = "m_editMenuItem";
			// 
			// m_copyCmdItem
			// 
			resources.ApplyResources(this.m_copyCmdItem, "m_copyCmdItem");
			this.m_copyCmdItem.CategoryGuid = new System.Guid("95b391e5-f17f-41a6-a29f-9e89c410c577");
			this.m_copyCmdItem.Id = 29;
			this.m_copyCmdItem.Name = "m_copyCmdItem";
			this.m_copyCmdItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnGridCopy);
			// 
			// m_selectAllCmdItem
			// 
			resources.ApplyResources(this.m_selectAllCmdItem, "m_selectAllCmdItem");
			this.m_selectAllCmdItem.CategoryGuid = new System.Guid("95b391e5-f17f-41a6-a29f-9e89c410c577");
			this.m_selectAllCmdItem.Id = 30;
			this.m_selectAllCmdItem.Name = "m_selectAllCmdItem";
			this.m_selectAllCmdItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnSelectAll);
			// 
			// m_optionsCmdItem
			// 
			resources.ApplyResources(this.m_optionsCmdItem, "m_optionsCmdItem");
			this.m_optionsCmdItem.CategoryGuid = new System.Guid("95b391e5-f17f-41a6-a29f-9e89c410c577");
			this.m_optionsCmdItem.Id = 31;
			this.m_optionsCmdItem.Name = "m_optionsCmdItem";
			this.m_optionsCmdItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnOptions);
			// 
			// m_viewMenuItem
			// 
			resources.ApplyResources(this.m_viewMenuItem, "m_viewMenuItem");
			this.m_viewMenuItem.CategoryGuid = new System.Guid("69e0262c-c412-402f-972e-c291988bedef");
			this.m_viewMenuItem.Id = 18;
			this.m_viewMenuItem.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.m_refreshCmdItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_detailsCmdItem, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_dataSourceCmdItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_barsCustomizeItems, true)});
			this.m_viewMenuItem.Name = "m_viewMenuItem";
			// 
			// m_refreshCmdItem
			// 
			resources.ApplyResources(this.m_refreshCmdItem, "m_refreshCmdItem");
			this.m_refreshCmdItem.CategoryGuid = new System.Guid("69e0262c-c412-402f-972e-c291988bedef");
			this.m_refreshCmdItem.Id = 3;
			this.m_refreshCmdItem.ItemShortcut = new DevExpress.XtraBars.BarShortcut(System.Windows.Forms.Keys.F5);
			this.m_refreshCmdItem.Name = "m_refreshCmdItem";
			this.m_refreshCmdItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnRefresh);
			// 
			// m_detailsCmdItem
			// 
			this.m_detailsCmdItem.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
			resources.ApplyResources(this.m_detailsCmdItem, "m_detailsCmdItem");
			this.m_detailsCmdItem.CategoryGuid = new System.Guid("69e0262c-c412-402f-972e-c291988bedef");
			this.m_detailsCmdItem.Down = true;
			this.m_detailsCmdItem.Id = 11;
			this.m_detailsCmdItem.Name = "m_detailsCmdItem";
			this.m_detailsCmdItem.DownChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.OnDetailsDownChanged);
			// 
			// m_dataSourceCmdItem
			// 
			resources.ApplyResources(this.m_dataSourceCmdItem, "m_dataSourceCmdItem");
			this.m_dataSourceCmdItem.Id = 50;
			this.m_dataSourceCmdItem.Name = "m_dataSourceCmdItem";
			this.m_dataSourceCmdItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnDataSource);
			// 
			// m_barsCustomizeItems
			// 
			resources.ApplyResources(this.m_barsCustomizeItems, "m_barsCustomizeItems");
			this.m_barsCustomizeItems.CategoryGuid = new System.Guid("69e0262c-c412-402f-972e-c291988bedef");
			this.m_barsCustomizeItems.Id = 41;
			this.m_barsCustomizeItems.Name = "m_barsCustomizeItems";
			this.m_barsCustomizeItems.ShowCustomizationItem = false;
			// 
			// m_actionsMenuItem
			// 
			resources.ApplyResources(this.m_actionsMenuItem, "m_actionsMenuItem");
			this.m_actionsMenuItem.CategoryGuid = new System.Guid("35450393-5b95-4f37-a328-8e1d4087288f");
			this.m_actionsMenuItem.Id = 27;
			this.m_actionsMenuItem.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.m_addFilesCmdItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_addFoldersCmdItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_addFileSheetsCmdItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_addItemsCmdItem, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_addItemSheetsCmdItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_removeCmdItem, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_moveUpCmdItem, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_moveDownCmdItem)});
			this.m_actionsMenuItem.Name = "m_actionsMenuItem";
			// 
			// m_addFilesCmdItem
			// 
			resources.ApplyResources(this.m_addFilesCmdItem, "m_addFilesCmdItem");
			this.m_addFilesCmdItem.CategoryGuid = new System.Guid("35450393-5b95-4f37-a328-8e1d4087288f");
			this.m_addFilesCmdItem.Id = 13;
			this.m_addFilesCmdItem.Name = "m_addFilesCmdItem";
			this.m_addFilesCmdItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnAddFiles);
			// 
			// m_addFoldersCmdItem
			// 
			resources.ApplyResources(this.m_addFoldersCmdItem, "m_addFoldersCmdItem");
			this.m_addFoldersCmdItem.CategoryGuid = new System.Guid("35450393-5b95-4f37-a328-8e1d4087288f");
			this.m_addFoldersCmdItem.Id = 14;
			this.m_addFoldersCmdItem.Name = "m_addFoldersCmdItem";
			this.m_addFoldersCmdItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnAddFolders);
			// 
			// m_addFileSheetsCmdItem
			// 
			resources.ApplyResources(this.m_addFileSheetsCmdItem, "m_addFileSheetsCmdItem");
			this.m_addFileSheetsCmdItem.CategoryGuid = new System.Guid("35450393-5b95-4f37-a328-8e1d4087288f");
			this.m_addFileSheetsCmdItem.Id = 15;
			this.m_addFileSheetsCmdItem.Name = "m_addFileSheetsCmdItem";
			this.m_addFileSheetsCmdItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnAddRelatedFile);
			// 
			// m_addItemsCmdItem
			// 
			resources.ApplyResources(this.m_addItemsCmdItem, "m_addItemsCmdItem");
			this.m_addItemsCmdItem.CategoryGuid = new System.Guid("35450393-5b95-4f37-a328-8e1d4087288f");
			this.m_addItemsCmdItem.Id = 46;
			this.m_addItemsCmdItem.Name = "m_addItemsCmdItem";
			this.m_addItemsCmdItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnAddItems);
			// 
			// m_addItemSheetsCmdItem
			// 
			resources.ApplyResources(this.m_addItemSheetsCmdItem, "m_addItemSheetsCmdItem");
			this.m_addItemSheetsCmdItem.CategoryGuid = new System.Guid("35450393-5b95-4f37-a328-8e1d4087288f");
			this.m_addItemSheetsCmdItem.Id = 49;
			this.m_addItemSheetsCmdItem.Name = "m_addItemSheetsCmdItem";
			this.m_addItemSheetsCmdItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnAddRelatedItem);
			// 
			// m_removeCmdItem
			// 
			resources.ApplyResources(this.m_removeCmdItem, "m_removeCmdItem");
			this.m_removeCmdItem.CategoryGuid = new System.Guid("35450393-5b95-4f37-a328-8e1d4087288f");
			this.m_removeCmdItem.Id = 8;
			this.m_removeCmdItem.ItemShortcut = new DevExpress.XtraBars.BarShortcut(((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.X))));
			this.m_removeCmdItem.Name = "m_removeCmdItem";
			// 
			// m_moveUpCmdItem
			// 
			resources.ApplyResources(this.m_moveUpCmdItem, "m_moveUpCmdItem");
			this.m_moveUpCmdItem.CategoryGuid = new System.Guid("35450393-5b95-4f37-a328-8e1d4087288f");
			this.m_moveUpCmdItem.Id = 9;
			this.m_moveUpCmdItem.Name = "m_moveUpCmdItem";
			this.m_moveUpCmdItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnMoveUp);
			// 
			// m_moveDownCmdItem
			// 
			resources.ApplyResources(this.m_moveDownCmdItem, "m_moveDownCmdItem");
			this.m_moveDownCmdItem.CategoryGuid = new System.Guid("35450393-5b95-4f37-a328-8e1d4087288f");
			this.m_moveDownCmdItem.Id = 10;
			this.m_moveDownCmdItem.Name = "m_moveDownCmdItem";
			this.m_moveDownCmdItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnMoveDown);
			// 
			// m_helpMenuItem
			// 
			resources.ApplyResources(this.m_helpMenuItem, "m_helpMenuItem");
			this.m_helpMenuItem.CategoryGuid = new System.Guid("94d4b607-ab04-4c4c-80b8-ba2a5524ec06");
			this.m_helpMenuItem.Id = 19;
			this.m_helpMenuItem.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.m_plotHelpTopicsCmdItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_psHelpTopicCmdItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_aboutPSCmdItem, true)});
			this.m_helpMenuItem.Name = "m_helpMenuItem";
			// 
			// m_plotHelpTopicsCmdItem
			// 
			resources.ApplyResources(this.m_plotHelpTopicsCmdItem, "m_plotHelpTopicsCmdItem");
			this.m_plotHelpTopicsCmdItem.CategoryGuid = new System.Guid("94d4b607-ab04-4c4c-80b8-ba2a5524ec06");
			this.m_plotHelpTopicsCmdItem.Id = 35;
			this.m_plotHelpTopicsCmdItem.ItemShortcut = new DevExpress.XtraBars.BarShortcut(System.Windows.Forms.Keys.F1);
			this.m_plotHelpTopicsCmdItem.Name = "m_plotHelpTopicsCmdItem";
			this.m_plotHelpTopicsCmdItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnPlotHelp);
			// 
			// m_psHelpTopicCmdItem
			// 
			resources.ApplyResources(this.m_psHelpTopicCmdItem, "m_psHelpTopicCmdItem");
			this.m_psHelpTopicCmdItem.CategoryGuid = new System.Guid("94d4b607-ab04-4c4c-80b8-ba2a5524ec06");
			this.m_psHelpTopicCmdItem.Id = 34;
			this.m_psHelpTopicCmdItem.Name = "m_psHelpTopicCmdItem";
			this.m_psHelpTopicCmdItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnProductStreamHelp);
			// 
			// m_aboutPSCmdItem
			// 
			resources.ApplyResources(this.m_aboutPSCmdItem, "m_aboutPSCmdItem");
			this.m_aboutPSCmdItem.CategoryGuid = new System.Guid("94d4b607-ab04-4c4c-80b8-ba2a5524ec06");
			this.m_aboutPSCmdItem.Id = 36;
			this.m_aboutPSCmdItem.Name = "m_aboutPSCmdItem";
			this.m_aboutPSCmdItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnAbout);
			// 
			// m_plotManagerToolBar
			// 
			this.m_plotManagerToolBar.BarName = "Tool Bar";
			this.m_plotManagerToolBar.DockCol = 0;
			this.m_plotManagerToolBar.DockRow = 1;
			this.m_plotManagerToolBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
			this.m_plotManagerToolBar.FloatLocation = new System.Drawing.Point(45, 220);
			this.m_plotManagerToolBar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.m_newListCmdItem, DevExpress.XtraBars.BarItemPaintStyle.Standard),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_openListCmdItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_saveToVaultCmdItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_saveCmdItem),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.m_refreshCmdItem, "", true, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.Standard),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.m_submitCmdItem, "", true, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.m_addCmdItem, "", true, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.m_removeCmdItem, "", true, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_moveUpCmdItem, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_moveDownCmdItem),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.m_detailsCmdItem, "", true, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_plotHelpTopicsCmdItem, true)});
			resources.ApplyResources(this.m_plotManagerToolBar, "m_plotManagerToolBar");
			// 
			// m_addCmdItem
			// 
			this.m_addCmdItem.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
			resources.ApplyResources(this.m_addCmdItem, "m_addCmdItem");
			this.m_addCmdItem.CategoryGuid = new System.Guid("35450393-5b95-4f37-a328-8e1d4087288f");
			this.m_addCmdItem.DropDownControl = this.m_addPopupMenu;
			this.m_addCmdItem.Id = 44;
			this.m_addCmdItem.Name = "m_addCmdItem";
			this.m_addCmdItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnAddRelatedFile);
			// 
			// m_addPopupMenu
			// 
			this.m_addPopupMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.m_addFilesCmdItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_addFoldersCmdItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_addFileSheetsCmdItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_addItemsCmdItem, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_addItemSheetsCmdItem)});
			this.m_addPopupMenu.Manager = this.m_plotManagerBarManager;
			this.m_addPopupMenu.Name = "m_addPopupMenu";
			// 
			// m_plotManagerStatusBar
			// 
			this.m_plotManagerStatusBar.BarName = "Status Bar";
			this.m_plotManagerStatusBar.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Bottom;
			this.m_plotManagerStatusBar.DockCol = 0;
			this.m_plotManagerStatusBar.DockRow = 0;
			this.m_plotManagerStatusBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Bottom;
			this.m_plotManagerStatusBar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.m_objectCountStaticItem)});
			this.m_plotManagerStatusBar.OptionsBar.AllowQuickCustomization = false;
			this.m_plotManagerStatusBar.OptionsBar.DrawDragBorder = false;
			this.m_plotManagerStatusBar.OptionsBar.DrawSizeGrip = true;
			this.m_plotManagerStatusBar.OptionsBar.UseWholeRow = true;
			resources.ApplyResources(this.m_plotManagerStatusBar, "m_plotManagerStatusBar");
			// 
			// m_objectCountStaticItem
			// 
			this.m_objectCountStaticItem.AutoSize = DevExpress.XtraBars.BarStaticItemSize.Spring;
			this.m_objectCountStaticItem.Id = 45;
			this.m_objectCountStaticItem.Name = "m_objectCountStaticItem";
			resources.ApplyResources(this.m_objectCountStaticItem, "m_objectCountStaticItem");
			this.m_objectCountStaticItem.Width = 32;
			// 
			// PlotManagerDialog
			// 
			this.Appearance.Options.UseFont = true;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_plotJobPanel);
			this.Controls.Add(this.m_infoTableLayoutPanel);
			this.Controls.Add(this.barDockControlLeft);
			this.Controls.Add(this.barDockControlRight);
			this.Controls.Add(this.barDockControlBottom);
			this.Controls.Add(this.barDockControlTop);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			this.m_helpProviderDialog.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
			this.HelpKeyword = "ID_plothelpmenu.htm";
			this.m_helpProviderDialog.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
			this.LookAndFeel.SkinName = "DevExpress Style";
			this.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Office2003;
			this.LookAndFeel.UseWindowsXPTheme = true;
			this.MinimizeBox = true;
			this.Name = "PlotManagerDialog";
			this.PersistLocation = true;
			this.m_helpProviderDialog.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
			this.ShowInTaskbar = true;
			((System.ComponentModel.ISupportInitialize)(this.m_plotJobNameTextBox.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_plotListGridControl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_plotListGridView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_sheetImageComboBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_copyColumnSpinEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_deviceColumnComboBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_sizeColumnComboBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_scaleColumnComboBox)).EndInit();
			this.m_infoTableLayoutPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.m_previewGroupBox)).EndInit();
			this.m_plotJobPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.m_plotManagerBarManager)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_addPopupMenu)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
		#region private members

		/// <summary>
		/// Page starts as null in the designer and holds no page until one is assigned.
		/// </summary>
		private PlotManagerPageSetup	m_plotManagerPageSetup;
		private System.Windows.Forms.TableLayoutPanel m_infoTableLayoutPanel;
		private DevExpress.XtraEditors.GroupControl m_previewGroupBox;
		private DevExpress.XtraBars.BarManager m_plotManagerBarManager;
		private DevExpress.XtraBars.Bar m_plotManagerMenuBar;
		private DevExpress.XtraBars.Bar m_plotManagerToolBar;
		private DevExpress.XtraBars.Bar m_plotManagerStatusBar;
		
		private BarButtonItem m_openListCmdItem;
		private BarButtonItem m_saveCmdItem;
		private BarButtonItem m_saveAsCmdItem;
		private BarButtonItem m_newListCmdItem;
		private BarButtonItem m_refreshCmdItem;
		private BarButtonItem m_submitCmdItem;
		private BarButtonItem m_removeCmdItem;
		private BarButtonItem m_moveUpCmdItem;
		private BarButtonItem m_moveDownCmdItem;
		private BarButtonItem m_exportCmdItem;
		private BarButtonItem m_detailsCmdItem;
		private BarButtonItem m_closeCmdItem;
		private BarButtonItem m_plotHelpTopicsCmdItem;
		private BarButtonItem m_openFromVaultCmdItem;
		private BarButtonItem m_addFilesCmdItem;
		private BarButtonItem m_addFoldersCmdItem;
		private BarButtonItem m_addFileSheetsCmdItem;
		private BarButtonItem m_addItemsCmdItem;
		private BarButtonItem m_addItemSheetsCmdItem;	
		private BarButtonItem m_saveToVaultCmdItem;
		private BarButtonItem m_pageSetupCmdItem;
		private BarButtonItem m_printCmdItem;
		private BarButtonItem m_printPreviewCmdItem;
		private BarButtonItem m_copyCmdItem;
		private BarButtonItem m_selectAllCmdItem;
		private BarButtonItem m_optionsCmdItem;	
		private BarButtonItem m_dataSourceCmdItem;	
		private BarButtonItem m_psHelpTopicCmdItem;
		private BarButtonItem m_aboutPSCmdItem;		
		private BarButtonItem m_loginCmdItem;
		private BarButtonItem m_logoutCmdItem;
		/// <summary>
		/// A drop-down button whose menu lists the add commands. Clicking the button itself runs
		/// the same handler as the add-file-sheets command.
		/// </summary>
		private BarButtonItem m_addCmdItem;	

		/// <summary>
		/// Springs to fill the spare width of the status bar.
		/// </summary>
		private BarStaticItem m_objectCountStaticItem;
		private BarToolbarsListItem m_barsCustomizeItems;
		
		private BarSubItem m_fileMenuItem;
		private BarSubItem m_editMenuItem;
		private BarSubItem m_viewMenuItem;
		private BarSubItem m_actionsMenuItem;
		private BarSubItem m_helpMenuItem;
		private PopupMenu m_addPopupMenu;
		private GridColumn m_fileIconGridColumn;
		private GridColumn m_sheetNameGridColumn;
		private GridColumn m_revisionGridColumn;
		private GridColumn m_plotDataGridColumn;
		private GridColumn m_fileNameGridColumn;
		private GridColumn m_locationGridColumn;
		private GridColumn m_sheetSizeGridColumn;
		/// <summary>
		/// Edited through m_copyColumnSpinEdit, which accepts whole numbers from 1 to 100 only.
		/// </summary>
		private GridColumn m_copiesGridColumn;
		private GridColumn m_deviceGridColumn;
		private GridColumn m_pageSetupGridColumn;
		private GridColumn m_sizeGridColumn;
		private GridColumn m_scaleGridColumn;

		private System.Windows.Forms.Panel m_plotJobPanel;
		private DevExpress.XtraEditors.Repository.RepositoryItemComboBox m_sizeColumnComboBox;
		private DevExpress.XtraEditors.Repository.RepositoryItemComboBox m_scaleColumnComboBox;
		private DevExpress.XtraEditors.Repository.RepositoryItemComboBox m_deviceColumnComboBox;
		private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox m_sheetImageComboBox;
		/// <summary>
		/// IsFloatValue is false, so a copy count can never be fractional.
		/// </summary>
		private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit m_copyColumnSpinEdit;
		private GridControl m_plotListGridControl;
		/// <summary>
		/// MultiSelect is on, so handlers for remove, copy and move must work on a set of rows, not
		/// only the focused one.
		/// </summary>
		private DevExpress.XtraGrid.Views.Grid.GridView m_plotListGridView;	
		private DevExpress.XtraEditors.TextEdit m_plotJobNameTextBox;
		private System.Windows.Forms.Label m_plotJobNameLabel;
		private DevExpress.Utils.ToolTipController m_plotListToolTipController;
		#endregion
	}
}
