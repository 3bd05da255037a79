namespace Connectivity.Explorer.DocumentPS.Admin
{
    using Connectivity.Explorer.DocumentPS.Admin.Controls;
    using Connectivity.Explorer.Foundation.Controls;

    public partial class EditRevisionSchemeDialog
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
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditRevisionSchemeDialog));
            this.m_btnOK = new DevExpress.XtraEditors.SimpleButton();
            this.m_btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.m_btnHelp = new DevExpress.XtraEditors.SimpleButton();
            this.m_errorProvider = new Connectivity.Common.ExtendedErrorProvider();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.m_categoriesCombo = new CategoryCheckedTreeComboBox();
            this.m_lblName = new System.Windows.Forms.Label();
            this.m_txtName = new DevExpress.XtraEditors.TextEdit();
            this.m_lblCategory = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.m_lblDescription = new System.Windows.Forms.Label();
            this.m_txtDescription = new DevExpress.XtraEditors.MemoEdit();
            this.m_revisionSchemeDetailsControl = new RevisionSchemeDetailsControl();
            ((System.ComponentModel.ISupportInitialize)(this.m_errorProvider)).BeginInit();
            this.tableLayoutPanel2.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_categoriesCombo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_txtName.Properties)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_txtDescription.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // m_btnOK
            // 
            resources.ApplyResources(this.m_btnOK, "m_btnOK");
            this.m_btnOK.Name = "m_btnOK";
            this.m_helpProviderDialog.SetShowHelp(this.m_btnOK, ((bool)(resources.GetObject("m_btnOK.ShowHelp"))));
            this.m_btnOK.Click += new System.EventHandler(this.m_btnOK_Click);
            // 
            // m_btnCancel
            // 
            resources.ApplyResources(this.m_btnCancel, "m_btnCancel");
            this.m_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_helpProviderDialog.SetShowHelp(this.m_btnCancel, ((bool)(resources.GetObject("m_btnCancel.ShowHelp"))));
            // 
            // m_btnHelp
            // 
            resources.ApplyResources(this.m_btnHelp, "m_btnHelp");
            this.m_btnHelp.Name = "m_btnHelp";
            this.m_helpProviderDialog.SetShowHelp(this.m_btnHelp, ((bool)(resources.GetObject("m_btnHelp.ShowHelp"))));
            this.m_btnHelp.Click += new System.EventHandler(this.m_btnHelp_Click);
            // 
            // m_errorProvider
            // 
            this.m_errorProvider.ContainerControl = this;
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.tableLayoutPanel1, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.m_revisionSchemeDetailsControl, 0, 1);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.m_helpProviderDialog.SetShowHelp(this.tableLayoutPanel2, ((bool)(resources.GetObject("tableLayoutPanel2.ShowHelp"))));
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.m_categoriesCombo, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.m_lblName, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.m_txtName, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.m_lblCategory, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.panel1, 2, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.m_helpProviderDialog.SetShowHelp(this.tableLayoutPanel1, ((bool)(resources.GetObject("tableLayoutPanel1.ShowHelp"))));
            // 
            // m_categoriesCombo
            // 
            this.m_categoriesCombo.ChildRequiresParent = true;
            resources.ApplyResources(this.m_categoriesCombo, "m_categoriesCombo");
            this.m_categoriesCombo.FilterDuplicates = false;
            this.m_categoriesCombo.Name = "m_categoriesCombo";
            this.m_categoriesCombo.ParentClickAction = CheckedTreeComboBox.EParentClickAction.None;
            this.m_categoriesCombo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_categoriesCombo.Properties.Buttons"))))});
            this.m_categoriesCombo.Properties.ShowPopupCloseButton = false;
            this.m_helpProviderDialog.SetShowHelp(this.m_categoriesCombo, ((bool)(resources.GetObject("m_categoriesCombo.ShowHelp"))));
            this.m_categoriesCombo.SummaryTextStyle = CheckedTreeComboBox.ESummaryText.CheckedItems;
            // 
            // m_lblName
            // 
            resources.ApplyResources(this.m_lblName, "m_lblName");
            this.m_lblName.Name = "m_lblName";
            this.m_helpProviderDialog.SetShowHelp(this.m_lblName, ((bool)(resources.GetObject("m_lblName.ShowHelp"))));
            // 
            // m_txtName
            // 
            resources.ApplyResources(this.m_txtName, "m_txtName");
            this.m_txtName.Name = "m_txtName";
            this.m_txtName.Properties.MaxLength = 255;
            this.m_helpProviderDialog.SetShowHelp(this.m_txtName, ((bool)(resources.GetObject("m_txtName.ShowHelp"))));
            this.m_txtName.TextChanged += new System.EventHandler(this.m_txtName_TextChanged);
            // 
            // m_lblCategory
            // 
            resources.ApplyResources(this.m_lblCategory, "m_lblCategory");
            this.m_lblCategory.Name = "m_lblCategory";
            this.m_helpProviderDialog.SetShowHelp(this.m_lblCategory, ((bool)(resources.GetObject("m_lblCategory.ShowHelp"))));
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.m_lblDescription);
            this.panel1.Controls.Add(this.m_txtDescription);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            this.tableLayoutPanel1.SetRowSpan(this.panel1, 4);
            this.m_helpProviderDialog.SetShowHelp(this.panel1, ((bool)(resources.GetObject("panel1.ShowHelp"))));
            // 
            // m_lblDescription
            // 
            resources.ApplyResources(this.m_lblDescription, "m_lblDescription");
            this.m_lblDescription.Name = "m_lblDescription";
            this.m_helpProviderDialog.SetShowHelp(this.m_lblDescription, ((bool)(resources.GetObject("m_lblDescription.ShowHelp"))));
            // 
            // m_txtDescription
            // 
            resources.ApplyResources(this.m_txtDescription, "m_txtDescription");
            this.m_txtDescription.Name = "m_txtDescription";
            this.m_txtDescription.Properties.MaxLength = 255;
            this.m_txtDescription.Properties.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.m_helpProviderDialog.SetShowHelp(this.m_txtDescription, ((bool)(resources.GetObject("m_txtDescription.ShowHelp"))));
            // 
            // m_revisionSchemeDetailsControl
            // 
            resources.ApplyResources(this.m_revisionSchemeDetailsControl, "m_revisionSchemeDetailsControl");
            this.m_revisionSchemeDetailsControl.Cursor = System.Windows.Forms.Cursors.Default;
            this.m_revisionSchemeDetailsControl.IsReadOnly = false;
            this.m_revisionSchemeDetailsControl.Name = "m_revisionSchemeDetailsControl";
            this.m_helpProviderDialog.SetShowHelp(this.m_revisionSchemeDetailsControl, ((bool)(resources.GetObject("m_revisionSchemeDetailsControl.ShowHelp"))));
            this.m_revisionSchemeDetailsControl.OnExecuteSchemeFormat += new ExecuteSchemeFormatEventHander(this.m_revisionSchemeDetailsControl_OnExecuteSchemeFormat);
            this.m_revisionSchemeDetailsControl.OnDeleteSchemeFormat += new DeleteSchemeFormatEventHander(this.m_revisionSchemeDetailsControl_OnDeleteSchemeFormat);
            // 
            // EditRevisionSchemeDialog
            // 
            this.AcceptButton = this.m_btnOK;
            this.Appearance.Options.UseFont = true;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_btnCancel;
            this.Controls.Add(this.tableLayoutPanel2);
            this.Controls.Add(this.m_btnHelp);
            this.Controls.Add(this.m_btnCancel);
            this.Controls.Add(this.m_btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.HelpKeyword = "ID_rev_defineRevisionScheme.htm";
            this.m_helpProviderDialog.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            this.m_helpProviderDialog.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "EditRevisionSchemeDialog";
            this.PersistLocation = true;
            this.m_helpProviderDialog.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            ((System.ComponentModel.ISupportInitialize)(this.m_errorProvider)).EndInit();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_categoriesCombo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_txtName.Properties)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_txtDescription.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private DevExpress.XtraEditors.SimpleButton m_btnOK;
        private DevExpress.XtraEditors.SimpleButton m_btnCancel;
        private DevExpress.XtraEditors.SimpleButton m_btnHelp;
        private Connectivity.Common.ExtendedErrorProvider m_errorProvider;
        private RevisionSchemeDetailsControl m_revisionSchemeDetailsControl;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.Label m_lblName;
        private DevExpress.XtraEditors.MemoEdit m_txtDescription;
        private System.Windows.Forms.Label m_lblDescription;
        private System.Windows.Forms.Label m_lblCategory;
        private DevExpress.XtraEditors.TextEdit m_txtName;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panel1;
        private CategoryCheckedTreeComboBox m_categoriesCombo;
    }
}
