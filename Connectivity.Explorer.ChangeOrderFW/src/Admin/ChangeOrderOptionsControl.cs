/*
 * An administration options page with three buttons, each opening one modal dialog: restricting
 * the change order workflow, restricting lifecycle state changes, and customizing the email
 * template. Each handler builds its dialog on click and catches any exception, showing it through
 * the shared Library error dialog so that a failing dialog does not break the page. The icon is
 * set in code once the designer layout has been applied.
 */
using System;
using System.Windows.Forms;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.ChangeOrderFW.Admin.Dialogs;

namespace Connectivity.Explorer.ChangeOrderFW.Admin
{
    /// <summary>
    /// Summary description for ChangeOrderOptionsControl
    /// </summary>
    public class ChangeOrderOptionsControl : System.Windows.Forms.UserControl
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.PictureBox m_optionsPictureBox;
        private Connectivity.Common.HeaderLabelControl m_headerLabelControl;
        private DevExpress.XtraEditors.SimpleButton m_configureBtn;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private DevExpress.XtraEditors.SimpleButton m_configureRestrictStateChangesButton;
        private System.Windows.Forms.Label label3;
        private DevExpress.XtraEditors.SimpleButton m_customizeEmailTemplateButton;

        public ChangeOrderOptionsControl()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            // Runs after InitializeComponent so it replaces any image the resources put into the
            // picture box.
            m_optionsPictureBox.Image = DocImages.GetImage(DocImages.ImageIds32.OptionsIcon);
        }

        /// <summary>
        /// Opens RestrictECOWorkflow modally; its result is ignored and no state is kept on this
        /// page.
        /// </summary>
        private void m_configureBtn_Click(object sender, System.EventArgs e)
        {
            try
            {
                RestrictECOWorkflow restrictECOWorkflow = new RestrictECOWorkflow();
                restrictECOWorkflow.ShowDialog();
            }
            catch (Exception ex)
            {
                Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(ex);
            }
		}

        /// <summary>
        /// Opens the lifecycle restriction dialog modally; an exception from building or showing it
        /// is displayed rather than thrown.
        /// </summary>
        private void m_configureRestrictStateChangesButton_Click(object sender, System.EventArgs e)
        {
            try
            {
                ChangeOrderConfigureRestrictLifecycleDialog configureRestrictLifecycleDialog = new ChangeOrderConfigureRestrictLifecycleDialog();
                configureRestrictLifecycleDialog.ShowDialog();
            }
            catch (Exception ex)
            {
                Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(ex);
            }
        }

        private void m_customizeEmailTemplateButton_Click(object sender, System.EventArgs e)
        {
            try
            {
                // The using block disposes the dialog once it closes, and also when ShowDialog
                // throws, before the catch shows the error.
                using (ChangeOrderEmailCustomizationDialog dlg = new ChangeOrderEmailCustomizationDialog())
                {
                    dlg.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(ex);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Only the designer container is released here; child controls are released by
            // base.Dispose.
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChangeOrderOptionsControl));
            this.m_optionsPictureBox = new System.Windows.Forms.PictureBox();
            this.m_configureBtn = new DevExpress.XtraEditors.SimpleButton();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.m_configureRestrictStateChangesButton = new DevExpress.XtraEditors.SimpleButton();
            this.label3 = new System.Windows.Forms.Label();
            this.m_customizeEmailTemplateButton = new DevExpress.XtraEditors.SimpleButton();
            this.m_headerLabelControl = new Connectivity.Common.HeaderLabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.m_optionsPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // m_optionsPictureBox
            // 
            resources.ApplyResources(this.m_optionsPictureBox, "m_optionsPictureBox");
            this.m_optionsPictureBox.Name = "m_optionsPictureBox";
            this.m_optionsPictureBox.TabStop = false;
            // 
            // m_configureBtn
            // 
            resources.ApplyResources(this.m_configureBtn, "m_configureBtn");
            this.m_configureBtn.Name = "m_configureBtn";
            this.m_configureBtn.Click += new System.EventHandler(this.m_configureBtn_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // m_configureRestrictStateChangesButton
            // 
            resources.ApplyResources(this.m_configureRestrictStateChangesButton, "m_configureRestrictStateChangesButton");
            this.m_configureRestrictStateChangesButton.Name = "m_configureRestrictStateChangesButton";
            this.m_configureRestrictStateChangesButton.Click += new System.EventHandler(this.m_configureRestrictStateChangesButton_Click);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // m_customizeEmailTemplateButton
            // 
            resources.ApplyResources(this.m_customizeEmailTemplateButton, "m_customizeEmailTemplateButton");
            this.m_customizeEmailTemplateButton.Name = "m_customizeEmailTemplateButton";
            this.m_customizeEmailTemplateButton.Click += new System.EventHandler(this.m_customizeEmailTemplateButton_Click);
            // 
            // m_headerLabelControl
            // 
            resources.ApplyResources(this.m_headerLabelControl, "m_headerLabelControl");
            this.m_headerLabelControl.Name = "m_headerLabelControl";
            this.m_headerLabelControl.TabStop = false;
            // 
            // ChangeOrderOptionsControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.label3);
            this.Controls.Add(this.m_customizeEmailTemplateButton);
            this.Controls.Add(this.m_configureRestrictStateChangesButton);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.m_configureBtn);
            this.Controls.Add(this.m_headerLabelControl);
            this.Controls.Add(this.m_optionsPictureBox);
            this.Name = "ChangeOrderOptionsControl";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.m_optionsPictureBox)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion
	}
}
