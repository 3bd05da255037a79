namespace Connectivity.Explorer.DocumentPS.Admin
{
	partial class EditTransitionDialog
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditTransitionDialog));
			this.m_lblFromState = new System.Windows.Forms.Label();
			this.m_lblToState = new System.Windows.Forms.Label();
			this.m_txtFromState = new DevExpress.XtraEditors.TextEdit();
			this.m_txtToState = new DevExpress.XtraEditors.TextEdit();
			this.m_pictureBox = new System.Windows.Forms.PictureBox();
			this.m_tabControl = new DevExpress.XtraTab.XtraTabControl();
			this.m_criteriaTabPage = new DevExpress.XtraTab.XtraTabPage();
			this.m_advancedConditionBuilder = new Connectivity.Explorer.Framework.AdvancedConditionBuilder();
			this.m_actionTab = new DevExpress.XtraTab.XtraTabPage();
			this.panel1 = new System.Windows.Forms.Panel();
			this.m_actionsFilterComboBox = new DevExpress.XtraEditors.ComboBoxEdit();
			this.m_lblAction = new System.Windows.Forms.Label();
			this.m_actionGridControl = new DevExpress.XtraGrid.GridControl();
			this.m_actionGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.m_checkBoxColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.repositoryItemCheckEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
			this.m_actionColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.m_repositoryItemComboBox = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
			this.m_repositoryItemButtonEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
			this.m_toolTipController = new DevExpress.Utils.ToolTipController(this.components);
			this.m_InfoIcon = new System.Windows.Forms.PictureBox();
			this.m_customJobTypesTabPage = new DevExpress.XtraTab.XtraTabPage();
			this.m_customJobTypesTabControl = new CustomJobTypesTabControl();
			this.m_securityTabPage = new DevExpress.XtraTab.XtraTabPage();
			this.m_securityTabControl = new SecurityTabControl();
			this.m_peerReview = new DevExpress.XtraTab.XtraTabPage();
			this.m_peerReviewControl = new PeerReviewControl();
			this.m_btnOK = new DevExpress.XtraEditors.SimpleButton();
			this.m_btnCancel = new DevExpress.XtraEditors.SimpleButton();
			this.m_btnHelp = new DevExpress.XtraEditors.SimpleButton();
			this.m_tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this.m_toPanel = new System.Windows.Forms.Panel();
			this.m_fromPanel = new System.Windows.Forms.Panel();
			this.m_picPanel = new System.Windows.Forms.Panel();
			((System.ComponentModel.ISupportInitialize)(this.m_txtFromState.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_txtToState.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_pictureBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_tabControl)).BeginInit();
			this.m_tabControl.SuspendLayout();
			this.m_criteriaTabPage.SuspendLayout();
			this.m_actionTab.SuspendLayout();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_actionsFilterComboBox.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_actionGridControl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_actionGridView)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_repositoryItemComboBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_repositoryItemButtonEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_InfoIcon)).BeginInit();
			this.m_customJobTypesTabPage.SuspendLayout();
			this.m_securityTabPage.SuspendLayout();
			this.m_peerReview.SuspendLayout();
			this.m_tableLayoutPanel.SuspendLayout();
			this.m_toPanel.SuspendLayout();
			this.m_fromPanel.SuspendLayout();
			this.m_picPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_lblFromState
			// 
			resources.ApplyResources(this.m_lblFromState, "m_lblFromState");
			this.m_lblFromState.Name = "m_lblFromState";
			// 
			// m_lblToState
			// 
			resources.ApplyResources(this.m_lblToState, "m_lblToState");
			this.m_lblToState.Name = "m_lblToState";
			// 
			// m_txtFromState
			// 
			resources.ApplyResources(this.m_txtFromState, "m_txtFromState");
			this.m_txtFromState.Name = "m_txtFromState";
			this.m_txtFromState.Properties.ReadOnly = true;
			// 
			// m_txtToState
			// 
			resources.ApplyResources(this.m_txtToState, "m_txtToState");
			this.m_txtToState.Name = "m_txtToState";
			this.m_txtToState.Properties.ReadOnly = true;
			// 
			// m_pictureBox
			// 
			resources.ApplyResources(this.m_pictureBox, "m_pictureBox");
			this.m_pictureBox.Name = "m_pictureBox";
			this.m_pictureBox.TabStop = false;
			// 
			// m_tabControl
			// 
			resources.ApplyResources(this.m_tabControl, "m_tabControl");
			this.m_tabControl.Name = "m_tabControl";
			this.m_tabControl.SelectedTabPage = this.m_criteriaTabPage;
			this.m_helpProviderDialog.SetShowHelp(this.m_tabControl, ((bool)(resources.GetObject("m_tabControl.ShowHelp"))));
			this.m_tabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
			this.m_criteriaTabPage,
			this.m_actionTab,
			this.m_customJobTypesTabPage,
			this.m_securityTabPage,
			this.m_peerReview});
			// 
			// m_criteriaTabPage
			// 
			this.m_criteriaTabPage.Appearance.PageClient.BackColor = System.Drawing.SystemColors.Control;
			this.m_criteriaTabPage.Appearance.PageClient.Options.UseBackColor = true;
			this.m_criteriaTabPage.Controls.Add(this.m_advancedConditionBuilder);
			this.m_criteriaTabPage.Name = "m_criteriaTabPage";
			resources.ApplyResources(this.m_criteriaTabPage, "m_criteriaTabPage");
			// 
			// m_advancedConditionBuilder
			// 
			this.m_advancedConditionBuilder.AllowParameterizedSearches = false;
			resources.ApplyResources(this.m_advancedConditionBuilder, "m_advancedConditionBuilder");
			this.m_advancedConditionBuilder.Caption = null;
			this.m_advancedConditionBuilder.MaxNumberOfTextChars = -1;
			this.m_advancedConditionBuilder.Name = "m_advancedConditionBuilder";
			this.m_advancedConditionBuilder.Provider = null;
			this.m_advancedConditionBuilder.SupportsEntityClassFilter = false;
			// 
			// m_actionTab
			// 
			this.m_actionTab.Appearance.PageClient.BackColor = System.Drawing.SystemColors.Control;
			this.m_actionTab.Appearance.PageClient.Options.UseBackColor = true;
			this.m_actionTab.Controls.Add(this.panel1);
			this.m_actionTab.Name = "m_actionTab";
			resources.ApplyResources(this.m_actionTab, "m_actionTab");
			// 
			// panel1
			// 
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Controls.Add(this.m_actionsFilterComboBox);
			this.panel1.Controls.Add(this.m_lblAction);
			this.panel1.Controls.Add(this.m_actionGridControl);
			this.panel1.Name = "panel1";
			// 
			// m_actionsFilterComboBox
			// 
			resources.ApplyResources(this.m_actionsFilterComboBox, "m_actionsFilterComboBox");
			this.m_actionsFilterComboBox.Name = "m_actionsFilterComboBox";
			this.m_actionsFilterComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_actionsFilterComboBox.Properties.Buttons"))))});
			this.m_actionsFilterComboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			// 
			// m_lblAction
			// 
			resources.ApplyResources(this.m_lblAction, "m_lblAction");
			this.m_lblAction.Name = "m_lblAction";
			// 
			// m_actionGridControl
			// 
			resources.ApplyResources(this.m_actionGridControl, "m_actionGridControl");
			this.m_actionGridControl.MainView = this.m_actionGridView;
			this.m_actionGridControl.Name = "m_actionGridControl";
			this.m_actionGridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
			this.repositoryItemCheckEdit,
			this.m_repositoryItemComboBox,
			this.m_repositoryItemButtonEdit});
			this.m_helpProviderDialog.SetShowHelp(this.m_actionGridControl, ((bool)(resources.GetObject("m_actionGridControl.ShowHelp"))));
			this.m_actionGridControl.ToolTipController = this.m_toolTipController;
			this.m_actionGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
			this.m_actionGridView});
			// 
			// m_actionGridView
			// 
			this.m_actionGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
			this.m_checkBoxColumn,
			this.m_actionColumn});
			this.m_actionGridView.GridControl = this.m_actionGridControl;
			this.m_actionGridView.Name = "m_actionGridView";
			this.m_actionGridView.OptionsNavigation.UseTabKey = false;
			this.m_actionGridView.OptionsView.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
			this.m_actionGridView.OptionsView.ShowColumnHeaders = false;
			this.m_actionGridView.OptionsView.ShowGroupPanel = false;
			this.m_actionGridView.OptionsView.ShowIndicator = false;
			this.m_actionGridView.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.False;
			this.m_actionGridView.CustomRowCellEdit += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(this.m_actionGridView_CustomRowCellEdit);
			this.m_actionGridView.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.m_actionGridView_ShowingEditor);
			// 
			// m_checkBoxColumn
			// 
			this.m_checkBoxColumn.ColumnEdit = this.repositoryItemCheckEdit;
			this.m_checkBoxColumn.Name = "m_checkBoxColumn";
			this.m_checkBoxColumn.OptionsColumn.AllowMove = false;
			this.m_checkBoxColumn.OptionsColumn.AllowSize = false;
			this.m_checkBoxColumn.OptionsColumn.FixedWidth = true;
			resources.ApplyResources(this.m_checkBoxColumn, "m_checkBoxColumn");
			// 
			// repositoryItemCheckEdit
			// 
			resources.ApplyResources(this.repositoryItemCheckEdit, "repositoryItemCheckEdit");
			this.repositoryItemCheckEdit.Name = "repositoryItemCheckEdit";
			this.repositoryItemCheckEdit.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Grayed;
			this.repositoryItemCheckEdit.CheckedChanged += new System.EventHandler(this.repositoryItemCheckEdit_CheckedChanged);
			// 
			// m_actionColumn
			// 
			this.m_actionColumn.Name = "m_actionColumn";
			resources.ApplyResources(this.m_actionColumn, "m_actionColumn");
			// 
			// m_repositoryItemComboBox
			// 
			resources.ApplyResources(this.m_repositoryItemComboBox, "m_repositoryItemComboBox");
			this.m_repositoryItemComboBox.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_repositoryItemComboBox.Buttons"))))});
			this.m_repositoryItemComboBox.Name = "m_repositoryItemComboBox";
			this.m_repositoryItemComboBox.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			// 
			// m_repositoryItemButtonEdit
			// 
			resources.ApplyResources(this.m_repositoryItemButtonEdit, "m_repositoryItemButtonEdit");
			this.m_repositoryItemButtonEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton()});
			this.m_repositoryItemButtonEdit.Name = "m_repositoryItemButtonEdit";
			this.m_repositoryItemButtonEdit.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.m_repositoryItemButtonEdit.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.m_repositoryItemButtonEdit_ButtonClick);
			// 
			// m_toolTipController
			// 
			this.m_toolTipController.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.m_toolTipController_GetActiveObjectInfo);
			// 
			// m_InfoIcon
			// 
			resources.ApplyResources(this.m_InfoIcon, "m_InfoIcon");
			this.m_InfoIcon.Name = "m_InfoIcon";
			this.m_InfoIcon.TabStop = false;
			this.m_toolTipController.SetToolTip(this.m_InfoIcon, resources.GetString("m_InfoIcon.ToolTip"));
			// 
			// m_customJobTypesTabPage
			// 
			this.m_customJobTypesTabPage.Appearance.PageClient.BackColor = System.Drawing.SystemColors.Control;
			this.m_customJobTypesTabPage.Appearance.PageClient.Options.UseBackColor = true;
			this.m_customJobTypesTabPage.Controls.Add(this.m_customJobTypesTabControl);
			this.m_customJobTypesTabPage.Name = "m_customJobTypesTabPage";
			resources.ApplyResources(this.m_customJobTypesTabPage, "m_customJobTypesTabPage");
			// 
			// m_customJobTypesTabControl
			// 
			this.m_customJobTypesTabControl.BackColor = System.Drawing.SystemColors.Control;
			this.m_customJobTypesTabControl.CustomJobTypeList = null;
			resources.ApplyResources(this.m_customJobTypesTabControl, "m_customJobTypesTabControl");
			this.m_customJobTypesTabControl.Enable = true;
			this.m_customJobTypesTabControl.Name = "m_customJobTypesTabControl";
			// 
			// m_securityTabPage
			// 
			this.m_securityTabPage.Appearance.PageClient.BackColor = System.Drawing.SystemColors.Control;
			this.m_securityTabPage.Appearance.PageClient.Options.UseBackColor = true;
			this.m_securityTabPage.Controls.Add(this.m_InfoIcon);
			this.m_securityTabPage.Controls.Add(this.m_securityTabControl);
			this.m_securityTabPage.Name = "m_securityTabPage";
			resources.ApplyResources(this.m_securityTabPage, "m_securityTabPage");
			// 
			// m_securityTabControl
			// 
			this.m_securityTabControl.BackColor = System.Drawing.SystemColors.Control;
			this.m_securityTabControl.DefaultPermission = "";
			resources.ApplyResources(this.m_securityTabControl, "m_securityTabControl");
			this.m_securityTabControl.Enable = true;
			this.m_securityTabControl.Name = "m_securityTabControl";
			this.m_securityTabControl.OrigStateACE = null;
			this.m_securityTabControl.PermissionList = null;
			this.m_securityTabControl.PopulateImageColumn = true;
			this.m_securityTabControl.UseStateOrTransitionBasedSecurity = false;
			// 
			// m_peerReview
			// 
			this.m_peerReview.Controls.Add(this.m_peerReviewControl);
			this.m_peerReview.Name = "m_peerReview";
			resources.ApplyResources(this.m_peerReview, "m_peerReview");
			// 
			// m_peerReviewControl
			// 
			resources.ApplyResources(this.m_peerReviewControl, "m_peerReviewControl");
			this.m_peerReviewControl.Name = "m_peerReviewControl";
			this.m_peerReviewControl.Provider = null;
			// 
			// m_btnOK
			// 
			resources.ApplyResources(this.m_btnOK, "m_btnOK");
			this.m_btnOK.Name = "m_btnOK";
			this.m_helpProviderDialog.SetShowHelp(this.m_btnOK, ((bool)(resources.GetObject("m_btnOK.ShowHelp"))));
			this.m_btnOK.Click += new System.EventHandler(this.m_btnOK_Click);
			// 
			// m_btnCancel
			// 
			resources.ApplyResources(this.m_btnCancel, "m_btnCancel");
			this.m_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_btnCancel.Name = "m_btnCancel";
			this.m_helpProviderDialog.SetShowHelp(this.m_btnCancel, ((bool)(resources.GetObject("m_btnCancel.ShowHelp"))));
			// 
			// m_btnHelp
			// 
			resources.ApplyResources(this.m_btnHelp, "m_btnHelp");
			this.m_btnHelp.Name = "m_btnHelp";
			this.m_helpProviderDialog.SetShowHelp(this.m_btnHelp, ((bool)(resources.GetObject("m_btnHelp.ShowHelp"))));
			this.m_btnHelp.Click += new System.EventHandler(this.m_btnHelp_Click);
			// 
			// m_tableLayoutPanel
			// 
			resources.ApplyResources(this.m_tableLayoutPanel, "m_tableLayoutPanel");
			this.m_tableLayoutPanel.Controls.Add(this.m_toPanel, 2, 0);
			this.m_tableLayoutPanel.Controls.Add(this.m_fromPanel, 0, 0);
			this.m_tableLayoutPanel.Controls.Add(this.m_picPanel, 1, 0);
			this.m_tableLayoutPanel.Name = "m_tableLayoutPanel";
			// 
			// m_toPanel
			// 
			resources.ApplyResources(this.m_toPanel, "m_toPanel");
			this.m_toPanel.Controls.Add(this.m_lblToState);
			this.m_toPanel.Controls.Add(this.m_txtToState);
			this.m_toPanel.Name = "m_toPanel";
			// 
			// m_fromPanel
			// 
			resources.ApplyResources(this.m_fromPanel, "m_fromPanel");
			this.m_fromPanel.Controls.Add(this.m_lblFromState);
			this.m_fromPanel.Controls.Add(this.m_txtFromState);
			this.m_fromPanel.Name = "m_fromPanel";
			// 
			// m_picPanel
			// 
			resources.ApplyResources(this.m_picPanel, "m_picPanel");
			this.m_picPanel.Controls.Add(this.m_pictureBox);
			this.m_picPanel.Name = "m_picPanel";
			// 
			// EditTransitionDialog
			// 
			this.AcceptButton = this.m_btnOK;
			this.Appearance.Options.UseFont = true;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.m_btnCancel;
			this.Controls.Add(this.m_tableLayoutPanel);
			this.Controls.Add(this.m_tabControl);
			this.Controls.Add(this.m_btnHelp);
			this.Controls.Add(this.m_btnCancel);
			this.Controls.Add(this.m_btnOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			this.m_helpProviderDialog.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
			this.HelpKeyword = "ID_life_editLifecycleTransition.htm";
			this.m_helpProviderDialog.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
			this.Name = "EditTransitionDialog";
			this.PersistLocation = true;
			this.m_helpProviderDialog.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
			this.Load += new System.EventHandler(this.TransitionDialog_Load);
			this.Resize += new System.EventHandler(this.TransitionDialog_Resize);
			((System.ComponentModel.ISupportInitialize)(this.m_txtFromState.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_txtToState.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_pictureBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_tabControl)).EndInit();
			this.m_tabControl.ResumeLayout(false);
			this.m_criteriaTabPage.ResumeLayout(false);
			this.m_actionTab.ResumeLayout(false);
			this.m_actionTab.PerformLayout();
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_actionsFilterComboBox.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_actionGridControl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_actionGridView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_repositoryItemComboBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_repositoryItemButtonEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_InfoIcon)).EndInit();
			this.m_customJobTypesTabPage.ResumeLayout(false);
			this.m_securityTabPage.ResumeLayout(false);
			this.m_peerReview.ResumeLayout(false);
			this.m_tableLayoutPanel.ResumeLayout(false);
			this.m_toPanel.ResumeLayout(false);
			this.m_toPanel.PerformLayout();
			this.m_fromPanel.ResumeLayout(false);
			this.m_fromPanel.PerformLayout();
			this.m_picPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.Label m_lblFromState;
		private System.Windows.Forms.Label m_lblToState;
		private DevExpress.XtraEditors.TextEdit m_txtFromState;
		private DevExpress.XtraEditors.TextEdit m_txtToState;
		private System.Windows.Forms.PictureBox m_pictureBox;
		/// <summary>
		/// TabPages order sets the indices PopulateTabs switches on: 0 criteria, 1 actions, 2
		/// custom job types, 3 security, 4 peer review.
		/// </summary>
		private DevExpress.XtraTab.XtraTabControl m_tabControl;
		private DevExpress.XtraTab.XtraTabPage m_criteriaTabPage;
		private DevExpress.XtraEditors.SimpleButton m_btnOK;
		private DevExpress.XtraEditors.SimpleButton m_btnCancel;
		private DevExpress.XtraEditors.SimpleButton m_btnHelp;
		private DevExpress.XtraTab.XtraTabPage m_securityTabPage;
		private SecurityTabControl m_securityTabControl;
		private Connectivity.Explorer.Framework.AdvancedConditionBuilder m_advancedConditionBuilder;
		private DevExpress.XtraTab.XtraTabPage m_actionTab;
		private System.Windows.Forms.Label m_lblAction;
		private System.Windows.Forms.TableLayoutPanel m_tableLayoutPanel;
		private System.Windows.Forms.Panel m_toPanel;
		private System.Windows.Forms.Panel m_fromPanel;
		private System.Windows.Forms.Panel m_picPanel;
		private System.Windows.Forms.Panel panel1;
		private DevExpress.XtraGrid.GridControl m_actionGridControl;
		private DevExpress.XtraGrid.Views.Grid.GridView m_actionGridView;
		private DevExpress.XtraGrid.Columns.GridColumn m_checkBoxColumn;
		/// <summary>
		/// This check editor is shared by every row. Its CheckedChanged handler sets the flag
		/// defaults for the sync and item-file rows, and a null value is drawn greyed.
		/// </summary>
		private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit;
		private DevExpress.XtraGrid.Columns.GridColumn m_actionColumn;
		/// <summary>
		/// Not bound to a column; CustomRowCellEdit assigns it per cell to the bump-revision row.
		/// </summary>
		private DevExpress.XtraEditors.Repository.RepositoryItemComboBox m_repositoryItemComboBox;
		/// <summary>
		/// Assigned per cell to the configurable rows; its glyph button opens the file-type
		/// configuration dialog.
		/// </summary>
		private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit m_repositoryItemButtonEdit;
		private DevExpress.XtraEditors.ComboBoxEdit m_actionsFilterComboBox;
		private DevExpress.Utils.ToolTipController m_toolTipController;
		private System.Windows.Forms.PictureBox m_InfoIcon;
		private DevExpress.XtraTab.XtraTabPage m_customJobTypesTabPage;
		private CustomJobTypesTabControl m_customJobTypesTabControl;
		private DevExpress.XtraTab.XtraTabPage m_peerReview;
		private PeerReviewControl m_peerReviewControl;
	}
}
