using System;
using System.Drawing;
using System.Windows.Forms;

namespace Autodesk.Vault.EdmAddIn.Revit.Views.AddSheets
{
    partial class ManageSheets
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TableLayoutPanel _tableLayoutPanelAll;
        private System.Windows.Forms.Panel _panelDialogButtons;
        private System.Windows.Forms.Button _buttonOK;
        private System.Windows.Forms.Button _buttonCancel;
        private System.Windows.Forms.Button _buttonHelp;
        private System.Windows.Forms.CheckBox _checkBoxUseJobServer;
        private System.Windows.Forms.TabControl _tabControl;
        private System.Windows.Forms.TabPage _tabPageSheets;
        private System.Windows.Forms.TabPage _tabPageDWFProperties;
        private System.Windows.Forms.TabPage _tabPageProjectInformation;
        private System.Windows.Forms.TableLayoutPanel _tableLayoutPanelViewsTab;
        private System.Windows.Forms.Label _labelSheetSet;
        private System.Windows.Forms.Label _labelSheetNamePrefix;
        private System.Windows.Forms.TextBox _textBoxSheetNamePrefix;
        private System.Windows.Forms.Label _labelVaultLocation;
        private System.Windows.Forms.TextBox _textBoxVaultLocation;
        private DevExpress.XtraGrid.GridControl _gridControlSheets;
        private DevExpress.XtraGrid.Views.Grid.GridView _gridViewSheets;
        private OptionControl _optionControlDWFProperties;
        private DevExpress.XtraGrid.Columns.GridColumn _gridColumnPublishView;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit _repositoryItemCheckEditPublishView;
        private DevExpress.XtraGrid.Columns.GridColumn _gridColumnSheetName;
        private DevExpress.XtraGrid.Columns.GridColumn _gridColumnProjectName;
        private System.Windows.Forms.ComboBox _comboBoxSheetSetName;
        private System.Windows.Forms.Button _buttonBrowseSheetSet;
        private System.Windows.Forms.Button _buttonCreateSheetSet;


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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ManageSheets));
            this._tableLayoutPanelAll = new System.Windows.Forms.TableLayoutPanel();
            this._panelDialogButtons = new System.Windows.Forms.Panel();
            this._buttonOK = new System.Windows.Forms.Button();
            this._buttonCancel = new System.Windows.Forms.Button();
            this._buttonHelp = new System.Windows.Forms.Button();
            this._checkBoxUseJobServer = new System.Windows.Forms.CheckBox();
            this._tabControl = new System.Windows.Forms.TabControl();
            this._tabPageSheets = new System.Windows.Forms.TabPage();
            this._tableLayoutPanelViewsTab = new System.Windows.Forms.TableLayoutPanel();
            this._buttonCreateSheetSet = new System.Windows.Forms.Button();
            this._labelSheetSet = new System.Windows.Forms.Label();
            this._labelSheetNamePrefix = new System.Windows.Forms.Label();
            this._textBoxSheetNamePrefix = new System.Windows.Forms.TextBox();
            this._labelVaultLocation = new System.Windows.Forms.Label();
            this._textBoxVaultLocation = new System.Windows.Forms.TextBox();
            this._gridControlSheets = new DevExpress.XtraGrid.GridControl();
            this._gridViewSheets = new DevExpress.XtraGrid.Views.Grid.GridView();
            this._gridColumnPublishView = new DevExpress.XtraGrid.Columns.GridColumn();
            this._repositoryItemCheckEditPublishView = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this._gridColumnSheetName = new DevExpress.XtraGrid.Columns.GridColumn();
            this._gridColumnProjectName = new DevExpress.XtraGrid.Columns.GridColumn();
            this._comboBoxSheetSetName = new System.Windows.Forms.ComboBox();
            this._buttonBrowseSheetSet = new System.Windows.Forms.Button();
            this._tabPageDWFProperties = new System.Windows.Forms.TabPage();
            this._optionControlDWFProperties = new Autodesk.Vault.EdmAddIn.Revit.Views.AddSheets.OptionControl();
            this._tabPageProjectInformation = new System.Windows.Forms.TabPage();
            this._tableLayoutPanelAll.SuspendLayout();
            this._panelDialogButtons.SuspendLayout();
            this._tabControl.SuspendLayout();
            this._tabPageSheets.SuspendLayout();
            this._tableLayoutPanelViewsTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._gridControlSheets)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._gridViewSheets)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._repositoryItemCheckEditPublishView)).BeginInit();
            this._tabPageDWFProperties.SuspendLayout();
            this.SuspendLayout();
            // 
            // _tableLayoutPanelAll
            // 
            resources.ApplyResources(this._tableLayoutPanelAll, "_tableLayoutPanelAll");
            this._tableLayoutPanelAll.Controls.Add(this._panelDialogButtons, 0, 1);
            this._tableLayoutPanelAll.Controls.Add(this._tabControl, 0, 0);
            this._tableLayoutPanelAll.Name = "_tableLayoutPanelAll";
            // 
            // _panelDialogButtons
            // 
            this._panelDialogButtons.Controls.Add(this._buttonOK);
            this._panelDialogButtons.Controls.Add(this._buttonCancel);
            this._panelDialogButtons.Controls.Add(this._buttonHelp);
            this._panelDialogButtons.Controls.Add(this._checkBoxUseJobServer);
            resources.ApplyResources(this._panelDialogButtons, "_panelDialogButtons");
            this._panelDialogButtons.Name = "_panelDialogButtons";
            // 
            // _buttonOK
            // 
            resources.ApplyResources(this._buttonOK, "_buttonOK");
            this._buttonOK.Name = "_buttonOK";
            this.m_helpProviderDialog.SetShowHelp(this._buttonOK, ((bool)(resources.GetObject("_buttonOK.ShowHelp"))));
            this._buttonOK.UseVisualStyleBackColor = true;
            this._buttonOK.Click += new System.EventHandler(this._buttonOK_Click);
            // 
            // _buttonCancel
            // 
            resources.ApplyResources(this._buttonCancel, "_buttonCancel");
            this._buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._buttonCancel.Name = "_buttonCancel";
            this.m_helpProviderDialog.SetShowHelp(this._buttonCancel, ((bool)(resources.GetObject("_buttonCancel.ShowHelp"))));
            this._buttonCancel.UseVisualStyleBackColor = true;
            this._buttonCancel.Click += new System.EventHandler(this._buttonCancel_Click);
            // 
            // _buttonHelp
            // 
            resources.ApplyResources(this._buttonHelp, "_buttonHelp");
            this.m_helpProviderDialog.SetHelpKeyword(this._buttonHelp, resources.GetString("_buttonHelp.HelpKeyword"));
            this._buttonHelp.Name = "_buttonHelp";
            this.m_helpProviderDialog.SetShowHelp(this._buttonHelp, ((bool)(resources.GetObject("_buttonHelp.ShowHelp"))));
            this._buttonHelp.UseVisualStyleBackColor = true;
            this._buttonHelp.Click += new System.EventHandler(this._buttonHelp_Click);
            // 
            // _checkBoxUseJobServer
            // 
            resources.ApplyResources(this._checkBoxUseJobServer, "_checkBoxUseJobServer");
            this._checkBoxUseJobServer.Name = "_checkBoxUseJobServer";
            this._checkBoxUseJobServer.UseVisualStyleBackColor = true;
            // 
            // _tabControl
            // 
            this._tabControl.Controls.Add(this._tabPageSheets);
            this._tabControl.Controls.Add(this._tabPageDWFProperties);
            this._tabControl.Controls.Add(this._tabPageProjectInformation);
            resources.ApplyResources(this._tabControl, "_tabControl");
            this._tabControl.Name = "_tabControl";
            this._tabControl.SelectedIndex = 0;
            // 
            // _tabPageSheets
            // 
            this._tabPageSheets.Controls.Add(this._tableLayoutPanelViewsTab);
            resources.ApplyResources(this._tabPageSheets, "_tabPageSheets");
            this._tabPageSheets.Name = "_tabPageSheets";
            this._tabPageSheets.UseVisualStyleBackColor = true;
            // 
            // _tableLayoutPanelViewsTab
            // 
            resources.ApplyResources(this._tableLayoutPanelViewsTab, "_tableLayoutPanelViewsTab");
            this._tableLayoutPanelViewsTab.Controls.Add(this._buttonCreateSheetSet, 3, 0);
            this._tableLayoutPanelViewsTab.Controls.Add(this._labelSheetSet, 0, 0);
            this._tableLayoutPanelViewsTab.Controls.Add(this._labelSheetNamePrefix, 0, 1);
            this._tableLayoutPanelViewsTab.Controls.Add(this._textBoxSheetNamePrefix, 1, 1);
            this._tableLayoutPanelViewsTab.Controls.Add(this._labelVaultLocation, 0, 2);
            this._tableLayoutPanelViewsTab.Controls.Add(this._textBoxVaultLocation, 1, 2);
            this._tableLayoutPanelViewsTab.Controls.Add(this._gridControlSheets, 0, 3);
            this._tableLayoutPanelViewsTab.Controls.Add(this._comboBoxSheetSetName, 1, 0);
            this._tableLayoutPanelViewsTab.Controls.Add(this._buttonBrowseSheetSet, 2, 0);
            this._tableLayoutPanelViewsTab.Name = "_tableLayoutPanelViewsTab";
            // 
            // _buttonCreateSheetSet
            // 
            resources.ApplyResources(this._buttonCreateSheetSet, "_buttonCreateSheetSet");
            this._buttonCreateSheetSet.Name = "_buttonCreateSheetSet";
            this.m_helpProviderDialog.SetShowHelp(this._buttonCreateSheetSet, ((bool)(resources.GetObject("_buttonCreateSheetSet.ShowHelp"))));
            this._buttonCreateSheetSet.UseVisualStyleBackColor = true;
            this._buttonCreateSheetSet.Click += new System.EventHandler(this._buttonCreateSheetSet_Click);
            // 
            // _labelSheetSet
            // 
            resources.ApplyResources(this._labelSheetSet, "_labelSheetSet");
            this._labelSheetSet.Name = "_labelSheetSet";
            // 
            // _labelSheetNamePrefix
            // 
            resources.ApplyResources(this._labelSheetNamePrefix, "_labelSheetNamePrefix");
            this._labelSheetNamePrefix.Name = "_labelSheetNamePrefix";
            // 
            // _textBoxSheetNamePrefix
            // 
            resources.ApplyResources(this._textBoxSheetNamePrefix, "_textBoxSheetNamePrefix");
            this._textBoxSheetNamePrefix.Name = "_textBoxSheetNamePrefix";
            this._textBoxSheetNamePrefix.ReadOnly = true;
            // 
            // _labelVaultLocation
            // 
            resources.ApplyResources(this._labelVaultLocation, "_labelVaultLocation");
            this._labelVaultLocation.Name = "_labelVaultLocation";
            // 
            // _textBoxVaultLocation
            // 
            resources.ApplyResources(this._textBoxVaultLocation, "_textBoxVaultLocation");
            this._textBoxVaultLocation.Name = "_textBoxVaultLocation";
            this._textBoxVaultLocation.ReadOnly = true;
            // 
            // _gridControlSheets
            // 
            this._tableLayoutPanelViewsTab.SetColumnSpan(this._gridControlSheets, 4);
            resources.ApplyResources(this._gridControlSheets, "_gridControlSheets");
            this._gridControlSheets.MainView = this._gridViewSheets;
            this._gridControlSheets.Name = "_gridControlSheets";
            this._gridControlSheets.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this._repositoryItemCheckEditPublishView});
            this._gridControlSheets.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this._gridViewSheets});
            this._gridControlSheets.MouseDown += new System.Windows.Forms.MouseEventHandler(this._gridControlSheets_MouseDown);
            // 
            // _gridViewSheets
            // 
            this._gridViewSheets.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this._gridColumnPublishView,
            this._gridColumnSheetName,
            this._gridColumnProjectName});
            this._gridViewSheets.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
            this._gridViewSheets.GridControl = this._gridControlSheets;
            this._gridViewSheets.Name = "_gridViewSheets";
            this._gridViewSheets.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this._gridViewSheets.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this._gridViewSheets.OptionsCustomization.AllowColumnMoving = false;
            this._gridViewSheets.OptionsCustomization.AllowGroup = false;
            this._gridViewSheets.OptionsMenu.EnableColumnMenu = false;
            this._gridViewSheets.OptionsMenu.EnableFooterMenu = false;
            this._gridViewSheets.OptionsMenu.EnableGroupPanelMenu = false;
            this._gridViewSheets.OptionsNavigation.UseTabKey = false;
            this._gridViewSheets.OptionsSelection.EnableAppearanceFocusedCell = false;
            this._gridViewSheets.OptionsSelection.EnableAppearanceFocusedRow = false;
            this._gridViewSheets.OptionsSelection.UseIndicatorForSelection = false;
            this._gridViewSheets.OptionsView.ShowGroupPanel = false;
            this._gridViewSheets.OptionsView.ShowIndicator = false;
            this._gridViewSheets.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this._gridViewSheets_CustomDrawCell);
            this._gridViewSheets.RowStyle += new DevExpress.XtraGrid.Views.Grid.RowStyleEventHandler(this._gridViewSheets_RowStyle);
            this._gridViewSheets.ShowingEditor += new System.ComponentModel.CancelEventHandler(this._gridViewSheets_ShowingEditor);
            // 
            // _gridColumnPublishView
            // 
            resources.ApplyResources(this._gridColumnPublishView, "_gridColumnPublishView");
            this._gridColumnPublishView.ColumnEdit = this._repositoryItemCheckEditPublishView;
            this._gridColumnPublishView.FieldName = "PublishView";
            this._gridColumnPublishView.MaxWidth = 60;
            this._gridColumnPublishView.Name = "_gridColumnPublishView";
            this._gridColumnPublishView.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this._gridColumnPublishView.OptionsColumn.AllowMove = false;
            this._gridColumnPublishView.OptionsColumn.AllowSize = false;
            this._gridColumnPublishView.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this._gridColumnPublishView.OptionsColumn.FixedWidth = true;
            this._gridColumnPublishView.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
            // 
            // _repositoryItemCheckEditPublishView
            // 
            resources.ApplyResources(this._repositoryItemCheckEditPublishView, "_repositoryItemCheckEditPublishView");
            this._repositoryItemCheckEditPublishView.Name = "_repositoryItemCheckEditPublishView";
            this._repositoryItemCheckEditPublishView.CheckedChanged += new System.EventHandler(this._repositoryItemCheckEditPublishView_CheckedChanged);
            // 
            // _gridColumnSheetName
            // 
            resources.ApplyResources(this._gridColumnSheetName, "_gridColumnSheetName");
            this._gridColumnSheetName.FieldName = "SheetName";
            this._gridColumnSheetName.Name = "_gridColumnSheetName";
            this._gridColumnSheetName.OptionsColumn.AllowEdit = false;
            this._gridColumnSheetName.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this._gridColumnSheetName.OptionsColumn.AllowMove = false;
            this._gridColumnSheetName.OptionsColumn.ReadOnly = true;
            // 
            // _gridColumnProjectName
            // 
            resources.ApplyResources(this._gridColumnProjectName, "_gridColumnProjectName");
            this._gridColumnProjectName.FieldName = "ProjectName";
            this._gridColumnProjectName.Name = "_gridColumnProjectName";
            this._gridColumnProjectName.OptionsColumn.AllowEdit = false;
            this._gridColumnProjectName.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this._gridColumnProjectName.OptionsColumn.AllowMove = false;
            this._gridColumnProjectName.OptionsColumn.ReadOnly = true;
            // 
            // _comboBoxSheetSetName
            // 
            resources.ApplyResources(this._comboBoxSheetSetName, "_comboBoxSheetSetName");
            this._comboBoxSheetSetName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._comboBoxSheetSetName.FormattingEnabled = true;
            this._comboBoxSheetSetName.Name = "_comboBoxSheetSetName";
            this._comboBoxSheetSetName.SelectedIndexChanged += new System.EventHandler(this._comboBoxSheetSetName_SelectedIndexChanged);
            // 
            // _buttonBrowseSheetSet
            // 
            resources.ApplyResources(this._buttonBrowseSheetSet, "_buttonBrowseSheetSet");
            this._buttonBrowseSheetSet.Name = "_buttonBrowseSheetSet";
            this._buttonBrowseSheetSet.UseVisualStyleBackColor = true;
            this._buttonBrowseSheetSet.Click += new System.EventHandler(this._buttonBrowseSheetSet_Click);
            // 
            // _tabPageDWFProperties
            // 
            this._tabPageDWFProperties.Controls.Add(this._optionControlDWFProperties);
            resources.ApplyResources(this._tabPageDWFProperties, "_tabPageDWFProperties");
            this._tabPageDWFProperties.Name = "_tabPageDWFProperties";
            this._tabPageDWFProperties.UseVisualStyleBackColor = true;
            // 
            // _optionControlDWFProperties
            // 
            resources.ApplyResources(this._optionControlDWFProperties, "_optionControlDWFProperties");
            this._optionControlDWFProperties.Name = "_optionControlDWFProperties";
            // 
            // _tabPageProjectInformation
            // 
            resources.ApplyResources(this._tabPageProjectInformation, "_tabPageProjectInformation");
            this._tabPageProjectInformation.Name = "_tabPageProjectInformation";
            this._tabPageProjectInformation.UseVisualStyleBackColor = true;
            // 
            // ManageSheets
            // 
            this.AcceptButton = this._buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._buttonCancel;
            this.Controls.Add(this._tableLayoutPanelAll);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.m_helpProviderDialog.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            this.HelpKeyword = "ID_ADDSHEETS_REVIT";
            this.m_helpProviderDialog.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "ManageSheets";
            this.PersistLocation = true;
            this.m_helpProviderDialog.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.Load += new System.EventHandler(this.ManageSheets_Load);
            this._tableLayoutPanelAll.ResumeLayout(false);
            this._panelDialogButtons.ResumeLayout(false);
            this._panelDialogButtons.PerformLayout();
            this._tabControl.ResumeLayout(false);
            this._tabPageSheets.ResumeLayout(false);
            this._tableLayoutPanelViewsTab.ResumeLayout(false);
            this._tableLayoutPanelViewsTab.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._gridControlSheets)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._gridViewSheets)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._repositoryItemCheckEditPublishView)).EndInit();
            this._tabPageDWFProperties.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
