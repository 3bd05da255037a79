using System.Windows.Forms;
using Connectivity.Explorer.ConnectedDrive.Controls;
using DevExpress.XtraEditors;

namespace Connectivity.Explorer.ConnectedDrive
{
	partial class AutodeskDriveBrowserDialog
	{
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AutodeskDriveBrowserDialog));
			this.m_btnOK = new DevExpress.XtraEditors.SimpleButton();
			this.m_btnCancel = new DevExpress.XtraEditors.SimpleButton();
			this.m_tableLayoutPanel = new TableLayoutPanel();
			this.m_treeView = new TreeViewDataSourceControl();
			this.m_lookInControl = new LookInControl();
			this.m_tableLayoutPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_btnOK
			// 
			resources.ApplyResources(this.m_btnOK, "m_btnOK");
			this.m_btnOK.DialogResult = DialogResult.Cancel;
			this.m_btnOK.Name = "m_btnOK";
			this.m_helpProviderDialog.SetShowHelp(this.m_btnOK, ((bool)(resources.GetObject("m_btnOK.ShowHelp"))));
			this.m_btnOK.Click += new System.EventHandler(this.m_btnOK_Click);
			// 
			// m_btnCancel
			// 
			resources.ApplyResources(this.m_btnCancel, "m_btnCancel");
			this.m_btnCancel.DialogResult = DialogResult.Cancel;
			this.m_btnCancel.Name = "m_btnCancel";
			this.m_helpProviderDialog.SetShowHelp(this.m_btnCancel, ((bool)(resources.GetObject("m_btnCancel.ShowHelp"))));
			// 
			// m_tableLayoutPanel
			// 
			resources.ApplyResources(this.m_tableLayoutPanel, "m_tableLayoutPanel");
			this.m_tableLayoutPanel.Controls.Add(this.m_treeView, 0, 1);
			this.m_tableLayoutPanel.Controls.Add(this.m_lookInControl, 0, 0);
			this.m_tableLayoutPanel.Name = "m_tableLayoutPanel";
			this.m_helpProviderDialog.SetShowHelp(this.m_tableLayoutPanel, ((bool)(resources.GetObject("m_tableLayoutPanel.ShowHelp"))));
			// 
			// m_treeView
			// 
			resources.ApplyResources(this.m_treeView, "m_treeView");
			this.m_treeView.Name = "m_treeView";
			this.m_helpProviderDialog.SetShowHelp(this.m_treeView, ((bool)(resources.GetObject("m_treeView.ShowHelp"))));
			// 
			// m_lookInControl
			// 
			resources.ApplyResources(this.m_lookInControl, "m_lookInControl");
			this.m_lookInControl.Name = "m_lookInControl";
			this.m_helpProviderDialog.SetShowHelp(this.m_lookInControl, ((bool)(resources.GetObject("m_lookInControl.ShowHelp"))));
			// 
			// AutodeskDriveBrowserDialog
			// 
			this.AcceptButton = this.m_btnOK;
			resources.ApplyResources(this, "$this");
			this.CancelButton = this.m_btnCancel;
			this.Controls.Add(this.m_tableLayoutPanel);
			this.Controls.Add(this.m_btnOK);
			this.Controls.Add(this.m_btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			this.m_helpProviderDialog.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
			this.Name = "AutodeskDriveBrowserDialog";
			this.PersistLocation = true;
			this.m_helpProviderDialog.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
			this.Load += new System.EventHandler(this.AutodeskDriveBrowserDialog_Load);
			this.m_tableLayoutPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private System.ComponentModel.IContainer components = null;
		private SimpleButton m_btnOK;
		private SimpleButton m_btnCancel;
		private TreeViewDataSourceControl m_treeView;
		private LookInControl m_lookInControl;
		private TableLayoutPanel m_tableLayoutPanel;
	}
}
