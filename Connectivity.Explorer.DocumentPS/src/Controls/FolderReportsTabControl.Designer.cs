namespace Connectivity.Explorer.DocumentPS.Controls
{
    partial class FolderReportsTabControl
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.ComboBox m_reportsCombo;
        private DevExpress.XtraEditors.SimpleButton btnConfigure;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panel2;
        private Microsoft.Reporting.WinForms.ReportViewer mReportViewer;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private Connectivity.Common.PopupMessageBar m_popupMessageBar;
        private System.Windows.Forms.ToolTip toolTip1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FolderReportsTabControl));
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.m_reportsCombo = new System.Windows.Forms.ComboBox();
            this.btnConfigure = new DevExpress.XtraEditors.SimpleButton();
            this.label1 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.mReportViewer = new Microsoft.Reporting.WinForms.ReportViewer();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.m_popupMessageBar = new Connectivity.Common.PopupMessageBar();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.panel1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // progressBar1
            // 
            resources.ApplyResources(this.progressBar1, "progressBar1");
            this.progressBar1.MarqueeAnimationSpeed = 20;
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.tableLayoutPanel1);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.m_reportsCombo, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnConfigure, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // m_reportsCombo
            // 
            resources.ApplyResources(this.m_reportsCombo, "m_reportsCombo");
            this.m_reportsCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_reportsCombo.FormattingEnabled = true;
            this.m_reportsCombo.Name = "m_reportsCombo";
            this.m_reportsCombo.SelectedIndexChanged += new System.EventHandler(this.m_reportsCombo_SelectedIndexChanged);
            this.m_reportsCombo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.m_reportsCombo_KeyDown);
            // 
            // btnConfigure
            // 
            resources.ApplyResources(this.btnConfigure, "btnConfigure");
            this.btnConfigure.Name = "btnConfigure";
            this.btnConfigure.Click += new System.EventHandler(this.btnConfigure_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.mReportViewer);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            this.panel2.SizeChanged += new System.EventHandler(this.panel2_SizeChanged);
            // 
            // mReportViewer
            // 
            resources.ApplyResources(this.mReportViewer, "mReportViewer");
            this.mReportViewer.Name = "mReportViewer";
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.panel2, 0, 3);
            this.tableLayoutPanel2.Controls.Add(this.panel1, 0, 2);
            this.tableLayoutPanel2.Controls.Add(this.progressBar1, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.m_popupMessageBar, 0, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // m_popupMessageBar
            // 
            this.m_popupMessageBar.AllowCloseButton = false;
            this.m_popupMessageBar.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.m_popupMessageBar, "m_popupMessageBar");
            this.m_popupMessageBar.Image = null;
            this.m_popupMessageBar.Message = " ";
            this.m_popupMessageBar.Name = "m_popupMessageBar";
            this.m_popupMessageBar.ResizeParent = false;
            this.m_popupMessageBar.ToolTip = null;
            // 
            // FolderReportsTabControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel2);
            this.Name = "FolderReportsTabControl";
            this.SizeChanged += new System.EventHandler(this.FolderReportsTabControl_SizeChanged);
            this.panel1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
