namespace Connectivity.Explorer.DocumentPS
{
    partial class AddPropertyDialog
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddPropertyDialog));
            DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
            this.repositoryItemComboBox1 = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.propertiesActionGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.m_columnProperty = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_columnAction = new DevExpress.XtraGrid.Columns.GridColumn();
            this.okButton = new DevExpress.XtraEditors.SimpleButton();
            this.cancelButton = new DevExpress.XtraEditors.SimpleButton();
            this.helpButton = new DevExpress.XtraEditors.SimpleButton();
            this.propertyListLabel = new System.Windows.Forms.Label();
            this.propertiesActionGridControl = new DevExpress.XtraGrid.GridControl();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.propertiesActionGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.propertiesActionGridControl)).BeginInit();
            this.SuspendLayout();
            // 
            // repositoryItemComboBox1
            // 
            this.repositoryItemComboBox1.AutoHeight = false;
            resources.ApplyResources(this.repositoryItemComboBox1, "repositoryItemComboBox1");
            this.repositoryItemComboBox1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemComboBox1.Buttons"))))});
            this.repositoryItemComboBox1.Name = "repositoryItemComboBox1";
            this.repositoryItemComboBox1.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // propertiesActionGridView
            // 
            this.propertiesActionGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.m_columnProperty,
            this.m_columnAction});
            this.propertiesActionGridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.propertiesActionGridView.GridControl = this.propertiesActionGridControl;
            this.propertiesActionGridView.Name = "propertiesActionGridView";
            this.propertiesActionGridView.OptionsBehavior.FocusLeaveOnTab = true;
            this.propertiesActionGridView.OptionsCustomization.AllowColumnMoving = false;
            this.propertiesActionGridView.OptionsCustomization.AllowColumnResizing = false;
            this.propertiesActionGridView.OptionsCustomization.AllowFilter = false;
            this.propertiesActionGridView.OptionsCustomization.AllowGroup = false;
            this.propertiesActionGridView.OptionsMenu.EnableColumnMenu = false;
            this.propertiesActionGridView.OptionsMenu.EnableFooterMenu = false;
            this.propertiesActionGridView.OptionsMenu.EnableGroupPanelMenu = false;
            this.propertiesActionGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.propertiesActionGridView.OptionsView.ShowGroupPanel = false;
            this.propertiesActionGridView.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.m_columnProperty, DevExpress.Data.ColumnSortOrder.Ascending)});
            this.propertiesActionGridView.CustomColumnDisplayText += new DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventHandler(this.propertiesActionGridView_CustomColumnDisplayText);
            this.propertiesActionGridView.ShownEditor += new System.EventHandler(this.propertiesActionGridView_ShownEditor);
            // 
            // m_columnProperty
            // 
            resources.ApplyResources(this.m_columnProperty, "m_columnProperty");
            this.m_columnProperty.FieldName = "PropertyName";
            this.m_columnProperty.Name = "m_columnProperty";
            this.m_columnProperty.OptionsColumn.AllowEdit = false;
            this.m_columnProperty.OptionsColumn.AllowFocus = false;
            this.m_columnProperty.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            // 
            // m_columnAction
            // 
            resources.ApplyResources(this.m_columnAction, "m_columnAction");
            this.m_columnAction.ColumnEdit = this.repositoryItemComboBox1;
            this.m_columnAction.FieldName = "Action";
            this.m_columnAction.Name = "m_columnAction";
            this.m_columnAction.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            // 
            // okButton
            // 
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.Name = "okButton";
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.Name = "cancelButton";
            // 
            // helpButton
            // 
            resources.ApplyResources(this.helpButton, "helpButton");
            this.helpButton.Name = "helpButton";
            this.helpButton.Click += new System.EventHandler(this.helpButton_Click);
            // 
            // propertyListLabel
            // 
            resources.ApplyResources(this.propertyListLabel, "propertyListLabel");
            this.propertyListLabel.Name = "propertyListLabel";
            // 
            // propertiesActionGridControl
            // 
            resources.ApplyResources(this.propertiesActionGridControl, "propertiesActionGridControl");
            gridLevelNode1.RelationName = "Level1";
            this.propertiesActionGridControl.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode1});
            this.propertiesActionGridControl.MainView = this.propertiesActionGridView;
            this.propertiesActionGridControl.Name = "propertiesActionGridControl";
            this.propertiesActionGridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemComboBox1});
            this.propertiesActionGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.propertiesActionGridView});
            // 
            // AddPropertyDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AcceptButton = this.okButton;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.propertyListLabel);
            this.Controls.Add(this.helpButton);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.propertiesActionGridControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.HelpKeyword = "ID_prop_addRemoveFileProperty.htm";
            this.m_helpProviderDialog.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            this.m_helpProviderDialog.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "AddPropertyDialog";
            this.PersistLocation = true;
            this.m_helpProviderDialog.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.Load += new System.EventHandler(this.AddPropertyDialog_Load);
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.propertiesActionGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.propertiesActionGridControl)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraGrid.Views.Grid.GridView propertiesActionGridView;
        private DevExpress.XtraEditors.SimpleButton cancelButton;
        private DevExpress.XtraEditors.SimpleButton okButton;
        private DevExpress.XtraEditors.SimpleButton helpButton;
        private DevExpress.XtraGrid.GridControl propertiesActionGridControl;
        private System.Windows.Forms.Label propertyListLabel;
        private DevExpress.XtraGrid.Columns.GridColumn m_columnProperty;
        private DevExpress.XtraGrid.Columns.GridColumn m_columnAction;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBox1;
    }
}
