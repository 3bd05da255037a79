namespace Connectivity.Explorer.DocumentPS.Admin
{
    partial class CustomJobTypesTabControl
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CustomJobTypesTabControl));
            this.m_imageList = new System.Windows.Forms.ImageList(this.components);
            this.m_toolStrip = new System.Windows.Forms.ToolStrip();
            this.m_btnAdd = new System.Windows.Forms.ToolStripButton();
            this.m_btnRemove = new System.Windows.Forms.ToolStripButton();
            this.m_label = new System.Windows.Forms.Label();
            this.m_customJobTypeGridControl = new DevExpress.XtraGrid.GridControl();
            this.m_customJobTypeGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.m_toolStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_customJobTypeGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_customJobTypeGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // m_imageList
            // 
            this.m_imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            resources.ApplyResources(this.m_imageList, "m_imageList");
            this.m_imageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // m_toolStrip
            // 
            this.m_toolStrip.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.m_toolStrip, "m_toolStrip");
            this.m_toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.m_toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_btnAdd,
            this.m_btnRemove});
            this.m_toolStrip.Name = "m_toolStrip";
            this.m_toolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.m_toolStrip.Stretch = true;
            // 
            // m_btnAdd
            // 
            resources.ApplyResources(this.m_btnAdd, "m_btnAdd");
            this.m_btnAdd.Name = "m_btnAdd";
            // 
            // m_btnRemove
            // 
            resources.ApplyResources(this.m_btnRemove, "m_btnRemove");
            this.m_btnRemove.Name = "m_btnRemove";
            // 
            // m_label
            // 
            resources.ApplyResources(this.m_label, "m_label");
            this.m_label.Name = "m_label";
            // 
            // m_customJobTypeGridControl
            // 
            resources.ApplyResources(this.m_customJobTypeGridControl, "m_customJobTypeGridControl");
            this.m_customJobTypeGridControl.MainView = this.m_customJobTypeGridView;
            this.m_customJobTypeGridControl.Name = "m_customJobTypeGridControl";
            this.m_customJobTypeGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.m_customJobTypeGridView});
            // 
            // m_customJobTypeGridView
            // 
            this.m_customJobTypeGridView.GridControl = this.m_customJobTypeGridControl;
            this.m_customJobTypeGridView.Name = "m_customJobTypeGridView";
            this.m_customJobTypeGridView.OptionsNavigation.UseTabKey = false;
            this.m_customJobTypeGridView.OptionsView.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowOnlyInEditor;
            this.m_customJobTypeGridView.OptionsView.ShowColumnHeaders = false;
            this.m_customJobTypeGridView.OptionsView.ShowGroupPanel = false;
            this.m_customJobTypeGridView.OptionsView.ShowIndicator = false;
            this.m_customJobTypeGridView.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.True;
            // 
            // CustomJobTypesTabControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.m_label);
            this.Controls.Add(this.m_customJobTypeGridControl);
            this.Controls.Add(this.m_toolStrip);
            resources.ApplyResources(this, "$this");
            this.Name = "CustomJobTypesTabControl";
            this.m_toolStrip.ResumeLayout(false);
            this.m_toolStrip.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_customJobTypeGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_customJobTypeGridView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ImageList m_imageList;
        private System.Windows.Forms.ToolStrip m_toolStrip;
        private System.Windows.Forms.ToolStripButton m_btnAdd;
        private System.Windows.Forms.ToolStripButton m_btnRemove;
        private System.Windows.Forms.Label m_label;
        private DevExpress.XtraGrid.GridControl m_customJobTypeGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView m_customJobTypeGridView;

    }
}
