namespace Connectivity.Explorer.DocumentPS.Admin
{
    using Autodesk.DataManagement.Client.Framework.Forms;
    using DevExpress.XtraEditors;
    using DevExpress.XtraTab;

    partial class DefinitionDetailControl
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DefinitionDetailControl));
            this.m_groupBox = new DevExpress.XtraEditors.GroupControl();
            this.m_tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.m_statePanel = new System.Windows.Forms.Panel();
            this.m_stateInfoControl = new StateInfoControl();
            this.m_lifecycleStateLabel = new System.Windows.Forms.Label();
            this.m_stateInfoPanel = new System.Windows.Forms.Panel();
            this.m_tabControl = new XtraTabControl();
            this.m_generalTab = new DevExpress.XtraTab.XtraTabPage();
            this.m_generalTabControl = new GeneralTabControl();
            this.m_transitionTab = new XtraTabPage();
            this.m_transitionTabControl = new TransitionTabControl();
            this.m_securityTab = new DevExpress.XtraTab.XtraTabPage();
            this.m_securityTabControl = new StateSecurityControl();
            this.m_controlTabPage = new XtraTabPage();
            this.m_purgeOptionControl = new PurgeOptionControl();
            this.m_commentTab = new DevExpress.XtraTab.XtraTabPage();
            this.m_commentTabControl = new CommentTabControl();
            ((System.ComponentModel.ISupportInitialize)(this.m_groupBox)).BeginInit();
            this.m_groupBox.SuspendLayout();
            this.m_tableLayoutPanel.SuspendLayout();
            this.m_statePanel.SuspendLayout();
            this.m_stateInfoPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_tabControl)).BeginInit();
            this.m_tabControl.SuspendLayout();
            this.m_generalTab.SuspendLayout();
            this.m_transitionTab.SuspendLayout();
            this.m_securityTab.SuspendLayout();
            this.m_controlTabPage.SuspendLayout();
            this.m_commentTab.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_groupBox
            // 
            this.m_groupBox.Controls.Add(this.m_tableLayoutPanel);
            resources.ApplyResources(this.m_groupBox, "m_groupBox");
            this.m_groupBox.GroupStyle = DevExpress.Utils.GroupStyle.Light;
            this.m_groupBox.Name = "m_groupBox";
            // 
            // m_tableLayoutPanel
            // 
            resources.ApplyResources(this.m_tableLayoutPanel, "m_tableLayoutPanel");
            this.m_tableLayoutPanel.Controls.Add(this.m_statePanel, 0, 0);
            this.m_tableLayoutPanel.Controls.Add(this.m_stateInfoPanel, 1, 0);
            this.m_tableLayoutPanel.Name = "m_tableLayoutPanel";
            // 
            // m_statePanel
            // 
            this.m_statePanel.Controls.Add(this.m_stateInfoControl);
            this.m_statePanel.Controls.Add(this.m_lifecycleStateLabel);
            resources.ApplyResources(this.m_statePanel, "m_statePanel");
            this.m_statePanel.Name = "m_statePanel";
            // 
            // m_stateInfoControl
            // 
            resources.ApplyResources(this.m_stateInfoControl, "m_stateInfoControl");
            this.m_stateInfoControl.Enable = false;
            this.m_stateInfoControl.EnableDoubleClickEvent = true;
            this.m_stateInfoControl.Name = "m_stateInfoControl";
            this.m_stateInfoControl.StateList = null;
            // 
            // m_lifecycleStateLabel
            // 
            resources.ApplyResources(this.m_lifecycleStateLabel, "m_lifecycleStateLabel");
            this.m_lifecycleStateLabel.Name = "m_lifecycleStateLabel";
            // 
            // m_stateInfoPanel
            // 
            this.m_stateInfoPanel.Controls.Add(this.m_tabControl);
            resources.ApplyResources(this.m_stateInfoPanel, "m_stateInfoPanel");
            this.m_stateInfoPanel.Name = "m_stateInfoPanel";
            // 
            // m_tabControl
            // 
            resources.ApplyResources(this.m_tabControl, "m_tabControl");
            this.m_tabControl.Name = "m_tabControl";
            this.m_tabControl.SelectedTabPage = this.m_generalTab;
            this.m_tabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.m_generalTab,
            this.m_transitionTab,
            this.m_securityTab,
            this.m_controlTabPage,
            this.m_commentTab});
            // 
            // m_generalTab
            // 
            this.m_generalTab.Appearance.PageClient.BackColor = System.Drawing.Color.Transparent;
            this.m_generalTab.Appearance.PageClient.Options.UseBackColor = true;
            this.m_generalTab.Controls.Add(this.m_generalTabControl);
            this.m_generalTab.Name = "m_generalTab";
            resources.ApplyResources(this.m_generalTab, "m_generalTab");
            // 
            // m_generalTabControl
            // 
            resources.ApplyResources(this.m_generalTabControl, "m_generalTabControl");
            this.m_generalTabControl.Enable = true;
            this.m_generalTabControl.IsDefaultState = false;
            this.m_generalTabControl.Name = "m_generalTabControl";
            this.m_generalTabControl.StateColor = System.Drawing.Color.Empty;
            this.m_generalTabControl.StateDescription = "";
            this.m_generalTabControl.StateDisplayName = "";
            this.m_generalTabControl.StateId = ((long)(0));
            // 
            // m_transitionTab
            // 
            this.m_transitionTab.Appearance.PageClient.BackColor = System.Drawing.Color.Transparent;
            this.m_transitionTab.Appearance.PageClient.Options.UseBackColor = true;
            this.m_transitionTab.Controls.Add(this.m_transitionTabControl);
            this.m_transitionTab.Name = "m_transitionTab";
            resources.ApplyResources(this.m_transitionTab, "m_transitionTab");
            // 
            // m_transitionTabControl
            // 
            resources.ApplyResources(this.m_transitionTabControl, "m_transitionTabControl");
            this.m_transitionTabControl.Enable = false;
            this.m_transitionTabControl.FromState = null;
            this.m_transitionTabControl.LifecycleDefinition = null;
            this.m_transitionTabControl.Name = "m_transitionTabControl";
            // 
            // m_securityTab
            // 
            this.m_securityTab.Appearance.PageClient.BackColor = System.Drawing.Color.Transparent;
            this.m_securityTab.Appearance.PageClient.Options.UseBackColor = true;
            this.m_securityTab.Controls.Add(this.m_securityTabControl);
            this.m_securityTab.Name = "m_securityTab";
            resources.ApplyResources(this.m_securityTab, "m_securityTab");
            // 
            // m_securityTabControl
            // 
            resources.ApplyResources(this.m_securityTabControl, "m_securityTabControl");
            this.m_securityTabControl.Enable = true;
            this.m_securityTabControl.FolderFileSecurity = Connectivity.Request.Foundation.Currency.FolderFileSecurityType.None;
            this.m_securityTabControl.FolderFileSecurityACL = null;
            this.m_securityTabControl.ItemFileSecurity = Connectivity.Request.Foundation.Currency.ItemFileSecurityType.None;
            this.m_securityTabControl.ItemFileSecurityACL = null;
            this.m_securityTabControl.Name = "m_securityTabControl";
            // 
            // m_controlTabPage
            // 
            this.m_controlTabPage.Controls.Add(this.m_purgeOptionControl);
            this.m_controlTabPage.Name = "m_controlTabPage";
            resources.ApplyResources(this.m_controlTabPage, "m_controlTabPage");
            // 
            // m_purgeOptionControl
            // 
            resources.ApplyResources(this.m_purgeOptionControl, "m_purgeOptionControl");
            this.m_purgeOptionControl.IsIncludeExistingFileVer = false;
            this.m_purgeOptionControl.IsObsoleteState = false;
            this.m_purgeOptionControl.IsReleasedState = false;
            this.m_purgeOptionControl.Name = "m_purgeOptionControl";
            this.m_purgeOptionControl.PurgeRestrictOptionEnabled = false;
            this.m_purgeOptionControl.RestrictPurgeOption = Connectivity.Request.Foundation.Currency.RestrictPurgeOption.OnlyGarbageFiles;
            // 
            // m_commentTab
            // 
            this.m_commentTab.Appearance.PageClient.BackColor = System.Drawing.Color.Transparent;
            this.m_commentTab.Appearance.PageClient.Options.UseBackColor = true;
            this.m_commentTab.Controls.Add(this.m_commentTabControl);
            this.m_commentTab.Name = "m_commentTab";
            resources.ApplyResources(this.m_commentTab, "m_commentTab");
            // 
            // m_commentTabControl
            // 
            resources.ApplyResources(this.m_commentTabControl, "m_commentTabControl");
            this.m_commentTabControl.Enable = false;
            this.m_commentTabControl.Name = "m_commentTabControl";
            this.m_commentTabControl.SubTitle = "";
            // 
            // DefinitionDetailControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.m_groupBox);
            this.Name = "DefinitionDetailControl";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.m_groupBox)).EndInit();
            this.m_groupBox.ResumeLayout(false);
            this.m_tableLayoutPanel.ResumeLayout(false);
            this.m_statePanel.ResumeLayout(false);
            this.m_statePanel.PerformLayout();
            this.m_stateInfoPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_tabControl)).EndInit();
            this.m_tabControl.ResumeLayout(false);
            this.m_generalTab.ResumeLayout(false);
            this.m_transitionTab.ResumeLayout(false);
            this.m_securityTab.ResumeLayout(false);
            this.m_controlTabPage.ResumeLayout(false);
            this.m_controlTabPage.PerformLayout();
            this.m_commentTab.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private GroupControl m_groupBox;
        private System.Windows.Forms.TableLayoutPanel m_tableLayoutPanel;
        private System.Windows.Forms.Panel m_statePanel;
        private StateInfoControl m_stateInfoControl;
        private System.Windows.Forms.Panel m_stateInfoPanel;
        private XtraTabControl m_tabControl;
        private XtraTabPage m_generalTab;
        private GeneralTabControl m_generalTabControl;
        private XtraTabPage m_transitionTab;
        private TransitionTabControl m_transitionTabControl;
        private XtraTabPage m_securityTab;
        private StateSecurityControl m_securityTabControl;
        private XtraTabPage m_commentTab;
        private CommentTabControl m_commentTabControl;
        private XtraTabPage m_controlTabPage;
        private PurgeOptionControl m_purgeOptionControl;
        private System.Windows.Forms.Label m_lifecycleStateLabel;
    }
}
