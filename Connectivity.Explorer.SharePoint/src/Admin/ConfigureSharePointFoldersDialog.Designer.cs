namespace Connectivity.Explorer.SharePoint.Admin
{
    partial class ConfigureSharePointFoldersDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Button m_addButton;
        private System.Windows.Forms.Button m_closeButton;
        private System.Windows.Forms.Button m_editButton;
        private System.Windows.Forms.Button m_helpButton;
        private System.Windows.Forms.Button m_deleteButton;
        private DevExpress.XtraGrid.Views.Grid.GridView m_spFolderGridView;
        private DevExpress.XtraGrid.GridControl m_spFolderGrid;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigureSharePointFoldersDialog));
            this.m_addButton = new System.Windows.Forms.Button();
            this.m_closeButton = new System.Windows.Forms.Button();
            this.m_editButton = new System.Windows.Forms.Button();
            this.m_helpButton = new System.Windows.Forms.Button();
            this.m_deleteButton = new System.Windows.Forms.Button();
            this.m_spFolderGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.m_spFolderGrid = new DevExpress.XtraGrid.GridControl();
            ((System.ComponentModel.ISupportInitialize)(this.m_spFolderGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_spFolderGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // m_addButton
            // 
            resources.ApplyResources(this.m_addButton, "m_addButton");
            this.m_addButton.Name = "m_addButton";
            this.m_helpProviderDialog.SetShowHelp(this.m_addButton, ((bool)(resources.GetObject("m_addButton.ShowHelp"))));
            this.m_addButton.Click += new System.EventHandler(this.m_addButton_Click);
            // 
            // m_closeButton
            // 
            resources.ApplyResources(this.m_closeButton, "m_closeButton");
            this.m_closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_closeButton.Name = "m_closeButton";
            this.m_helpProviderDialog.SetShowHelp(this.m_closeButton, ((bool)(resources.GetObject("m_closeButton.ShowHelp"))));
            this.m_closeButton.Click += new System.EventHandler(this.m_closeButton_Click);
            // 
            // m_editButton
            // 
            resources.ApplyResources(this.m_editButton, "m_editButton");
            this.m_editButton.Name = "m_editButton";
            this.m_helpProviderDialog.SetShowHelp(this.m_editButton, ((bool)(resources.GetObject("m_editButton.ShowHelp"))));
            this.m_editButton.Click += new System.EventHandler(this.m_editButton_Click);
            // 
            // m_helpButton
            // 
            resources.ApplyResources(this.m_helpButton, "m_helpButton");
            this.m_helpButton.Name = "m_helpButton";
            this.m_helpProviderDialog.SetShowHelp(this.m_helpButton, ((bool)(resources.GetObject("m_helpButton.ShowHelp"))));
            this.m_helpButton.Click += new System.EventHandler(this.m_helpButton_Click);
            // 
            // m_deleteButton
            // 
            resources.ApplyResources(this.m_deleteButton, "m_deleteButton");
            this.m_deleteButton.DialogResult = System.Windows.Forms.DialogResult.None;
            this.m_deleteButton.Name = "m_deleteButton";
            this.m_helpProviderDialog.SetShowHelp(this.m_deleteButton, ((bool)(resources.GetObject("m_deleteButton.ShowHelp"))));
            this.m_deleteButton.Click += new System.EventHandler(this.m_deleteButton_Click);
            // 
            // m_spFolderGridView
            // 
            this.m_spFolderGridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.m_spFolderGridView.GridControl = this.m_spFolderGrid;
            this.m_spFolderGridView.GroupFooterShowMode = DevExpress.XtraGrid.Views.Grid.GroupFooterShowMode.Hidden;
            this.m_spFolderGridView.Name = "m_spFolderGridView";
            this.m_spFolderGridView.OptionsBehavior.Editable = false;
            this.m_spFolderGridView.OptionsCustomization.AllowColumnMoving = false;
            this.m_spFolderGridView.OptionsCustomization.AllowFilter = false;
            this.m_spFolderGridView.OptionsCustomization.AllowGroup = false;
            this.m_spFolderGridView.OptionsCustomization.AllowSort = false;
            this.m_spFolderGridView.OptionsMenu.EnableColumnMenu = false;
            this.m_spFolderGridView.OptionsMenu.EnableFooterMenu = false;
            this.m_spFolderGridView.OptionsMenu.EnableGroupPanelMenu = false;
            this.m_spFolderGridView.OptionsNavigation.UseTabKey = false;
            this.m_spFolderGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.m_spFolderGridView.OptionsView.ShowGroupedColumns = true;
            this.m_spFolderGridView.OptionsView.ShowGroupPanel = false;
            // 
            // m_spFolderGrid
            // 
            resources.ApplyResources(this.m_spFolderGrid, "m_spFolderGrid");
            this.m_spFolderGrid.EmbeddedNavigator.Name = "";
            this.m_spFolderGrid.MainView = this.m_spFolderGridView;
            this.m_spFolderGrid.Name = "m_spFolderGrid";
            this.m_spFolderGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.m_spFolderGridView});
            // 
            // ConfigureSharePointFoldersDialog
            // 
            this.AcceptButton = this.m_closeButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_closeButton;
            this.Controls.Add(this.m_addButton);
            this.Controls.Add(this.m_closeButton);
            this.Controls.Add(this.m_editButton);
            this.Controls.Add(this.m_helpButton);
            this.Controls.Add(this.m_deleteButton);
            this.Controls.Add(this.m_spFolderGrid);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.m_helpProviderDialog.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            this.HelpKeyword = "ID_ADMIN_INTEGRATIONTAB.htm";
            this.m_helpProviderDialog.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "ConfigureSharePointFoldersDialog";
            this.PersistLocation = true;
            this.m_helpProviderDialog.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            ((System.ComponentModel.ISupportInitialize)(this.m_spFolderGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_spFolderGrid)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
