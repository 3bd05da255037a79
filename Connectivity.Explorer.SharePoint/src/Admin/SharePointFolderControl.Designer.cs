namespace Connectivity.Explorer.SharePoint.Admin
{
    partial class SharePointFolderControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private Common.HeaderLabelControl m_headerLabelControl;
        private System.Windows.Forms.Label m_label;
        private System.Windows.Forms.Button m_configButton;
        private System.Windows.Forms.PictureBox m_pictureBox;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SharePointFolderControl));
            this.m_headerLabelControl = new Common.HeaderLabelControl();
            this.m_label = new System.Windows.Forms.Label();
            this.m_configButton = new System.Windows.Forms.Button();
            this.m_pictureBox = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // m_headerLabelControl
            // 
            resources.ApplyResources(this.m_headerLabelControl, "m_headerLabelControl");
            this.m_headerLabelControl.Name = "m_headerLabelControl";
            this.m_headerLabelControl.TabStop = false;
            // 
            // m_label
            // 
            resources.ApplyResources(this.m_label, "m_label");
            this.m_label.Name = "m_label";
            // 
            // m_configButton
            // 
            resources.ApplyResources(this.m_configButton, "m_configButton");
            this.m_configButton.Name = "m_configButton";
            this.m_configButton.Click += new System.EventHandler(this.m_configButton_Click);
            // 
            // m_pictureBox
            // 
            resources.ApplyResources(this.m_pictureBox, "m_pictureBox");
            this.m_pictureBox.Name = "m_pictureBox";
            this.m_pictureBox.TabStop = false;
            // 
            // SharePointFolderControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_pictureBox);
            this.Controls.Add(this.m_configButton);
            this.Controls.Add(this.m_label);
            this.Controls.Add(this.m_headerLabelControl);
            this.Name = "SharePointFolderControl";
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
