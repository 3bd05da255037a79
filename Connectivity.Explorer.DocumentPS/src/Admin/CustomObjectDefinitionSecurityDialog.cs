/*
 * Wraps an editor control for custom entity definition security in a dialog. The constructor
 * builds the controls, passes the view model to the hosted editor and then applies the Vault
 * theme. OK and Cancel only set DialogResult, so the outcome is read by whoever showed the dialog.
 */
using Autodesk.DataManagement.Client.Framework.Forms;
using SkinUtils = Autodesk.DataManagement.Client.Framework.Forms.SkinUtils;
using Connectivity.Explorer.DocumentPS.Admin.ViewModel;
using Connectivity.Explorer.Framework;
using System;
using System.Windows.Forms;

namespace Connectivity.Explorer.DocumentPS.Admin
{
    /// <summary>
    /// Dialog hosting the custom entity definition security editor, closed with OK or Cancel.
    /// </summary>
    public class CustomObjectDefinitionSecurityDialog : XtraExplorerDialog
    {
        private CustomEntityDefinitionSecurity m_model;
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.SimpleButton m_cancelButton;
        private DevExpress.XtraEditors.SimpleButton m_okButton;
        /// <summary>
        /// Shares its simple name with the view model type the constructor takes; the Controls
        /// namespace selects the editor control.
        /// </summary>
        private Connectivity.Explorer.DocumentPS.Admin.Controls.CustomEntityDefinitionSecurity customEntityDefinitionSecurity1;

        public CustomObjectDefinitionSecurityDialog(CustomEntityDefinitionSecurity model)
        {
            InitializeComponent();

            // Kept in a field; the hosted editor receives this same instance.
            m_model = model;
            // Must follow InitializeComponent, which creates the hosted editor.
            this.customEntityDefinitionSecurity1.Initialize(model);

            // apply Vault theme
            SkinUtils.WinFormsTheme.Instance.ApplyThemeToForm(this);
        }

        /// <summary>
        /// The OK button has no DialogResult set in the designer, so this handler sets it. Setting
        /// it closes a modal dialog.
        /// </summary>
        private void m_okButton_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Cancel also gets its DialogResult from the designer, and Esc reaches it through
        /// CancelButton.
        /// </summary>
        private void m_cancelButton_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sizes, text and help settings come from the form's resource file through ApplyResources.
        /// AcceptButton lets Enter trigger OK, and m_helpProviderDialog is inherited from the base
        /// dialog.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CustomObjectDefinitionSecurityDialog));
            this.m_cancelButton = new DevExpress.XtraEditors.SimpleButton();
            this.m_okButton = new DevExpress.XtraEditors.SimpleButton();
            this.customEntityDefinitionSecurity1 = new Connectivity.Explorer.DocumentPS.Admin.Controls.CustomEntityDefinitionSecurity();
            this.SuspendLayout();
            // 
            // m_cancelButton
            // 
            resources.ApplyResources(this.m_cancelButton, "m_cancelButton");
            this.m_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_cancelButton.Name = "m_cancelButton";
            this.m_helpProviderDialog.SetShowHelp(this.m_cancelButton, ((bool)(resources.GetObject("m_cancelButton.ShowHelp"))));
            this.m_cancelButton.Click += new System.EventHandler(this.m_cancelButton_Click);
            // 
            // m_okButton
            // 
            resources.ApplyResources(this.m_okButton, "m_okButton");
            this.m_okButton.Name = "m_okButton";
            this.m_helpProviderDialog.SetShowHelp(this.m_okButton, ((bool)(resources.GetObject("m_okButton.ShowHelp"))));
            this.m_okButton.Click += new System.EventHandler(this.m_okButton_Click);
            // 
            // customEntityDefinitionSecurity1
            // 
            resources.ApplyResources(this.customEntityDefinitionSecurity1, "customEntityDefinitionSecurity1");
            this.customEntityDefinitionSecurity1.Name = "customEntityDefinitionSecurity1";
            this.m_helpProviderDialog.SetShowHelp(this.customEntityDefinitionSecurity1, ((bool)(resources.GetObject("customEntityDefinitionSecurity1.ShowHelp"))));
            // 
            // CustomObjectDefinitionSecurityDialog
            // 
            this.AcceptButton = this.m_okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_cancelButton;
            this.Controls.Add(this.customEntityDefinitionSecurity1);
            this.Controls.Add(this.m_okButton);
            this.Controls.Add(this.m_cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.m_helpProviderDialog.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "CustomObjectDefinitionSecurityDialog";
            this.PersistLocation = true;
            this.m_helpProviderDialog.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
