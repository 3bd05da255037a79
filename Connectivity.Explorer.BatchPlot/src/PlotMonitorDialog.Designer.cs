namespace Connectivity.Explorer.BatchPlot
{
   partial class PlotMonitorDialog
   {
      private System.ComponentModel.IContainer components;
      private DevExpress.XtraBars.BarManager m_plotMonitorBarManager;
      private DevExpress.XtraBars.Bar m_plotMonitorMenuBar;
      private DevExpress.XtraBars.BarSubItem m_fileMenuItem;
      private DevExpress.XtraBars.BarSubItem m_editMenuItem;
      private DevExpress.XtraBars.BarSubItem m_viewMenuItem;
      private DevExpress.XtraBars.BarSubItem m_helpMenuItem;
      private DevExpress.XtraBars.Bar m_plotMonitorStatusBar;
      private DevExpress.XtraBars.BarStaticItem m_plotJobCountStatusItem;
      private DevExpress.XtraBars.BarDockControl barDockControlTop;
      private DevExpress.XtraBars.BarDockControl barDockControlBottom;
      private DevExpress.XtraBars.BarDockControl barDockControlLeft;
      private DevExpress.XtraBars.BarDockControl barDockControlRight;
      private DevExpress.XtraGrid.GridControl m_plotMonitorGridControl;
      private DevExpress.XtraBars.Bar m_plotMonitorToolBar;
      private DevExpress.XtraBars.BarButtonItem m_runCmdItem;
      private DevExpress.XtraBars.BarButtonItem m_stopCmdItem;
      private DevExpress.XtraBars.BarButtonItem m_pauseCmdItem;
      private DevExpress.XtraBars.BarSubItem m_actionsMenuItem;
      private DevExpress.XtraBars.BarButtonItem m_exportCmdItem;
      private DevExpress.XtraBars.BarButtonItem m_pageSetupCmdItem;
      private DevExpress.XtraBars.BarButtonItem m_printCmdItem;
      private DevExpress.XtraBars.BarButtonItem m_printPreviewCmdItem;
      private DevExpress.XtraBars.BarButtonItem m_closeCmdItem;
      private DevExpress.XtraBars.BarButtonItem m_copyCmdItem;
      private DevExpress.XtraBars.BarButtonItem m_selectAllCmdItem;
      private DevExpress.XtraBars.BarButtonItem m_psHelpTopicsCmdItem;
      private DevExpress.XtraBars.BarButtonItem m_plotHelpTopicsCmdItem;
      private DevExpress.XtraBars.BarButtonItem m_aboutPSCmdItem;
      private DevExpress.XtraGrid.Views.Grid.GridView m_plotMonitorGridView;
      private DevExpress.XtraGrid.Columns.GridColumn m_fileNameGridColumn;
      private DevExpress.XtraGrid.Columns.GridColumn m_sheetNameGridColumn;
      private DevExpress.XtraGrid.Columns.GridColumn m_statusGridColumn;
      private DevExpress.XtraGrid.Columns.GridColumn m_copiesGridColumn;
      private DevExpress.XtraGrid.Columns.GridColumn m_deviceGridColumn;
      private DevExpress.XtraGrid.Columns.GridColumn m_elapsedtimeGridColumn;
      private DevExpress.XtraGrid.Columns.GridColumn m_detailsGridColumn;
      private DevExpress.XtraBars.BarToolbarsListItem m_barsCustomizeItems;
      private DevExpress.XtraGrid.Columns.GridColumn m_jobnameGridColumn;
      private DevExpress.XtraBars.BarToolbarsListItem barToolbarsListItem1;
      private DevExpress.XtraGrid.Columns.GridColumn m_jobIdGridColumn;
      private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox m_sheetImageComboBox;
      private DevExpress.XtraGrid.Columns.GridColumn m_fileIconGridColumn;
      private DevExpress.XtraBars.BarEditItem m_plotProgressBar;
      private DevExpress.XtraEditors.Repository.RepositoryItemProgressBar m_repositoryItemProgressBar;
      private DevExpress.XtraBars.BarStaticItem barStaticItem;

      #region Windows Form Designer generated code

      private void InitializeComponent()
      {
         this.components = new System.ComponentModel.Container();
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PlotMonitorDialog));
         this.m_plotMonitorGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
         this.m_fileIconGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
         this.m_fileNameGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
         this.m_sheetNameGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
         this.m_sheetImageComboBox = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
         this.m_statusGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
         this.m_copiesGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
         this.m_deviceGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
         this.m_elapsedtimeGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
         this.m_detailsGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
         this.m_jobnameGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
         this.m_jobIdGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
         this.m_plotMonitorGridControl = new DevExpress.XtraGrid.GridControl();
         this.m_plotMonitorBarManager = new DevExpress.XtraBars.BarManager(this.components);
         this.m_plotMonitorMenuBar = new DevExpress.XtraBars.Bar();
         this.m_fileMenuItem = new DevExpress.XtraBars.BarSubItem();
         this.m_exportCmdItem = new DevExpress.XtraBars.BarButtonItem();
         this.m_pageSetupCmdItem = new DevExpress.XtraBars.BarButtonItem();
         this.m_printCmdItem = new DevExpress.XtraBars.BarButtonItem();
         this.m_printPreviewCmdItem = new DevExpress.XtraBars.BarButtonItem();
         this.m_closeCmdItem = new DevExpress.XtraBars.BarButtonItem();
         this.m_editMenuItem = new DevExpress.XtraBars.BarSubItem();
         this.m_copyCmdItem = new DevExpress.XtraBars.BarButtonItem();
         this.m_selectAllCmdItem = new DevExpress.XtraBars.BarButtonItem();
         this.m_viewMenuItem = new DevExpress.XtraBars.BarSubItem();
         this.m_barsCustomizeItems = new DevExpress.XtraBars.BarToolbarsListItem();
         this.m_actionsMenuItem = new DevExpress.XtraBars.BarSubItem();
         this.m_runCmdItem = new DevExpress.XtraBars.BarButtonItem();
         this.m_stopCmdItem = new DevExpress.XtraBars.BarButtonItem();
         this.m_pauseCmdItem = new DevExpress.XtraBars.BarButtonItem();
         this.m_helpMenuItem = new DevExpress.XtraBars.BarSubItem();
         this.m_psHelpTopicsCmdItem = new DevExpress.XtraBars.BarButtonItem();
         this.m_plotHelpTopicsCmdItem = new DevExpress.XtraBars.BarButtonItem();
         this.m_aboutPSCmdItem = new DevExpress.XtraBars.BarButtonItem();
         this.m_plotMonitorStatusBar = new DevExpress.XtraBars.Bar();
         this.m_plotJobCountStatusItem = new DevExpress.XtraBars.BarStaticItem();
         this.barStaticItem = new DevExpress.XtraBars.BarStaticItem();
         this.m_plotProgressBar = new DevExpress.XtraBars.BarEditItem();
         this.m_repositoryItemProgressBar = new DevExpress.XtraEditors.Repository.RepositoryItemProgressBar();
         this.m_plotMonitorToolBar = new DevExpress.XtraBars.Bar();
         this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
         this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
         this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
         this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
         this.barToolbarsListItem1 = new DevExpress.XtraBars.BarToolbarsListItem();
         ((System.ComponentModel.ISupportInitialize)(this.m_plotMonitorGridView)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.m_sheetImageComboBox)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.m_plotMonitorGridControl)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.m_plotMonitorBarManager)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.m_repositoryItemProgressBar)).BeginInit();
         this.SuspendLayout();
         // 
         // m_plotMonitorGridView
         // 
         this.m_plotMonitorGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.m_fileIconGridColumn,
            this.m_fileNameGridColumn,
            this.m_sheetNameGridColumn,
            this.m_statusGridColumn,
            this.m_copiesGridColumn,
            this.m_deviceGridColumn,
            this.m_elapsedtimeGridColumn,
            this.m_detailsGridColumn,
            this.m_jobnameGridColumn,
            this.m_jobIdGridColumn});
         this.m_plotMonitorGridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
         this.m_plotMonitorGridView.GridControl = this.m_plotMonitorGridControl;
         this.m_plotMonitorGridView.GroupCount = 1;
         this.m_plotMonitorGridView.Name = "m_plotMonitorGridView";
         this.m_plotMonitorGridView.OptionsBehavior.AutoExpandAllGroups = true;
         this.m_plotMonitorGridView.OptionsBehavior.Editable = false;
         this.m_plotMonitorGridView.OptionsCustomization.AllowColumnMoving = false;
         this.m_plotMonitorGridView.OptionsCustomization.AllowFilter = false;
         this.m_plotMonitorGridView.OptionsCustomization.AllowSort = false;
         this.m_plotMonitorGridView.OptionsMenu.EnableColumnMenu = false;
         this.m_plotMonitorGridView.OptionsMenu.EnableFooterMenu = false;
         this.m_plotMonitorGridView.OptionsMenu.EnableGroupPanelMenu = false;
         this.m_plotMonitorGridView.OptionsPrint.UsePrintStyles = true;
         this.m_plotMonitorGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
         this.m_plotMonitorGridView.OptionsSelection.MultiSelect = true;
         this.m_plotMonitorGridView.OptionsSelection.UseIndicatorForSelection = false;
         this.m_plotMonitorGridView.OptionsView.ColumnAutoWidth = false;
         this.m_plotMonitorGridView.OptionsView.ShowGroupPanel = false;
         this.m_plotMonitorGridView.OptionsView.ShowIndicator = false;
         this.m_plotMonitorGridView.OptionsView.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowOnlyInEditor;
         this.m_plotMonitorGridView.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.m_jobnameGridColumn, DevExpress.Data.ColumnSortOrder.Ascending)});
         this.m_plotMonitorGridView.RowCellStyle += new DevExpress.XtraGrid.Views.Grid.RowCellStyleEventHandler(this.OnRowCellStyle);
         this.m_plotMonitorGridView.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.OnCustomDrawCell);
         this.m_plotMonitorGridView.CustomColumnSort += new DevExpress.XtraGrid.Views.Base.CustomColumnSortEventHandler(this.OnCustomColumnSort);
         this.m_plotMonitorGridView.CustomDrawGroupRow += new DevExpress.XtraGrid.Views.Base.RowObjectCustomDrawEventHandler(this.OnCustomDrawGroupRow);
         this.m_plotMonitorGridView.CustomColumnGroup += new DevExpress.XtraGrid.Views.Base.CustomColumnSortEventHandler(this.OnCustomColumnGroup);
         this.m_plotMonitorGridView.PopupMenuShowing += new DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventHandler(this.m_plotMonitorGridView_PopupMenuShowing);
         // 
         // m_fileIconGridColumn
         // 
         resources.ApplyResources(this.m_fileIconGridColumn, "m_fileIconGridColumn");
         this.m_fileIconGridColumn.Name = "m_fileIconGridColumn";
         this.m_fileIconGridColumn.OptionsColumn.AllowEdit = false;
         this.m_fileIconGridColumn.OptionsColumn.AllowMove = false;
         this.m_fileIconGridColumn.OptionsColumn.AllowSize = false;
         this.m_fileIconGridColumn.OptionsColumn.FixedWidth = true;
         this.m_fileIconGridColumn.OptionsColumn.ReadOnly = true;
         this.m_fileIconGridColumn.OptionsColumn.ShowCaption = false;
         this.m_fileIconGridColumn.OptionsColumn.ShowInCustomizationForm = false;
         // 
         // m_fileNameGridColumn
         // 
         resources.ApplyResources(this.m_fileNameGridColumn, "m_fileNameGridColumn");
         this.m_fileNameGridColumn.Name = "m_fileNameGridColumn";
         this.m_fileNameGridColumn.OptionsColumn.ReadOnly = true;
         // 
         // m_sheetNameGridColumn
         // 
         resources.ApplyResources(this.m_sheetNameGridColumn, "m_sheetNameGridColumn");
         this.m_sheetNameGridColumn.ColumnEdit = this.m_sheetImageComboBox;
         this.m_sheetNameGridColumn.Name = "m_sheetNameGridColumn";
         this.m_sheetNameGridColumn.OptionsColumn.AllowEdit = false;
         this.m_sheetNameGridColumn.OptionsColumn.ReadOnly = true;
         // 
         // m_sheetImageComboBox
         // 
         resources.ApplyResources(this.m_sheetImageComboBox, "m_sheetImageComboBox");
         this.m_sheetImageComboBox.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
         this.m_sheetImageComboBox.Name = "m_sheetImageComboBox";
         // 
         // m_statusGridColumn
         // 
         resources.ApplyResources(this.m_statusGridColumn, "m_statusGridColumn");
         this.m_statusGridColumn.Name = "m_statusGridColumn";
         this.m_statusGridColumn.OptionsColumn.ReadOnly = true;
         // 
         // m_copiesGridColumn
         // 
         this.m_copiesGridColumn.AppearanceCell.Options.UseTextOptions = true;
         this.m_copiesGridColumn.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
         this.m_copiesGridColumn.AppearanceHeader.Options.UseTextOptions = true;
         this.m_copiesGridColumn.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
         resources.ApplyResources(this.m_copiesGridColumn, "m_copiesGridColumn");
         this.m_copiesGridColumn.Name = "m_copiesGridColumn";
         this.m_copiesGridColumn.OptionsColumn.ReadOnly = true;
         // 
         // m_deviceGridColumn
         // 
         resources.ApplyResources(this.m_deviceGridColumn, "m_deviceGridColumn");
         this.m_deviceGridColumn.Name = "m_deviceGridColumn";
         this.m_deviceGridColumn.OptionsColumn.ReadOnly = true;
         // 
         // m_elapsedtimeGridColumn
         // 
         resources.ApplyResources(this.m_elapsedtimeGridColumn, "m_elapsedtimeGridColumn");
         this.m_elapsedtimeGridColumn.Name = "m_elapsedtimeGridColumn";
         this.m_elapsedtimeGridColumn.OptionsColumn.ReadOnly = true;
         // 
         // m_detailsGridColumn
         // 
         resources.ApplyResources(this.m_detailsGridColumn, "m_detailsGridColumn");
         this.m_detailsGridColumn.Name = "m_detailsGridColumn";
         this.m_detailsGridColumn.OptionsColumn.ReadOnly = true;
         // 
         // m_jobnameGridColumn
         // 
         resources.ApplyResources(this.m_jobnameGridColumn, "m_jobnameGridColumn");
         this.m_jobnameGridColumn.Name = "m_jobnameGridColumn";
         this.m_jobnameGridColumn.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;
         // 
         // m_jobIdGridColumn
         // 
         resources.ApplyResources(this.m_jobIdGridColumn, "m_jobIdGridColumn");
         this.m_jobIdGridColumn.Name = "m_jobIdGridColumn";
         // 
         // m_plotMonitorGridControl
         // 
         resources.ApplyResources(this.m_plotMonitorGridControl, "m_plotMonitorGridControl");
         this.m_plotMonitorGridControl.EmbeddedNavigator.Name = "";
         this.m_plotMonitorGridControl.MainView = this.m_plotMonitorGridView;
         this.m_plotMonitorGridControl.Name = "m_plotMonitorGridControl";
         this.m_plotMonitorGridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.m_sheetImageComboBox});
         this.m_plotMonitorGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.m_plotMonitorGridView});
         // 
         // m_plotMonitorBarManager
         // 
         this.m_plotMonitorBarManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.m_plotMonitorMenuBar,
            this.m_plotMonitorStatusBar,
            this.m_plotMonitorToolBar});
         this.m_plotMonitorBarManager.Categories.AddRange(new DevExpress.XtraBars.BarManagerCategory[] {
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("m_plotMonitorBarManager.Categories"))),
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("m_plotMonitorBarManager.Categories1"))),
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("m_plotMonitorBarManager.Categories2"))),
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("m_plotMonitorBarManager.Categories3"))),
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("m_plotMonitorBarManager.Categories4"))),
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("m_plotMonitorBarManager.Categories5")))});
         this.m_plotMonitorBarManager.DockControls.Add(this.barDockControlTop);
         this.m_plotMonitorBarManager.DockControls.Add(this.barDockControlBottom);
         this.m_plotMonitorBarManager.DockControls.Add(this.barDockControlLeft);
         this.m_plotMonitorBarManager.DockControls.Add(this.barDockControlRight);
         this.m_plotMonitorBarManager.Form = this;
         this.m_plotMonitorBarManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.m_fileMenuItem,
            this.m_editMenuItem,
            this.m_viewMenuItem,
            this.m_helpMenuItem,
            this.m_plotJobCountStatusItem,
            this.m_runCmdItem,
            this.m_stopCmdItem,
            this.m_pauseCmdItem,
            this.m_actionsMenuItem,
            this.m_exportCmdItem,
            this.m_pageSetupCmdItem,
            this.m_printCmdItem,
            this.m_printPreviewCmdItem,
            this.m_closeCmdItem,
            this.m_copyCmdItem,
            this.m_selectAllCmdItem,
            this.m_psHelpTopicsCmdItem,
            this.m_plotHelpTopicsCmdItem,
            this.m_aboutPSCmdItem,
            this.m_barsCustomizeItems,
            this.barToolbarsListItem1,
            this.m_plotProgressBar,
            this.barStaticItem});
         this.m_plotMonitorBarManager.MainMenu = this.m_plotMonitorMenuBar;
         this.m_plotMonitorBarManager.MaxItemId = 30;
         this.m_plotMonitorBarManager.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.m_repositoryItemProgressBar});
         this.m_plotMonitorBarManager.StatusBar = this.m_plotMonitorStatusBar;
         this.m_plotMonitorBarManager.CreateCustomizationForm += new DevExpress.XtraBars.CreateCustomizationFormEventHandler(this.OnCreateCustomizationForm);
         // 
         // m_plotMonitorMenuBar
         // 
         this.m_plotMonitorMenuBar.BarName = "Menu";
         this.m_plotMonitorMenuBar.DockCol = 0;
         this.m_plotMonitorMenuBar.DockRow = 0;
         this.m_plotMonitorMenuBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
         this.m_plotMonitorMenuBar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.m_fileMenuItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_editMenuItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_viewMenuItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_actionsMenuItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_helpMenuItem)});
         this.m_plotMonitorMenuBar.OptionsBar.AllowQuickCustomization = false;
         this.m_plotMonitorMenuBar.OptionsBar.DrawDragBorder = false;
         this.m_plotMonitorMenuBar.OptionsBar.UseWholeRow = true;
         resources.ApplyResources(this.m_plotMonitorMenuBar, "m_plotMonitorMenuBar");
         // 
         // m_fileMenuItem
         // 
         resources.ApplyResources(this.m_fileMenuItem, "m_fileMenuItem");
         this.m_fileMenuItem.CategoryGuid = new System.Guid("3dd29ecb-092f-4162-b842-ed6b04186065");
         this.m_fileMenuItem.Id = 0;
         this.m_fileMenuItem.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.m_exportCmdItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_pageSetupCmdItem, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_printCmdItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_printPreviewCmdItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_closeCmdItem, true)});
         this.m_fileMenuItem.Name = "m_fileMenuItem";
         // 
         // m_exportCmdItem
         // 
         resources.ApplyResources(this.m_exportCmdItem, "m_exportCmdItem");
         this.m_exportCmdItem.CategoryGuid = new System.Guid("3dd29ecb-092f-4162-b842-ed6b04186065");
         this.m_exportCmdItem.Id = 12;
         this.m_exportCmdItem.Name = "m_exportCmdItem";
         this.m_exportCmdItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnExport);
         // 
         // m_pageSetupCmdItem
         // 
         resources.ApplyResources(this.m_pageSetupCmdItem, "m_pageSetupCmdItem");
         this.m_pageSetupCmdItem.CategoryGuid = new System.Guid("3dd29ecb-092f-4162-b842-ed6b04186065");
         this.m_pageSetupCmdItem.Id = 13;
         this.m_pageSetupCmdItem.Name = "m_pageSetupCmdItem";
         this.m_pageSetupCmdItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnPageSetup);
         // 
         // m_printCmdItem
         // 
         resources.ApplyResources(this.m_printCmdItem, "m_printCmdItem");
         this.m_printCmdItem.CategoryGuid = new System.Guid("3dd29ecb-092f-4162-b842-ed6b04186065");
         this.m_printCmdItem.Id = 14;
         this.m_printCmdItem.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P));
         this.m_printCmdItem.Name = "m_printCmdItem";
         this.m_printCmdItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnPrint);
         // 
         // m_printPreviewCmdItem
         // 
         resources.ApplyResources(this.m_printPreviewCmdItem, "m_printPreviewCmdItem");
         this.m_printPreviewCmdItem.CategoryGuid = new System.Guid("3dd29ecb-092f-4162-b842-ed6b04186065");
         this.m_printPreviewCmdItem.Id = 15;
         this.m_printPreviewCmdItem.Name = "m_printPreviewCmdItem";
         this.m_printPreviewCmdItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnPrintPriview);
         // 
         // m_closeCmdItem
         // 
         resources.ApplyResources(this.m_closeCmdItem, "m_closeCmdItem");
         this.m_closeCmdItem.CategoryGuid = new System.Guid("3dd29ecb-092f-4162-b842-ed6b04186065");
         this.m_closeCmdItem.Id = 17;
         this.m_closeCmdItem.Name = "m_closeCmdItem";
         this.m_closeCmdItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnClose);
         // 
         // m_editMenuItem
         // 
         resources.ApplyResources(this.m_editMenuItem, "m_editMenuItem");
         this.m_editMenuItem.CategoryGuid = new System.Guid("c4bedd6d-7343-4bff-989b-ba36acfb5d30");
         this.m_editMenuItem.Id = 1;
         this.m_editMenuItem.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.m_copyCmdItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_selectAllCmdItem)});
         this.m_editMenuItem.Name = "m_editMenuItem";
         // 
         // m_copyCmdItem
         // 
         resources.ApplyResources(this.m_copyCmdItem, "m_copyCmdItem");
         this.m_copyCmdItem.CategoryGuid = new System.Guid("c4bedd6d-7343-4bff-989b-ba36acfb5d30");
         this.m_copyCmdItem.Id = 18;
         this.m_copyCmdItem.Name = "m_copyCmdItem";
         this.m_copyCmdItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnCopy);
         // 
         // m_selectAllCmdItem
         // 
         resources.ApplyResources(this.m_selectAllCmdItem, "m_selectAllCmdItem");
         this.m_selectAllCmdItem.CategoryGuid = new System.Guid("c4bedd6d-7343-4bff-989b-ba36acfb5d30");
         this.m_selectAllCmdItem.Id = 19;
         this.m_selectAllCmdItem.Name = "m_selectAllCmdItem";
         this.m_selectAllCmdItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnSelectAll);
         // 
         // m_viewMenuItem
         // 
         resources.ApplyResources(this.m_viewMenuItem, "m_viewMenuItem");
         this.m_viewMenuItem.CategoryGuid = new System.Guid("a23e363f-0e3d-4d58-b86c-2186e6f30236");
         this.m_viewMenuItem.Id = 2;
         this.m_viewMenuItem.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.m_barsCustomizeItems)});
         this.m_viewMenuItem.Name = "m_viewMenuItem";
         // 
         // m_barsCustomizeItems
         // 
         resources.ApplyResources(this.m_barsCustomizeItems, "m_barsCustomizeItems");
         this.m_barsCustomizeItems.Id = 26;
         this.m_barsCustomizeItems.Name = "m_barsCustomizeItems";
         this.m_barsCustomizeItems.ShowCustomizationItem = false;
         // 
         // m_actionsMenuItem
         // 
         resources.ApplyResources(this.m_actionsMenuItem, "m_actionsMenuItem");
         this.m_actionsMenuItem.CategoryGuid = new System.Guid("f8ca46f8-d276-450e-a2c9-d89667afe571");
         this.m_actionsMenuItem.Id = 11;
         this.m_actionsMenuItem.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.m_runCmdItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_stopCmdItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_pauseCmdItem)});
         this.m_actionsMenuItem.Name = "m_actionsMenuItem";
         // 
         // m_runCmdItem
         // 
         this.m_runCmdItem.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
         resources.ApplyResources(this.m_runCmdItem, "m_runCmdItem");
         this.m_runCmdItem.CategoryGuid = new System.Guid("f8ca46f8-d276-450e-a2c9-d89667afe571");
         this.m_runCmdItem.Id = 6;
         this.m_runCmdItem.Name = "m_runCmdItem";
         this.m_runCmdItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnRun);
         // 
         // m_stopCmdItem
         // 
         this.m_stopCmdItem.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
         resources.ApplyResources(this.m_stopCmdItem, "m_stopCmdItem");
         this.m_stopCmdItem.CategoryGuid = new System.Guid("f8ca46f8-d276-450e-a2c9-d89667afe571");
         this.m_stopCmdItem.Id = 7;
         this.m_stopCmdItem.Name = "m_stopCmdItem";
         this.m_stopCmdItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnStop);
         // 
         // m_pauseCmdItem
         // 
         this.m_pauseCmdItem.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
         resources.ApplyResources(this.m_pauseCmdItem, "m_pauseCmdItem");
         this.m_pauseCmdItem.CategoryGuid = new System.Guid("f8ca46f8-d276-450e-a2c9-d89667afe571");
         this.m_pauseCmdItem.Id = 8;
         this.m_pauseCmdItem.Name = "m_pauseCmdItem";
         this.m_pauseCmdItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnPause);
         // 
         // m_helpMenuItem
         // 
         resources.ApplyResources(this.m_helpMenuItem, "m_helpMenuItem");
         this.m_helpMenuItem.CategoryGuid = new System.Guid("160c034a-a1ad-46f9-af22-8fb55610731c");
         this.m_helpMenuItem.Id = 3;
         this.m_helpMenuItem.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.m_plotHelpTopicsCmdItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_psHelpTopicsCmdItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_aboutPSCmdItem, true)});
         this.m_helpMenuItem.Name = "m_helpMenuItem";
         // 
         // m_psHelpTopicsCmdItem
         // 
         resources.ApplyResources(this.m_psHelpTopicsCmdItem, "m_psHelpTopicsCmdItem");
         this.m_psHelpTopicsCmdItem.CategoryGuid = new System.Guid("160c034a-a1ad-46f9-af22-8fb55610731c");
         this.m_psHelpTopicsCmdItem.Id = 22;
         this.m_psHelpTopicsCmdItem.Name = "m_psHelpTopicsCmdItem";
         this.m_psHelpTopicsCmdItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnPSHelpItemClick);
         // 
         // m_plotHelpTopicsCmdItem
         // 
         resources.ApplyResources(this.m_plotHelpTopicsCmdItem, "m_plotHelpTopicsCmdItem");
         this.m_plotHelpTopicsCmdItem.CategoryGuid = new System.Guid("160c034a-a1ad-46f9-af22-8fb55610731c");
         this.m_plotHelpTopicsCmdItem.Id = 23;
         this.m_plotHelpTopicsCmdItem.ItemShortcut = new DevExpress.XtraBars.BarShortcut(System.Windows.Forms.Keys.F1);
         this.m_plotHelpTopicsCmdItem.Name = "m_plotHelpTopicsCmdItem";
         this.m_plotHelpTopicsCmdItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnPlotHelp);
         // 
         // m_aboutPSCmdItem
         // 
         resources.ApplyResources(this.m_aboutPSCmdItem, "m_aboutPSCmdItem");
         this.m_aboutPSCmdItem.CategoryGuid = new System.Guid("160c034a-a1ad-46f9-af22-8fb55610731c");
         this.m_aboutPSCmdItem.Id = 24;
         this.m_aboutPSCmdItem.Name = "m_aboutPSCmdItem";
         this.m_aboutPSCmdItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnAbout);
         // 
         // m_plotMonitorStatusBar
         // 
         this.m_plotMonitorStatusBar.BarName = "StatusBar";
         this.m_plotMonitorStatusBar.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Bottom;
         this.m_plotMonitorStatusBar.DockCol = 0;
         this.m_plotMonitorStatusBar.DockRow = 0;
         this.m_plotMonitorStatusBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Bottom;
         this.m_plotMonitorStatusBar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.m_plotJobCountStatusItem, DevExpress.XtraBars.BarItemPaintStyle.Caption),
            new DevExpress.XtraBars.LinkPersistInfo(this.barStaticItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_plotProgressBar)});
         this.m_plotMonitorStatusBar.OptionsBar.AllowQuickCustomization = false;
         this.m_plotMonitorStatusBar.OptionsBar.DrawDragBorder = false;
         this.m_plotMonitorStatusBar.OptionsBar.DrawSizeGrip = true;
         this.m_plotMonitorStatusBar.OptionsBar.UseWholeRow = true;
         resources.ApplyResources(this.m_plotMonitorStatusBar, "m_plotMonitorStatusBar");
         // 
         // m_plotJobCountStatusItem
         // 
         resources.ApplyResources(this.m_plotJobCountStatusItem, "m_plotJobCountStatusItem");
         this.m_plotJobCountStatusItem.CategoryGuid = new System.Guid("e8febb88-5e5d-4bb5-94ed-d78e1457fd61");
         this.m_plotJobCountStatusItem.Id = 4;
         this.m_plotJobCountStatusItem.Name = "m_plotJobCountStatusItem";
         this.m_plotJobCountStatusItem.TextAlignment = System.Drawing.StringAlignment.Near;
         // 
         // barStaticItem
         // 
         this.barStaticItem.AutoSize = DevExpress.XtraBars.BarStaticItemSize.Spring;
         this.barStaticItem.Id = 29;
         this.barStaticItem.Name = "barStaticItem";
         this.barStaticItem.TextAlignment = System.Drawing.StringAlignment.Near;
         this.barStaticItem.Width = 45;
         // 
         // m_plotProgressBar
         // 
         resources.ApplyResources(this.m_plotProgressBar, "m_plotProgressBar");
         this.m_plotProgressBar.Edit = this.m_repositoryItemProgressBar;
         this.m_plotProgressBar.Id = 28;
         this.m_plotProgressBar.Name = "m_plotProgressBar";
         this.m_plotProgressBar.Width = 126;
         // 
         // m_repositoryItemProgressBar
         // 
         this.m_repositoryItemProgressBar.AllowFocused = false;
         this.m_repositoryItemProgressBar.LookAndFeel.UseDefaultLookAndFeel = false;
         this.m_repositoryItemProgressBar.LookAndFeel.UseWindowsXPTheme = true;
         this.m_repositoryItemProgressBar.Name = "m_repositoryItemProgressBar";
         // 
         // m_plotMonitorToolBar
         // 
         this.m_plotMonitorToolBar.BarName = "Toolbar";
         this.m_plotMonitorToolBar.DockCol = 0;
         this.m_plotMonitorToolBar.DockRow = 1;
         this.m_plotMonitorToolBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
         this.m_plotMonitorToolBar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.m_runCmdItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_stopCmdItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_pauseCmdItem),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.m_plotHelpTopicsCmdItem, "", true, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.Standard)});
         resources.ApplyResources(this.m_plotMonitorToolBar, "m_plotMonitorToolBar");
         // 
         // barToolbarsListItem1
         // 
         resources.ApplyResources(this.barToolbarsListItem1, "barToolbarsListItem1");
         this.barToolbarsListItem1.Id = 27;
         this.barToolbarsListItem1.Name = "barToolbarsListItem1";
         // 
         // PlotMonitorDialog
         // 
         resources.ApplyResources(this, "$this");
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.Controls.Add(this.m_plotMonitorGridControl);
         this.Controls.Add(this.barDockControlLeft);
         this.Controls.Add(this.barDockControlRight);
         this.Controls.Add(this.barDockControlBottom);
         this.Controls.Add(this.barDockControlTop);
         this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
         this.m_helpProviderDialog.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
         this.HelpKeyword = "ID_MONITORPLOTJOB.htm";
         this.m_helpProviderDialog.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
         this.MinimizeBox = true;
         this.Name = "PlotMonitorDialog";
         this.PersistLocation = true;
         this.m_helpProviderDialog.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
         this.ShowInTaskbar = true;
         this.Load += new System.EventHandler(this.PlotMonitorDialog_Load);
         ((System.ComponentModel.ISupportInitialize)(this.m_plotMonitorGridView)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.m_sheetImageComboBox)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.m_plotMonitorGridControl)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.m_plotMonitorBarManager)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.m_repositoryItemProgressBar)).EndInit();
         this.ResumeLayout(false);
      }

      #endregion
   }
}
