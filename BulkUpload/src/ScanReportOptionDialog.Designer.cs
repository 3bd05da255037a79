
namespace BulkUpload
{
    partial class ScanReportOptionDialog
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScanReportOptionDialog));
            this.dataGroupBox = new System.Windows.Forms.GroupBox();
            this.allDataRadioButton = new System.Windows.Forms.RadioButton();
            this.problemDataRadioButton = new System.Windows.Forms.RadioButton();
            this.fileTypeGroupBox = new System.Windows.Forms.GroupBox();
            this.xmlFileRadioButton = new System.Windows.Forms.RadioButton();
            this.csvFileRadioButton = new System.Windows.Forms.RadioButton();
            this.xlsFileRadioButton = new System.Windows.Forms.RadioButton();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.dataGroupBox.SuspendLayout();
            this.fileTypeGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // dataGroupBox
            // 
            resources.ApplyResources(this.dataGroupBox, "dataGroupBox");
            this.dataGroupBox.Controls.Add(this.allDataRadioButton);
            this.dataGroupBox.Controls.Add(this.problemDataRadioButton);
            this.dataGroupBox.Name = "dataGroupBox";
            this.dataGroupBox.TabStop = false;
            // 
            // allDataRadioButton
            // 
            resources.ApplyResources(this.allDataRadioButton, "allDataRadioButton");
            this.allDataRadioButton.Name = "allDataRadioButton";
            this.allDataRadioButton.UseVisualStyleBackColor = true;
            // 
            // problemDataRadioButton
            // 
            resources.ApplyResources(this.problemDataRadioButton, "problemDataRadioButton");
            this.problemDataRadioButton.Checked = true;
            this.problemDataRadioButton.Name = "problemDataRadioButton";
            this.problemDataRadioButton.TabStop = true;
            this.problemDataRadioButton.UseVisualStyleBackColor = true;
            // 
            // fileTypeGroupBox
            // 
            resources.ApplyResources(this.fileTypeGroupBox, "fileTypeGroupBox");
            this.fileTypeGroupBox.Controls.Add(this.xmlFileRadioButton);
            this.fileTypeGroupBox.Controls.Add(this.csvFileRadioButton);
            this.fileTypeGroupBox.Controls.Add(this.xlsFileRadioButton);
            this.fileTypeGroupBox.Name = "fileTypeGroupBox";
            this.fileTypeGroupBox.TabStop = false;
            // 
            // xmlFileRadioButton
            // 
            resources.ApplyResources(this.xmlFileRadioButton, "xmlFileRadioButton");
            this.xmlFileRadioButton.Checked = true;
            this.xmlFileRadioButton.Name = "xmlFileRadioButton";
            this.xmlFileRadioButton.TabStop = true;
            this.xmlFileRadioButton.UseVisualStyleBackColor = true;
            // 
            // csvFileRadioButton
            // 
            resources.ApplyResources(this.csvFileRadioButton, "csvFileRadioButton");
            this.csvFileRadioButton.Name = "csvFileRadioButton";
            this.csvFileRadioButton.UseVisualStyleBackColor = true;
            // 
            // xlsFileRadioButton
            // 
            resources.ApplyResources(this.xlsFileRadioButton, "xlsFileRadioButton");
            this.xlsFileRadioButton.Name = "xlsFileRadioButton";
            this.xlsFileRadioButton.UseVisualStyleBackColor = true;
            // 
            // okButton
            // 
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Name = "okButton";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // ScanReportOptionDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.fileTypeGroupBox);
            this.Controls.Add(this.dataGroupBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ScanReportOptionDialog";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.ExportDialog_OnLoad);
            this.dataGroupBox.ResumeLayout(false);
            this.dataGroupBox.PerformLayout();
            this.fileTypeGroupBox.ResumeLayout(false);
            this.fileTypeGroupBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox dataGroupBox;
        private System.Windows.Forms.GroupBox fileTypeGroupBox;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.RadioButton allDataRadioButton;
        private System.Windows.Forms.RadioButton problemDataRadioButton;
        private System.Windows.Forms.RadioButton csvFileRadioButton;
        private System.Windows.Forms.RadioButton xlsFileRadioButton;
        private System.Windows.Forms.RadioButton xmlFileRadioButton;
    }
}
