namespace Autodesk.Vault.EdmAddIn.Revit.Views.SavedSearch
{
    partial class ManageSavedSearches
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ManageSavedSearches));
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            this._tableLayoutPanelAll = new System.Windows.Forms.TableLayoutPanel();
            this._panelButtons = new System.Windows.Forms.Panel();
            this._buttonHelp = new System.Windows.Forms.Button();
            this._buttonCancel = new System.Windows.Forms.Button();
            this._buttonRunSavedSearch = new System.Windows.Forms.Button();
            this._buttonOK = new System.Windows.Forms.Button();
            this._gridControl = new DevExpress.XtraGrid.GridControl();
            this._gridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this._gridColumnSearchName = new DevExpress.XtraGrid.Columns.GridColumn();
            this._gridColumnSearchConditions = new DevExpress.XtraGrid.Columns.GridColumn();
            this._gridColumnDeleteSearch = new DevExpress.XtraGrid.Columns.GridColumn();
            this._repositoryItemButtonEditDeleteSearch = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this._tableLayoutPanelAll.SuspendLayout();
            this._panelButtons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._gridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._gridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._repositoryItemButtonEditDeleteSearch)).BeginInit();
            this.SuspendLayout();
            // 
            // _tableLayoutPanelAll
            // 
            resources.ApplyResources(this._tableLayoutPanelAll, "_tableLayoutPanelAll");
            this._tableLayoutPanelAll.Controls.Add(this._panelButtons, 0, 1);
            this._tableLayoutPanelAll.Controls.Add(this._gridControl, 0, 0);
            this._tableLayoutPanelAll.Name = "_tableLayoutPanelAll";
            // 
            // _panelButtons
            // 
            this._panelButtons.Controls.Add(this._buttonHelp);
            this._panelButtons.Controls.Add(this._buttonCancel);
            this._panelButtons.Controls.Add(this._buttonRunSavedSearch);
            this._panelButtons.Controls.Add(this._buttonOK);
            resources.ApplyResources(this._panelButtons, "_panelButtons");
            this._panelButtons.Name = "_panelButtons";
            // 
            // _buttonHelp
            // 
            resources.ApplyResources(this._buttonHelp, "_buttonHelp");
            this._buttonHelp.Name = "_buttonHelp";
            this.m_helpProviderDialog.SetShowHelp(this._buttonHelp, ((bool)(resources.GetObject("_buttonHelp.ShowHelp"))));
            this._buttonHelp.UseVisualStyleBackColor = true;
            this._buttonHelp.Click += new System.EventHandler(this._buttonHelp_Click);
            // 
            // _buttonCancel
            // 
            resources.ApplyResources(this._buttonCancel, "_buttonCancel");
            this._buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._buttonCancel.Name = "_buttonCancel";
            this._buttonCancel.UseVisualStyleBackColor = true;
            // 
            // _buttonRunSavedSearch
            // 
            resources.ApplyResources(this._buttonRunSavedSearch, "_buttonRunSavedSearch");
            this._buttonRunSavedSearch.Name = "_buttonRunSavedSearch";
            this._buttonRunSavedSearch.UseVisualStyleBackColor = true;
            this._buttonRunSavedSearch.Click += new System.EventHandler(this._buttonRunSavedSearch_Click);
            // 
            // _buttonOK
            // 
            resources.ApplyResources(this._buttonOK, "_buttonOK");
            this._buttonOK.Name = "_buttonOK";
            this._buttonOK.UseVisualStyleBackColor = true;
            this._buttonOK.Click += new System.EventHandler(this._buttonOK_Click);
            //
            // _gridControl
            // 
            resources.ApplyResources(this._gridControl, "_gridControl");
            this._gridControl.MainView = this._gridView;
            this._gridControl.Name = "_gridControl";
            this._gridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this._repositoryItemButtonEditDeleteSearch});
            this._gridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this._gridView});
            // 
            // _gridView
            // 
            this._gridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this._gridColumnSearchName,
            this._gridColumnSearchConditions,
            this._gridColumnDeleteSearch});
            this._gridView.GridControl = this._gridControl;
            this._gridView.Name = "_gridView";
            this._gridView.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this._gridView.OptionsCustomization.AllowColumnMoving = false;
            this._gridView.OptionsCustomization.AllowGroup = false;
            this._gridView.OptionsCustomization.AllowQuickHideColumns = false;
            this._gridView.OptionsCustomization.AllowSort = false;
            this._gridView.OptionsMenu.EnableGroupPanelMenu = false;
            this._gridView.OptionsMenu.ShowGroupSortSummaryItems = false;
            this._gridView.OptionsNavigation.UseTabKey = false;
            this._gridView.OptionsView.ShowGroupPanel = false;
            this._gridView.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
            this._gridView.ValidatingEditor += new DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventHandler(this._gridView_ValidatingEditor);
            // 
            // _gridColumnSearchName
            // 
            resources.ApplyResources(this._gridColumnSearchName, "_gridColumnSearchName");
            this._gridColumnSearchName.FieldName = "SearchName";
            this._gridColumnSearchName.Name = "_gridColumnSearchName";
            this._gridColumnSearchName.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this._gridColumnSearchName.OptionsColumn.AllowMove = false;
            this._gridColumnSearchName.OptionsColumn.AllowShowHide = false;
            this._gridColumnSearchName.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            // 
            // _gridColumnSearchConditions
            // 
            resources.ApplyResources(this._gridColumnSearchConditions, "_gridColumnSearchConditions");
            this._gridColumnSearchConditions.FieldName = "DisplayableSearchConditions";
            this._gridColumnSearchConditions.Name = "_gridColumnSearchConditions";
            this._gridColumnSearchConditions.OptionsColumn.AllowEdit = false;
            this._gridColumnSearchConditions.OptionsColumn.AllowFocus = false;
            this._gridColumnSearchConditions.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this._gridColumnSearchConditions.OptionsColumn.AllowMove = false;
            this._gridColumnSearchConditions.OptionsColumn.AllowShowHide = false;
            this._gridColumnSearchConditions.OptionsColumn.ReadOnly = true;
            // 
            // _gridColumnDeleteSearch
            // 
            this._gridColumnDeleteSearch.ColumnEdit = this._repositoryItemButtonEditDeleteSearch;
            resources.ApplyResources(this._gridColumnDeleteSearch, "_gridColumnDeleteSearch");
            this._gridColumnDeleteSearch.Name = "_gridColumnDeleteSearch";
            this._gridColumnDeleteSearch.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this._gridColumnDeleteSearch.OptionsColumn.AllowMove = false;
            this._gridColumnDeleteSearch.OptionsColumn.AllowShowHide = false;
            this._gridColumnDeleteSearch.OptionsColumn.AllowSize = false;
            this._gridColumnDeleteSearch.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this._gridColumnDeleteSearch.OptionsColumn.FixedWidth = true;
            this._gridColumnDeleteSearch.OptionsColumn.ReadOnly = true;
            this._gridColumnDeleteSearch.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
            // 
            // _repositoryItemButtonEditDeleteSearch
            // 
            resources.ApplyResources(this._repositoryItemButtonEditDeleteSearch, "_repositoryItemButtonEditDeleteSearch");
            this._repositoryItemButtonEditDeleteSearch.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("_repositoryItemButtonEditDeleteSearch.Buttons"))), resources.GetString("_repositoryItemButtonEditDeleteSearch.Buttons1"), ((int)(resources.GetObject("_repositoryItemButtonEditDeleteSearch.Buttons2"))), ((bool)(resources.GetObject("_repositoryItemButtonEditDeleteSearch.Buttons3"))), ((bool)(resources.GetObject("_repositoryItemButtonEditDeleteSearch.Buttons4"))), ((bool)(resources.GetObject("_repositoryItemButtonEditDeleteSearch.Buttons5"))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject("_repositoryItemButtonEditDeleteSearch.Buttons6"))), ((System.Drawing.Image)(resources.GetObject("_repositoryItemButtonEditDeleteSearch.Buttons7"))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, resources.GetString("_repositoryItemButtonEditDeleteSearch.Buttons8"), ((object)(resources.GetString("_repositoryItemButtonEditDeleteSearch.Buttons9"))), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("_repositoryItemButtonEditDeleteSearch.Buttons10"))), ((bool)(resources.GetObject("_repositoryItemButtonEditDeleteSearch.Buttons11"))))});
            this._repositoryItemButtonEditDeleteSearch.Name = "_repositoryItemButtonEditDeleteSearch";
            this._repositoryItemButtonEditDeleteSearch.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this._repositoryItemButtonEditDeleteSearch.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this._repositoryItemButtonEditDeleteSearch_ButtonClick);
            // 
            // ManageSavedSearches
            // 
            this.AcceptButton = this._buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._buttonCancel;
            this.Controls.Add(this._tableLayoutPanelAll);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.m_helpProviderDialog.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            this.HelpKeyword = "ID_REVIT_MANAGESAVEDSEARCH_REVIT";
            this.m_helpProviderDialog.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "ManageSavedSearches";
            this.PersistLocation = true;
            this.m_helpProviderDialog.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this._tableLayoutPanelAll.ResumeLayout(false);
            this._panelButtons.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._gridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._gridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._repositoryItemButtonEditDeleteSearch)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.TableLayoutPanel _tableLayoutPanelAll;
        private System.Windows.Forms.Panel _panelButtons;
        private System.Windows.Forms.Button _buttonRunSavedSearch;
        private System.Windows.Forms.Button _buttonOK;
        private DevExpress.XtraGrid.GridControl _gridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView _gridView;
        private DevExpress.XtraGrid.Columns.GridColumn _gridColumnSearchName;
        private DevExpress.XtraGrid.Columns.GridColumn _gridColumnSearchConditions;
        private DevExpress.XtraGrid.Columns.GridColumn _gridColumnDeleteSearch;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit _repositoryItemButtonEditDeleteSearch;
        private System.Windows.Forms.Button _buttonCancel;
        private System.Windows.Forms.Button _buttonHelp;
    }
}
