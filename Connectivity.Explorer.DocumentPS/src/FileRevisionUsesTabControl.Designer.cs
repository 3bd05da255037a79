namespace Connectivity.Explorer.DocumentPS
{
    partial class FileRevisionUsesTabControl
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Autodesk.DataManagement.Client.Framework.Forms.SkinUtils.WinFormsTheme.Instance.OnApplyTheme -= Instance_OnApplyTheme;
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FileRevisionUsesTabControl));
            this.m_topPanel = new System.Windows.Forms.Panel();
            this.m_infoPictureBox = new System.Windows.Forms.PictureBox();
            this.m_releasedBiased = new DevExpress.XtraEditors.CheckButton();
            this.m_revisionSelectionControl = new RevisionSelectionDropDownControl();
            this.m_usesTreeList = new Connectivity.Explorer.Document.Controls.FileUsesTree(SERVICE_NAME);
            this.m_toolTip = new DevExpress.Utils.ToolTipController(this.components);
            this.m_topPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_infoPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // m_topPanel
            // 
            this.m_topPanel.Controls.Add(this.m_infoPictureBox);
            this.m_topPanel.Controls.Add(this.m_releasedBiased);
            this.m_topPanel.Controls.Add(this.m_revisionSelectionControl);
            resources.ApplyResources(this.m_topPanel, "m_topPanel");
            this.m_topPanel.Name = "m_topPanel";
            this.m_toolTip.SetSuperTip(this.m_topPanel, null);
            // 
            // m_infoPictureBox
            // 
            resources.ApplyResources(this.m_infoPictureBox, "m_infoPictureBox");
            this.m_infoPictureBox.Image = Resource.VistaInfoIcon_16;
            this.m_infoPictureBox.Name = "m_infoPictureBox";
            this.m_toolTip.SetSuperTip(this.m_infoPictureBox, null);
            this.m_infoPictureBox.TabStop = false;
            // 
            // m_releasedBiased
            // 
            resources.ApplyResources(this.m_releasedBiased, "m_releasedBiased");
            this.m_releasedBiased.Name = "m_releasedBiased";
            this.m_toolTip.SetSuperTip(this.m_releasedBiased, null);
            this.m_releasedBiased.CheckedChanged += new System.EventHandler(this.m_releasedBiased_CheckedChanged);
            // 
            // m_revisionSelectionControl
            // 
            resources.ApplyResources(this.m_revisionSelectionControl, "m_revisionSelectionControl");
            this.m_revisionSelectionControl.DataSource = null;
            this.m_revisionSelectionControl.Name = "m_revisionSelectionControl";
            this.m_toolTip.SetSuperTip(this.m_revisionSelectionControl, null);
            // 
            // m_usesTreeList
            // 
            resources.ApplyResources(this.m_usesTreeList, "m_usesTreeList");
            this.m_usesTreeList.Name = "m_usesTreeList";
            // 
            // FileRevisionUsesTabControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_usesTreeList);
            this.Controls.Add(this.m_topPanel);
            this.Name = "FileRevisionUsesTabControl";
            this.m_toolTip.SetSuperTip(this, null);
            this.m_topPanel.ResumeLayout(false);
            this.m_topPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_infoPictureBox)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Panel m_topPanel;
        private Connectivity.Explorer.Document.Controls.FileUsesTree m_usesTreeList;
        private RevisionSelectionDropDownControl m_revisionSelectionControl;
        private DevExpress.XtraEditors.CheckButton m_releasedBiased;
        private System.Windows.Forms.PictureBox m_infoPictureBox;
        private DevExpress.Utils.ToolTipController m_toolTip;
    }
}
