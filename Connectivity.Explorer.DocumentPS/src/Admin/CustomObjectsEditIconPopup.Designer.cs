namespace Connectivity.Explorer.DocumentPS.Admin
{
    partial class CustomObjectsEditIconPopup
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CustomObjectsEditIconPopup));
            this.pictureBox_16 = new System.Windows.Forms.PictureBox();
            this.pictureBox_32 = new System.Windows.Forms.PictureBox();
            this.pictureBox_128 = new System.Windows.Forms.PictureBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.pictureBox_64 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_16)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_32)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_128)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_64)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox_16
            // 
            this.pictureBox_16.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.pictureBox_16, "pictureBox_16");
            this.pictureBox_16.Name = "pictureBox_16";
            this.pictureBox_16.TabStop = false;
            // 
            // pictureBox_32
            // 
            this.pictureBox_32.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.pictureBox_32, "pictureBox_32");
            this.pictureBox_32.Name = "pictureBox_32";
            this.pictureBox_32.TabStop = false;
            // 
            // pictureBox_128
            // 
            this.pictureBox_128.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.pictureBox_128, "pictureBox_128");
            this.pictureBox_128.Name = "pictureBox_128";
            this.pictureBox_128.TabStop = false;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.pictureBox_64);
            this.groupBox1.Controls.Add(this.pictureBox_128);
            this.groupBox1.Controls.Add(this.pictureBox_32);
            this.groupBox1.Controls.Add(this.pictureBox_16);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // pictureBox_64
            // 
            this.pictureBox_64.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.pictureBox_64, "pictureBox_64");
            this.pictureBox_64.Name = "pictureBox_64";
            this.pictureBox_64.TabStop = false;
            // 
            // CustomObjectsEditIconPopup
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "CustomObjectsEditIconPopup";
            this.ShowInTaskbar = false;
            this.TopMost = true;
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_16)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_32)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_128)).EndInit();
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_64)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.PictureBox pictureBox_16;
        private System.Windows.Forms.PictureBox pictureBox_32;
        private System.Windows.Forms.PictureBox pictureBox_128;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.PictureBox pictureBox_64;
    }
}
