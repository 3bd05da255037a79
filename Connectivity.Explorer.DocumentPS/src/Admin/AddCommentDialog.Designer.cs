namespace Connectivity.Explorer.DocumentPS.Admin
{
    partial class AddCommentDialog
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label m_lblText;
        private DevExpress.XtraEditors.MemoEdit m_txtComment;
        private DevExpress.XtraEditors.SimpleButton m_btnOK;
        private DevExpress.XtraEditors.SimpleButton m_btnCancel;
        private DevExpress.XtraEditors.SimpleButton m_btnHelp;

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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddCommentDialog));
            this.m_lblText = new System.Windows.Forms.Label();
            this.m_txtComment = new DevExpress.XtraEditors.MemoEdit();
            this.m_btnOK = new DevExpress.XtraEditors.SimpleButton();
            this.m_btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.m_btnHelp = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.m_txtComment.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // m_lblText
            // 
            resources.ApplyResources(this.m_lblText, "m_lblText");
            this.m_lblText.Name = "m_lblText";
            // 
            // m_txtComment
            // 
            resources.ApplyResources(this.m_txtComment, "m_txtComment");
            this.m_txtComment.Name = "m_txtComment";
            // 
            // m_btnOK
            // 
            resources.ApplyResources(this.m_btnOK, "m_btnOK");
            this.m_btnOK.Name = "m_btnOK";
            this.m_btnOK.Click += new System.EventHandler(this.OnOK);
            // 
            // m_btnCancel
            // 
            resources.ApplyResources(this.m_btnCancel, "m_btnCancel");
            this.m_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_btnCancel.Name = "m_btnCancel";
            // 
            // m_btnHelp
            // 
            resources.ApplyResources(this.m_btnHelp, "m_btnHelp");
            this.m_btnHelp.Name = "m_btnHelp";
            this.m_btnHelp.Click += new System.EventHandler(this.OnHelp);
            // 
            // AddCommentDialog
            // 
            this.AcceptButton = this.m_btnOK;
            this.Appearance.Options.UseFont = true;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_btnCancel;
            this.Controls.Add(this.m_btnHelp);
            this.Controls.Add(this.m_btnCancel);
            this.Controls.Add(this.m_btnOK);
            this.Controls.Add(this.m_txtComment);
            this.Controls.Add(this.m_lblText);
            this.HelpKeyword = "";
            this.m_helpProviderDialog.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            this.m_helpProviderDialog.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "AddCommentDialog";
            this.m_helpProviderDialog.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            ((System.ComponentModel.ISupportInitialize)(this.m_txtComment.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
