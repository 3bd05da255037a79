namespace Connectivity.Explorer.DocumentPS
{
    partial class JobQueueDialog
    {
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraBars.BarEditItem barCategoryEditItem;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBox2;
        private DevExpress.XtraBars.BarSubItem barSubItem1;
        private DevExpress.XtraBars.BarButtonItem barButtonItem1;
        private DevExpress.XtraBars.BarButtonItem mPrintBarButton;
        private DevExpress.XtraBars.BarButtonItem barButtonItem3;
        private DevExpress.XtraBars.BarToolbarsListItem barToolbarsListItem1;
        private DevExpress.XtraBars.BarSubItem barSubItem2;
        private DevExpress.XtraBars.BarButtonItem barButtonItem4;
        private DevExpress.XtraBars.BarButtonItem barButtonItem5;
        private DevExpress.XtraBars.BarSubItem barSubItem3;
        private DevExpress.XtraBars.BarButtonItem barButtonItem6;
        private DevExpress.XtraBars.BarButtonItem barButtonItem7;
        private DevExpress.XtraBars.BarButtonItem barButtonItem8;
        private DevExpress.XtraBars.BarButtonItem barButtonItem9;
        private DevExpress.XtraBars.BarSubItem barSubItem4;
        private DevExpress.XtraBars.BarButtonItem barButtonItem10;
        private DevExpress.XtraBars.BarButtonItem barButtonItem11;
        private DevExpress.XtraBars.BarSubItem barSubItem5;
        private DevExpress.XtraBars.BarButtonItem mRefreshBarButton;
        private DevExpress.XtraBars.BarButtonItem mResubmitBarButton;
        private DevExpress.XtraBars.BarButtonItem mRemoveBarButton;
        private DevExpress.XtraBars.BarEditItem mDatePickerBarEditItem;
        private DevExpress.XtraBars.Bar mToolsBar;
        private DevExpress.XtraBars.BarManager m_barManager;
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit repositoryItemDateEdit1;
        private DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit repositoryItemTimeEdit1;
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit repositoryItemDateEdit2;
        private Connectivity.Explorer.DocumentPS.Controls.JobQueueDetailControl m_jobQueueDetailControl;
        private DevExpress.XtraBars.BarButtonItem mResetToQueueBarButton;
        private Connectivity.Common.PopupMessageBarThemed m_overflowMessageBar;
        private JobQueueListControl m_jobQueueListControl;
        private DevExpress.XtraBars.BarButtonItem mHelpBarButton;
        private DevExpress.XtraBars.Bar mStatusBar;
        private DevExpress.XtraBars.BarStaticItem mStatusBarStaticText;
        private DevExpress.XtraBars.BarButtonItem mCloseBarButton;
        private DevExpress.XtraBars.BarButtonItem mTakeSiteOwnershipBarButton;
        private System.Windows.Forms.TableLayoutPanel m_tableLayoutPanel;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(JobQueueDialog));
            this.m_jobQueueListControl = new JobQueueListControl();
            this.m_overflowMessageBar = new Connectivity.Common.PopupMessageBarThemed();
            this.m_jobQueueDetailControl = new Connectivity.Explorer.DocumentPS.Controls.JobQueueDetailControl();
            this.repositoryItemTimeEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit();
            this.barCategoryEditItem = new DevExpress.XtraBars.BarEditItem();
            this.repositoryItemComboBox2 = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.barSubItem1 = new DevExpress.XtraBars.BarSubItem();
            this.barButtonItem1 = new DevExpress.XtraBars.BarButtonItem();
            this.mPrintBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem3 = new DevExpress.XtraBars.BarButtonItem();
            this.barToolbarsListItem1 = new DevExpress.XtraBars.BarToolbarsListItem();
            this.barSubItem2 = new DevExpress.XtraBars.BarSubItem();
            this.barButtonItem4 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem5 = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItem3 = new DevExpress.XtraBars.BarSubItem();
            this.barButtonItem6 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem7 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem8 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem9 = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItem4 = new DevExpress.XtraBars.BarSubItem();
            this.barButtonItem10 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem11 = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItem5 = new DevExpress.XtraBars.BarSubItem();
            this.mRefreshBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.mResubmitBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.mRemoveBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.mDatePickerBarEditItem = new DevExpress.XtraBars.BarEditItem();
            this.repositoryItemDateEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.repositoryItemDateEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.mToolsBar = new DevExpress.XtraBars.Bar();
            this.mCloseBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.mResetToQueueBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.mTakeSiteOwnershipBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.mHelpBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.m_barManager = new DevExpress.XtraBars.BarManager(this.components);
            this.mStatusBar = new DevExpress.XtraBars.Bar();
            this.mStatusBarStaticText = new DevExpress.XtraBars.BarStaticItem();
            this.m_tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTimeEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit2.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit1.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_barManager)).BeginInit();
            this.m_tableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_jobQueueListControl
            // 
            resources.ApplyResources(this.m_jobQueueListControl, "m_jobQueueListControl");
            this.m_jobQueueListControl.Name = "m_jobQueueListControl";
            // 
            // m_overflowMessageBar
            // 
            this.m_overflowMessageBar.AllowCloseButton = false;
            resources.ApplyResources(this.m_overflowMessageBar, "m_overflowMessageBar");
            this.m_overflowMessageBar.Image = null;
            this.m_overflowMessageBar.Message = " ";
            this.m_overflowMessageBar.Name = "m_overflowMessageBar";
            this.m_overflowMessageBar.ResizeParent = false;
            this.m_overflowMessageBar.ToolTip = null;
            // 
            // m_jobQueueDetailControl
            // 
            resources.ApplyResources(this.m_jobQueueDetailControl, "m_jobQueueDetailControl");
            this.m_jobQueueDetailControl.Job = null;
            this.m_jobQueueDetailControl.MinimumSize = new System.Drawing.Size(830, 160);
            this.m_jobQueueDetailControl.Name = "m_jobQueueDetailControl";
            // 
            // repositoryItemTimeEdit1
            // 
            this.repositoryItemTimeEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemTimeEdit1.DisplayFormat.FormatString = "g";
            this.repositoryItemTimeEdit1.EditFormat.FormatString = "g";
            this.repositoryItemTimeEdit1.Mask.EditMask = resources.GetString("repositoryItemTimeEdit1.Mask.EditMask");
            this.repositoryItemTimeEdit1.Name = "repositoryItemTimeEdit1";
            // 
            // barCategoryEditItem
            // 
            resources.ApplyResources(this.barCategoryEditItem, "barCategoryEditItem");
            this.barCategoryEditItem.Edit = null;
            this.barCategoryEditItem.EditHeight = 16;
            this.barCategoryEditItem.Id = 4;
            this.barCategoryEditItem.Name = "barCategoryEditItem";
            this.barCategoryEditItem.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.Caption;
            // 
            // repositoryItemComboBox2
            // 
            resources.ApplyResources(this.repositoryItemComboBox2, "repositoryItemComboBox2");
            this.repositoryItemComboBox2.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemComboBox2.Buttons"))))});
            this.repositoryItemComboBox2.Name = "repositoryItemComboBox2";
            this.repositoryItemComboBox2.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            // 
            // barSubItem1
            // 
            resources.ApplyResources(this.barSubItem1, "barSubItem1");
            this.barSubItem1.Id = 0;
            this.barSubItem1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem1),
            new DevExpress.XtraBars.LinkPersistInfo(this.mPrintBarButton),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem3),
            new DevExpress.XtraBars.LinkPersistInfo(this.barToolbarsListItem1, true)});
            this.barSubItem1.Name = "barSubItem1";
            // 
            // barButtonItem1
            // 
            resources.ApplyResources(this.barButtonItem1, "barButtonItem1");
            this.barButtonItem1.Id = 5;
            this.barButtonItem1.Name = "barButtonItem1";
            // 
            // mPrintBarButton
            // 
            resources.ApplyResources(this.mPrintBarButton, "mPrintBarButton");
            this.mPrintBarButton.Id = 6;
            this.mPrintBarButton.Name = "mPrintBarButton";
            this.mPrintBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mPrintBarButton_ItemClick);
            // 
            // barButtonItem3
            // 
            resources.ApplyResources(this.barButtonItem3, "barButtonItem3");
            this.barButtonItem3.Id = 7;
            this.barButtonItem3.Name = "barButtonItem3";
            // 
            // barToolbarsListItem1
            // 
            resources.ApplyResources(this.barToolbarsListItem1, "barToolbarsListItem1");
            this.barToolbarsListItem1.Id = 8;
            this.barToolbarsListItem1.Name = "barToolbarsListItem1";
            // 
            // barSubItem2
            // 
            resources.ApplyResources(this.barSubItem2, "barSubItem2");
            this.barSubItem2.Id = 1;
            this.barSubItem2.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem4),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem5)});
            this.barSubItem2.Name = "barSubItem2";
            // 
            // barButtonItem4
            // 
            resources.ApplyResources(this.barButtonItem4, "barButtonItem4");
            this.barButtonItem4.Id = 9;
            this.barButtonItem4.Name = "barButtonItem4";
            // 
            // barButtonItem5
            // 
            resources.ApplyResources(this.barButtonItem5, "barButtonItem5");
            this.barButtonItem5.Id = 10;
            this.barButtonItem5.Name = "barButtonItem5";
            // 
            // barSubItem3
            // 
            resources.ApplyResources(this.barSubItem3, "barSubItem3");
            this.barSubItem3.Id = 2;
            this.barSubItem3.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem6),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem7, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem8, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem9)});
            this.barSubItem3.Name = "barSubItem3";
            // 
            // barButtonItem6
            // 
            resources.ApplyResources(this.barButtonItem6, "barButtonItem6");
            this.barButtonItem6.Id = 11;
            this.barButtonItem6.Name = "barButtonItem6";
            // 
            // barButtonItem7
            // 
            resources.ApplyResources(this.barButtonItem7, "barButtonItem7");
            this.barButtonItem7.Id = 12;
            this.barButtonItem7.Name = "barButtonItem7";
            // 
            // barButtonItem8
            // 
            resources.ApplyResources(this.barButtonItem8, "barButtonItem8");
            this.barButtonItem8.Id = 13;
            this.barButtonItem8.Name = "barButtonItem8";
            // 
            // barButtonItem9
            // 
            resources.ApplyResources(this.barButtonItem9, "barButtonItem9");
            this.barButtonItem9.Id = 14;
            this.barButtonItem9.Name = "barButtonItem9";
            // 
            // barSubItem4
            // 
            resources.ApplyResources(this.barSubItem4, "barSubItem4");
            this.barSubItem4.Id = 3;
            this.barSubItem4.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem10),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem11)});
            this.barSubItem4.Name = "barSubItem4";
            // 
            // barButtonItem10
            // 
            resources.ApplyResources(this.barButtonItem10, "barButtonItem10");
            this.barButtonItem10.Id = 15;
            this.barButtonItem10.Name = "barButtonItem10";
            // 
            // barButtonItem11
            // 
            resources.ApplyResources(this.barButtonItem11, "barButtonItem11");
            this.barButtonItem11.Id = 16;
            this.barButtonItem11.Name = "barButtonItem11";
            // 
            // barSubItem5
            // 
            resources.ApplyResources(this.barSubItem5, "barSubItem5");
            this.barSubItem5.Id = 4;
            this.barSubItem5.Name = "barSubItem5";
            // 
            // mRefreshBarButton
            // 
            resources.ApplyResources(this.mRefreshBarButton, "mRefreshBarButton");
            this.mRefreshBarButton.Id = 17;
            this.mRefreshBarButton.Name = "mRefreshBarButton";
            this.mRefreshBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mRefreshBarButton_ItemClick);
            this.mRefreshBarButton.ItemShortcut = new DevExpress.XtraBars.BarShortcut(System.Windows.Forms.Keys.F5);
            // 
            // mResubmitBarButton
            // 
            resources.ApplyResources(this.mResubmitBarButton, "mResubmitBarButton");
            this.mResubmitBarButton.Id = 18;
            this.mResubmitBarButton.Name = "mResubmitBarButton";
            this.mResubmitBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mResubmitBarButton_ItemClick);
            // 
            // mRemoveBarButton
            // 
            resources.ApplyResources(this.mRemoveBarButton, "mRemoveBarButton");
            this.mRemoveBarButton.Id = 19;
            this.mRemoveBarButton.Name = "mRemoveBarButton";
            this.mRemoveBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mRemoveBarButton_ItemClick);
            // 
            // mDatePickerBarEditItem
            // 
            resources.ApplyResources(this.mDatePickerBarEditItem, "mDatePickerBarEditItem");
            this.mDatePickerBarEditItem.Edit = this.repositoryItemDateEdit2;
            this.mDatePickerBarEditItem.Id = 20;
            this.mDatePickerBarEditItem.Name = "mDatePickerBarEditItem";
            this.mDatePickerBarEditItem.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.Caption;
            this.mDatePickerBarEditItem.EditValueChanged += new System.EventHandler(this.mDatePickerBarEditItem_EditValueChanged);
            // 
            // repositoryItemDateEdit2
            // 
            resources.ApplyResources(this.repositoryItemDateEdit2, "repositoryItemDateEdit2");
            this.repositoryItemDateEdit2.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemDateEdit2.Buttons"))))});
            this.repositoryItemDateEdit2.DisplayFormat.FormatString = "g";
            this.repositoryItemDateEdit2.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.repositoryItemDateEdit2.EditFormat.FormatString = "g";
            this.repositoryItemDateEdit2.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.repositoryItemDateEdit2.Mask.EditMask = resources.GetString("repositoryItemDateEdit2.Mask.EditMask");
            this.repositoryItemDateEdit2.Name = "repositoryItemDateEdit2";
            this.repositoryItemDateEdit2.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            // 
            // repositoryItemDateEdit1
            // 
            resources.ApplyResources(this.repositoryItemDateEdit1, "repositoryItemDateEdit1");
            this.repositoryItemDateEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemDateEdit1.Buttons"))))});
            this.repositoryItemDateEdit1.Name = "repositoryItemDateEdit1";
            this.repositoryItemDateEdit1.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            // 
            // mToolsBar
            // 
            this.mToolsBar.BarName = "Tools";
            this.mToolsBar.DockCol = 0;
            this.mToolsBar.DockRow = 0;
            this.mToolsBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.mToolsBar.FloatLocation = new System.Drawing.Point(24, 191);
            this.mToolsBar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.mCloseBarButton),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.Width, this.mDatePickerBarEditItem, Resource.SynchronizeProperties_RestrictionDialog_QuestionText, true, true, true, 170),
            new DevExpress.XtraBars.LinkPersistInfo(this.mRefreshBarButton, true),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.mResubmitBarButton, Resource.SynchronizeProperties_RestrictionDialog_QuestionText, true, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.mRemoveBarButton, Resource.SynchronizeProperties_RestrictionDialog_QuestionText, true, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(this.mResetToQueueBarButton, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.mPrintBarButton, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.mTakeSiteOwnershipBarButton, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.mHelpBarButton, true)});
            this.mToolsBar.OptionsBar.AllowQuickCustomization = false;
            this.mToolsBar.OptionsBar.DisableCustomization = true;
            resources.ApplyResources(this.mToolsBar, "mToolsBar");
            // 
            // mCloseBarButton
            // 
            resources.ApplyResources(this.mCloseBarButton, "mCloseBarButton");
            this.mCloseBarButton.Id = 27;
            this.mCloseBarButton.Name = "mCloseBarButton";
            this.mCloseBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mCloseBarButton_ItemClick);
            // 
            // mResetToQueueBarButton
            // 
            resources.ApplyResources(this.mResetToQueueBarButton, "mResetToQueueBarButton");
            this.mResetToQueueBarButton.Id = 22;
            this.mResetToQueueBarButton.Name = "mResetToQueueBarButton";
            this.mResetToQueueBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mResetToQueueBarButton_ItemClick);
            // 
            // mTakeSiteOwnershipBarButton
            // 
            resources.ApplyResources(this.mTakeSiteOwnershipBarButton, "mTakeSiteOwnershipBarButton");
            this.mTakeSiteOwnershipBarButton.Id = 28;
            this.mTakeSiteOwnershipBarButton.Name = "mTakeSiteOwnershipBarButton";
            this.mTakeSiteOwnershipBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mTakeSiteOwnershipBarButton_ItemClick);
            // 
            // mHelpBarButton
            // 
            resources.ApplyResources(this.mHelpBarButton, "mHelpBarButton");
            this.mHelpBarButton.Id = 25;
            this.mHelpBarButton.Name = "mHelpBarButton";
            this.mHelpBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mHelpBarButton_ItemClick);
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            resources.ApplyResources(this.barDockControlTop, "barDockControlTop");
            this.m_helpProviderDialog.SetShowHelp(this.barDockControlTop, ((bool)(resources.GetObject("barDockControlTop.ShowHelp"))));
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            resources.ApplyResources(this.barDockControlBottom, "barDockControlBottom");
            this.m_helpProviderDialog.SetShowHelp(this.barDockControlBottom, ((bool)(resources.GetObject("barDockControlBottom.ShowHelp"))));
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            resources.ApplyResources(this.barDockControlLeft, "barDockControlLeft");
            this.m_helpProviderDialog.SetShowHelp(this.barDockControlLeft, ((bool)(resources.GetObject("barDockControlLeft.ShowHelp"))));
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            resources.ApplyResources(this.barDockControlRight, "barDockControlRight");
            this.m_helpProviderDialog.SetShowHelp(this.barDockControlRight, ((bool)(resources.GetObject("barDockControlRight.ShowHelp"))));
            // 
            // m_barManager
            // 
            this.m_barManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.mToolsBar,
            this.mStatusBar});
            this.m_barManager.DockControls.Add(this.barDockControlTop);
            this.m_barManager.DockControls.Add(this.barDockControlBottom);
            this.m_barManager.DockControls.Add(this.barDockControlLeft);
            this.m_barManager.DockControls.Add(this.barDockControlRight);
            this.m_barManager.Form = this;
            this.m_barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barSubItem1,
            this.barSubItem2,
            this.barSubItem3,
            this.barSubItem4,
            this.barSubItem5,
            this.barButtonItem1,
            this.mPrintBarButton,
            this.barButtonItem3,
            this.barToolbarsListItem1,
            this.barButtonItem4,
            this.barButtonItem5,
            this.barButtonItem6,
            this.barButtonItem7,
            this.barButtonItem8,
            this.barButtonItem9,
            this.barButtonItem10,
            this.barButtonItem11,
            this.mRefreshBarButton,
            this.mResubmitBarButton,
            this.mRemoveBarButton,
            this.mDatePickerBarEditItem,
            this.mResetToQueueBarButton,
            this.mHelpBarButton,
            this.mStatusBarStaticText,
            this.mCloseBarButton,
            this.mTakeSiteOwnershipBarButton});
            this.m_barManager.MaxItemId = 29;
            this.m_barManager.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemComboBox2,
            this.repositoryItemDateEdit1,
            this.repositoryItemDateEdit2});
            this.m_barManager.CreateCustomizationForm += new DevExpress.XtraBars.CreateCustomizationFormEventHandler(this.OnCreateCustomizationForm);
            // 
            // mStatusBar
            // 
            this.mStatusBar.BarName = "StatusBar";
            this.mStatusBar.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Bottom;
            this.mStatusBar.DockCol = 0;
            this.mStatusBar.DockRow = 0;
            this.mStatusBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Bottom;
            this.mStatusBar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.mStatusBarStaticText)});
            this.mStatusBar.OptionsBar.AllowQuickCustomization = false;
            this.mStatusBar.OptionsBar.DrawDragBorder = false;
            this.mStatusBar.OptionsBar.RotateWhenVertical = false;
            resources.ApplyResources(this.mStatusBar, "mStatusBar");
            // 
            // mStatusBarStaticText
            // 
            this.mStatusBarStaticText.Id = 26;
            this.mStatusBarStaticText.Name = "mStatusBarStaticText";
            this.mStatusBarStaticText.TextAlignment = System.Drawing.StringAlignment.Near;
            // 
            // m_tableLayoutPanel
            // 
            resources.ApplyResources(this.m_tableLayoutPanel, "m_tableLayoutPanel");
            this.m_tableLayoutPanel.Controls.Add(this.m_jobQueueListControl, 0, 0);
            this.m_tableLayoutPanel.Controls.Add(this.m_jobQueueDetailControl, 0, 1);
            this.m_tableLayoutPanel.Name = "m_tableLayoutPanel";
            // 
            // JobQueueDialog
            // 
            this.MaximizeBox = true;
            this.MinimizeBox = true;
            this.ShowInTaskbar = true;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CausesValidation = false;
            this.Controls.Add(this.m_tableLayoutPanel);
            this.Controls.Add(this.m_overflowMessageBar);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.HelpKeyword = Resource.SynchronizeProperties_RestrictionDialog_QuestionText;
            this.m_helpProviderDialog.SetHelpKeyword(this, Resource.SynchronizeProperties_RestrictionDialog_QuestionText);
            this.m_helpProviderDialog.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.KeyPreview = true;
            this.Name = "JobQueueDialog";
            this.PersistKey = "JobQueueDialog [Connectivity.Explorer.Framework.Dialog]";
            this.PersistLocation = true;
            this.m_helpProviderDialog.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.Load += new System.EventHandler(this.JobQueueDialog_Load);
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTimeEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit2.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit1.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_barManager)).EndInit();
            this.m_tableLayoutPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
