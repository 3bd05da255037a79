namespace Connectivity.Explorer.DocumentPS.Admin
{
    partial class CategoriesControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CategoriesControl));
            this.m_headerLabelControl = new Connectivity.Common.HeaderLabelControl();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.m_label = new System.Windows.Forms.Label();
            this.m_categoryButton = new DevExpress.XtraEditors.SimpleButton();
            this.m_ruleButton = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // m_headerLabelControl
            // 
            resources.ApplyResources(this.m_headerLabelControl, "m_headerLabelControl");
            this.m_headerLabelControl.Name = "m_headerLabelControl";
            this.m_headerLabelControl.TabStop = false;
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // m_label
            // 
            resources.ApplyResources(this.m_label, "m_label");
            this.m_label.Name = "m_label";
            // 
            // m_categoryButton
            // 
            resources.ApplyResources(this.m_categoryButton, "m_categoryButton");
            this.m_categoryButton.Name = "m_categoryButton";
            this.m_categoryButton.Click += new System.EventHandler(this.m_categoryButton_Click);
            // 
            // m_ruleButton
            // 
            resources.ApplyResources(this.m_ruleButton, "m_ruleButton");
            this.m_ruleButton.Name = "m_ruleButton";
            this.m_ruleButton.Click += new System.EventHandler(this.m_ruleButton_Click);
            // 
            // CategoriesControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.m_categoryButton);
            this.Controls.Add(this.m_ruleButton);
            this.Controls.Add(this.m_label);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.m_headerLabelControl);
            this.Name = "CategoriesControl";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private Connectivity.Common.HeaderLabelControl m_headerLabelControl;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label m_label;
        private DevExpress.XtraEditors.SimpleButton m_categoryButton;
        private DevExpress.XtraEditors.SimpleButton m_ruleButton;
    }
}
