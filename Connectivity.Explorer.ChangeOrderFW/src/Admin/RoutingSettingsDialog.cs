/*
 * Modal settings dialog with one check box, exposed as IsUnanimous, which a caller can set before
 * showing the dialog and read back after it closes. The Done and Cancel buttons set the dialog
 * result, and Help opens help through the base dialog. Layout, captions and help settings are
 * loaded from the form's resources.
 */
using System;
using System.Windows.Forms;
using Connectivity.Common;
using Connectivity.Explorer.Framework;
using Autodesk.DataManagement.Client.Framework.Forms;

namespace Connectivity.Explorer.ChangeOrderFW.Admin
{
	public class RoutingSettingsDialog : XtraExplorerDialog
	{
		private DevExpress.XtraEditors.SimpleButton m_help;
		private DevExpress.XtraEditors.SimpleButton m_cancel;
		private DevExpress.XtraEditors.SimpleButton m_done;
		private DevExpress.XtraEditors.CheckEdit checkBox1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

        /// <summary>
        /// Reads and writes the check box directly, so it holds no separate value and always
        /// matches the box's current state.
        /// </summary>
        public bool IsUnanimous
        {
            get { return checkBox1.Checked; }
            set { checkBox1.Checked = value; }
        }

		public RoutingSettingsDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			Autodesk.DataManagement.Client.Framework.Forms.SkinUtils.WinFormsTheme.Instance.ApplyThemeToForm(this);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RoutingSettingsDialog));
            this.m_help = new DevExpress.XtraEditors.SimpleButton();
            this.m_cancel = new DevExpress.XtraEditors.SimpleButton();
            this.m_done = new DevExpress.XtraEditors.SimpleButton();
            this.checkBox1 = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBox1.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // m_help
            // 
            resources.ApplyResources(this.m_help, "m_help");
            this.m_help.Name = "m_help";
            this.m_helpProviderDialog.SetShowHelp(this.m_help, ((bool)(resources.GetObject("m_help.ShowHelp"))));
            this.m_help.Click += new System.EventHandler(this.m_help_Click);
            // 
            // m_cancel
            // 
            this.m_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.m_cancel, "m_cancel");
            this.m_cancel.Name = "m_cancel";
            this.m_helpProviderDialog.SetShowHelp(this.m_cancel, ((bool)(resources.GetObject("m_cancel.ShowHelp"))));
            this.m_cancel.Click += new System.EventHandler(this.m_cancel_Click);
            // 
            // m_done
            // 
            resources.ApplyResources(this.m_done, "m_done");
            this.m_done.Name = "m_done";
            this.m_helpProviderDialog.SetShowHelp(this.m_done, ((bool)(resources.GetObject("m_done.ShowHelp"))));
            this.m_done.Click += new System.EventHandler(this.m_done_Click);
            // 
            // checkBox1
            // 
            resources.ApplyResources(this.checkBox1, "checkBox1");
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Properties.AutoWidth = true;
            this.checkBox1.Properties.Caption = resources.GetString("checkBox1.Properties.Caption");
            this.m_helpProviderDialog.SetShowHelp(this.checkBox1, ((bool)(resources.GetObject("checkBox1.ShowHelp"))));
            // 
            // RoutingSettingsDialog
            // 
            this.AcceptButton = this.m_done;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.m_cancel;
            this.Controls.Add(this.m_help);
            this.Controls.Add(this.m_cancel);
            this.Controls.Add(this.m_done);
            this.Controls.Add(this.checkBox1);
            this.HelpKeyword = "ID_pscoroutingsettingsref.htm";
            this.m_helpProviderDialog.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            this.m_helpProviderDialog.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "RoutingSettingsDialog";
            this.m_helpProviderDialog.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            ((System.ComponentModel.ISupportInitialize)(this.checkBox1.Properties)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

        private void m_done_Click(object sender, System.EventArgs e)
        {
            // In WinForms, setting DialogResult on a modal form closes it and makes ShowDialog
            // return OK.
            this.DialogResult = DialogResult.OK;
        }

        private void m_cancel_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void m_help_Click(object sender, System.EventArgs e)
        {
            // ShowHelp is inherited from XtraExplorerDialog.
            ShowHelp();
        }

    }
}
