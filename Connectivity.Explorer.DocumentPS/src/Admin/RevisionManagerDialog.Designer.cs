using Connectivity.Explorer.DocumentPS.Admin;
namespace Connectivity.Explorer.DocumentPS.Admin
{
    partial class RevisionManagerDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private DevExpress.XtraGrid.GridControl m_revisionsGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView m_revisionsGridView;
        private DevExpress.XtraEditors.SimpleButton m_helpButton;
        private DevExpress.XtraEditors.SimpleButton m_closeButton;
        private System.Windows.Forms.ToolStripLabel m_toolStripLabel;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton m_newRevisionSchemeCmd;
        private System.Windows.Forms.ToolStripButton m_copyRevisionSchemeCmd;
        private System.Windows.Forms.ToolStripButton m_editRevisionSchemeCmd;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton m_deleteRevisionSchemeCmd;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton m_importRevisionSchemeCmd;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripButton m_assignCategoryCmd;
        private System.Windows.Forms.ToolStrip m_toolStrip;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn2;
        private RevisionSchemeDetailsControl m_revisionSchemeDetailsControl;
        private System.Windows.Forms.TableLayoutPanel m_tableLayoutPanel;
        private System.Windows.Forms.TableLayoutPanel m_buttonTableLayoutPanel;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RevisionManagerDialog));
            this.m_toolStrip = new System.Windows.Forms.ToolStrip();
            this.m_toolStripLabel = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.m_newRevisionSchemeCmd = new System.Windows.Forms.ToolStripButton();
            this.m_copyRevisionSchemeCmd = new System.Windows.Forms.ToolStripButton();
            this.m_editRevisionSchemeCmd = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.m_deleteRevisionSchemeCmd = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.m_importRevisionSchemeCmd = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.m_assignCategoryCmd = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.m_revisionsGridControl = new DevExpress.XtraGrid.GridControl();
            this.m_revisionsGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_helpButton = new DevExpress.XtraEditors.SimpleButton();
            this.m_closeButton = new DevExpress.XtraEditors.SimpleButton();
            this.m_revisionSchemeDetailsControl = new Connectivity.Explorer.DocumentPS.Admin.RevisionSchemeDetailsControl();
            this.m_tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.m_buttonTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.m_toolStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_revisionsGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_revisionsGridView)).BeginInit();
            this.m_tableLayoutPanel.SuspendLayout();
            this.m_buttonTableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_toolStrip
            // 
            this.m_toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.m_toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_toolStripLabel,
            this.toolStripSeparator1,
            this.m_newRevisionSchemeCmd,
            this.m_copyRevisionSchemeCmd,
            this.m_editRevisionSchemeCmd,
            this.toolStripSeparator2,
            this.m_deleteRevisionSchemeCmd,
            this.toolStripSeparator3,
            this.m_importRevisionSchemeCmd,
            this.toolStripSeparator4,
            this.m_assignCategoryCmd,
            this.toolStripSeparator5});
            resources.ApplyResources(this.m_toolStrip, "m_toolStrip");
            this.m_toolStrip.Name = "m_toolStrip";
            this.m_toolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            // 
            // m_toolStripLabel
            // 
            this.m_toolStripLabel.Name = "m_toolStripLabel";
            resources.ApplyResources(this.m_toolStripLabel, "m_toolStripLabel");
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // m_newRevisionSchemeCmd
            // 
            this.m_newRevisionSchemeCmd.Image = global::Connectivity.Explorer.DocumentPS.Resource.New_16;
            resources.ApplyResources(this.m_newRevisionSchemeCmd, "m_newRevisionSchemeCmd");
            this.m_newRevisionSchemeCmd.Name = "m_newRevisionSchemeCmd";
            this.m_newRevisionSchemeCmd.Click += new System.EventHandler(this.m_newRevisionSchemeCmd_Click);
            // 
            // m_copyRevisionSchemeCmd
            // 
            this.m_copyRevisionSchemeCmd.Image = global::Connectivity.Explorer.DocumentPS.Resource.Copy_16;
            resources.ApplyResources(this.m_copyRevisionSchemeCmd, "m_copyRevisionSchemeCmd");
            this.m_copyRevisionSchemeCmd.Name = "m_copyRevisionSchemeCmd";
            this.m_copyRevisionSchemeCmd.Click += new System.EventHandler(this.m_copyRevisionSchemeCmd_Click);
            // 
            // m_editRevisionSchemeCmd
            // 
            this.m_editRevisionSchemeCmd.Image = global::Connectivity.Explorer.DocumentPS.Resource.Edit_16;
            resources.ApplyResources(this.m_editRevisionSchemeCmd, "m_editRevisionSchemeCmd");
            this.m_editRevisionSchemeCmd.Name = "m_editRevisionSchemeCmd";
            this.m_editRevisionSchemeCmd.Click += new System.EventHandler(this.m_editRevisionSchemeCmd_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // m_deleteRevisionSchemeCmd
            // 
            resources.ApplyResources(this.m_deleteRevisionSchemeCmd, "m_deleteRevisionSchemeCmd");
            this.m_deleteRevisionSchemeCmd.Name = "m_deleteRevisionSchemeCmd";
            this.m_deleteRevisionSchemeCmd.Click += new System.EventHandler(this.m_deleteRevisionSchemeCmd_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // m_importRevisionSchemeCmd
            // 
            this.m_importRevisionSchemeCmd.Image = global::Connectivity.Explorer.DocumentPS.Resource.ImportRevision_16;
            resources.ApplyResources(this.m_importRevisionSchemeCmd, "m_importRevisionSchemeCmd");
            this.m_importRevisionSchemeCmd.Name = "m_importRevisionSchemeCmd";
            this.m_importRevisionSchemeCmd.Click += new System.EventHandler(this.m_importRevisionSchemeCmd_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            // 
            // m_assignCategoryCmd
            // 
            this.m_assignCategoryCmd.Image = global::Connectivity.Explorer.DocumentPS.Resource.AssignCategory_16;
            resources.ApplyResources(this.m_assignCategoryCmd, "m_assignCategoryCmd");
            this.m_assignCategoryCmd.Name = "m_assignCategoryCmd";
            this.m_assignCategoryCmd.Click += new System.EventHandler(this.m_assignCategoryCmd_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            resources.ApplyResources(this.toolStripSeparator5, "toolStripSeparator5");
            // 
            // m_revisionsGridControl
            // 
            resources.ApplyResources(this.m_revisionsGridControl, "m_revisionsGridControl");
            this.m_revisionsGridControl.MainView = this.m_revisionsGridView;
            this.m_revisionsGridControl.Name = "m_revisionsGridControl";
            this.m_revisionsGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.m_revisionsGridView});
            // 
            // m_revisionsGridView
            // 
            this.m_revisionsGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn1,
            this.gridColumn2});
            this.m_revisionsGridView.GridControl = this.m_revisionsGridControl;
            this.m_revisionsGridView.Name = "m_revisionsGridView";
            this.m_revisionsGridView.OptionsBehavior.Editable = false;
            this.m_revisionsGridView.OptionsCustomization.AllowColumnMoving = false;
            this.m_revisionsGridView.OptionsCustomization.AllowFilter = false;
            this.m_revisionsGridView.OptionsDetail.EnableMasterViewMode = false;
            this.m_revisionsGridView.OptionsNavigation.UseTabKey = false;
            this.m_revisionsGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.m_revisionsGridView.OptionsView.ShowDetailButtons = false;
            this.m_revisionsGridView.OptionsView.ShowGroupPanel = false;
            this.m_revisionsGridView.PopupMenuShowing += new DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventHandler(this.m_revisionsGridView_PopupMenuShowing);
            this.m_revisionsGridView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.m_revisionsGridView_FocusedRowChanged);
            // 
            // gridColumn1
            // 
            resources.ApplyResources(this.gridColumn1, "gridColumn1");
            this.gridColumn1.FieldName = "Name";
            this.gridColumn1.Name = "gridColumn1";
            // 
            // gridColumn2
            // 
            resources.ApplyResources(this.gridColumn2, "gridColumn2");
            this.gridColumn2.FieldName = "Description";
            this.gridColumn2.Name = "gridColumn2";
            // 
            // m_helpButton
            // 
            resources.ApplyResources(this.m_helpButton, "m_helpButton");
            this.m_helpButton.Name = "m_helpButton";
            this.m_helpButton.Click += new System.EventHandler(this.m_helpButton_Click);
            // 
            // m_closeButton
            // 
            resources.ApplyResources(this.m_closeButton, "m_closeButton");
            this.m_closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_closeButton.Name = "m_closeButton";
            // 
            // m_revisionSchemeDetailsControl
            // 
            this.m_revisionSchemeDetailsControl.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.m_revisionSchemeDetailsControl, "m_revisionSchemeDetailsControl");
            this.m_revisionSchemeDetailsControl.IsReadOnly = true;
            this.m_revisionSchemeDetailsControl.Name = "m_revisionSchemeDetailsControl";

            this.m_helpProviderDialog.SetShowHelp(this.m_revisionSchemeDetailsControl, ((bool)(resources.GetObject("m_revisionSchemeDetailsControl.ShowHelp"))));
            // 
            // m_tableLayoutPanel
            // 
            resources.ApplyResources(this.m_tableLayoutPanel, "m_tableLayoutPanel");
            this.m_tableLayoutPanel.Controls.Add(this.m_buttonTableLayoutPanel, 0, 2);
            this.m_tableLayoutPanel.Controls.Add(this.m_revisionsGridControl, 0, 0);
            this.m_tableLayoutPanel.Controls.Add(this.m_revisionSchemeDetailsControl, 0, 1);
            this.m_tableLayoutPanel.Name = "m_tableLayoutPanel";
            // 
            // m_buttonTableLayoutPanel
            // 
            resources.ApplyResources(this.m_buttonTableLayoutPanel, "m_buttonTableLayoutPanel");
            this.m_buttonTableLayoutPanel.Controls.Add(this.m_helpButton, 1, 0);
            this.m_buttonTableLayoutPanel.Controls.Add(this.m_closeButton, 0, 0);
            this.m_buttonTableLayoutPanel.Name = "m_buttonTableLayoutPanel";
            // 
            // RevisionManagerDialog
            // 
            this.AcceptButton = this.m_closeButton;
            this.Appearance.Options.UseFont = true;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_closeButton;
            this.Controls.Add(this.m_tableLayoutPanel);
            this.Controls.Add(this.m_toolStrip);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.HelpKeyword = "ID_rev_assignCategory.htm";
            this.m_helpProviderDialog.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            this.m_helpProviderDialog.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "RevisionManagerDialog";
            this.PersistLocation = true;
            this.m_helpProviderDialog.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.Load += new System.EventHandler(this.RevisionSchemeManagerForm_Load);
            this.m_toolStrip.ResumeLayout(false);
            this.m_toolStrip.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_revisionsGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_revisionsGridView)).EndInit();
            this.m_tableLayoutPanel.ResumeLayout(false);
            this.m_tableLayoutPanel.PerformLayout();
            this.m_buttonTableLayoutPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
