namespace Connectivity.Explorer.DocumentPS.Admin
{
    partial class RevisionSchemePreviewControl
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label m_lblTitle;
        private DevExpress.XtraEditors.ListBoxControl m_sequenceListBox;
        private DevExpress.XtraEditors.GroupControl groupBox1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label m_lblPrimaryFormat;
        private System.Windows.Forms.Label m_lblTertiaryFormatValue;
        private System.Windows.Forms.Label m_lblSecondaryFormat;
        private System.Windows.Forms.Label m_lblSecondFormatValue;
        private System.Windows.Forms.Label m_lblTertiaryFormat;
        private System.Windows.Forms.Label m_lblPrimaryFormatValue;
        private System.Windows.Forms.Label m_lblDelimiterValue;
        private System.Windows.Forms.Label m_lblDelimiter;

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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RevisionSchemePreviewControl));
            this.m_lblTitle = new System.Windows.Forms.Label();
            this.m_sequenceListBox = new DevExpress.XtraEditors.ListBoxControl();
            this.groupBox1 = new DevExpress.XtraEditors.GroupControl();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.m_lblPrimaryFormat = new System.Windows.Forms.Label();
            this.m_lblTertiaryFormatValue = new System.Windows.Forms.Label();
            this.m_lblSecondaryFormat = new System.Windows.Forms.Label();
            this.m_lblSecondFormatValue = new System.Windows.Forms.Label();
            this.m_lblTertiaryFormat = new System.Windows.Forms.Label();
            this.m_lblPrimaryFormatValue = new System.Windows.Forms.Label();
            this.m_lblDelimiterValue = new System.Windows.Forms.Label();
            this.m_lblDelimiter = new System.Windows.Forms.Label();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this.m_sequenceListBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox1)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_lblTitle
            // 
            resources.ApplyResources(this.m_lblTitle, "m_lblTitle");
            this.m_lblTitle.Name = "m_lblTitle";
            // 
            // m_sequenceListBox
            // 
            resources.ApplyResources(this.m_sequenceListBox, "m_sequenceListBox");
            this.m_sequenceListBox.Name = "m_sequenceListBox";
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.tableLayoutPanel1);
            this.groupBox1.GroupStyle = DevExpress.Utils.GroupStyle.Light;
            this.groupBox1.Name = "groupBox1";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.m_lblPrimaryFormat, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.m_lblTertiaryFormatValue, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.m_lblSecondaryFormat, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.m_lblSecondFormatValue, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.m_lblTertiaryFormat, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.m_lblPrimaryFormatValue, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.m_lblDelimiterValue, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.m_lblDelimiter, 0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // m_lblPrimaryFormat
            // 
            resources.ApplyResources(this.m_lblPrimaryFormat, "m_lblPrimaryFormat");
            this.m_lblPrimaryFormat.Name = "m_lblPrimaryFormat";
            // 
            // m_lblTertiaryFormatValue
            // 
            resources.ApplyResources(this.m_lblTertiaryFormatValue, "m_lblTertiaryFormatValue");
            this.m_lblTertiaryFormatValue.Name = "m_lblTertiaryFormatValue";
            // 
            // m_lblSecondaryFormat
            // 
            resources.ApplyResources(this.m_lblSecondaryFormat, "m_lblSecondaryFormat");
            this.m_lblSecondaryFormat.Name = "m_lblSecondaryFormat";
            // 
            // m_lblSecondFormatValue
            // 
            resources.ApplyResources(this.m_lblSecondFormatValue, "m_lblSecondFormatValue");
            this.m_lblSecondFormatValue.Name = "m_lblSecondFormatValue";
            // 
            // m_lblTertiaryFormat
            // 
            resources.ApplyResources(this.m_lblTertiaryFormat, "m_lblTertiaryFormat");
            this.m_lblTertiaryFormat.Name = "m_lblTertiaryFormat";
            // 
            // m_lblPrimaryFormatValue
            // 
            resources.ApplyResources(this.m_lblPrimaryFormatValue, "m_lblPrimaryFormatValue");
            this.m_lblPrimaryFormatValue.Name = "m_lblPrimaryFormatValue";
            // 
            // m_lblDelimiterValue
            // 
            resources.ApplyResources(this.m_lblDelimiterValue, "m_lblDelimiterValue");
            this.m_lblDelimiterValue.Name = "m_lblDelimiterValue";
            // 
            // m_lblDelimiter
            // 
            resources.ApplyResources(this.m_lblDelimiter, "m_lblDelimiter");
            this.m_lblDelimiter.Name = "m_lblDelimiter";
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.m_sequenceListBox, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.m_lblTitle, 0, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // tableLayoutPanel3
            // 
            resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
            this.tableLayoutPanel3.Controls.Add(this.tableLayoutPanel2, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.groupBox1, 0, 1);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            // 
            // RevisionSchemePreviewControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel3);
            this.Name = "RevisionSchemePreviewControl";
            ((System.ComponentModel.ISupportInitialize)(this.m_sequenceListBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.tableLayoutPanel3.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
