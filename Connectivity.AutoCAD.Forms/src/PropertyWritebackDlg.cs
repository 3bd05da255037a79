/*
 * Shows a model in a hierarchy view inside a group box, with OK, Cancel and Help buttons. Callers
 * set Model, VaultName and FileName before showing the dialog. The file name is formatted into the
 * caption captured at construction. The vault name becomes the vault picture's tooltip when the
 * form loads. OK and Cancel close the dialog through the DialogResult values assigned to them in
 * InitializeComponent.
 */
using System;
using System.Text;
using System.Windows.Forms;


namespace Connectivity.AutoCAD.Forms
{
	/// <summary>
	/// Summary description for PropertyWritebackDlg.
	/// </summary>
	public class PropertyWritebackDlg : Common.CommonDialog
	{
		/// <summary>
		/// Assigned to HelpKeyword in the constructor, so help requests from this dialog look up
		/// this topic.
		/// </summary>
		private static string VaultPropWritBackTopic = "DLG_HELP_VAULT_GETLATESTPROPERTIES";

		private System.Windows.Forms.GroupBox m_groupBox;
		private HierarchyViewControl m_viewControl;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.PictureBox m_vaultPicture;
		private System.Windows.Forms.Button m_cancelButton;
		private System.Windows.Forms.Button m_helpButton;
		private System.Windows.Forms.Button m_okButton;

		// VAULT:E - add tooltip on vaulticon for display dbname
		private System.Windows.Forms.ToolTip dbNameToolTip;
		/// <summary>
		/// Read only in the Load handler, so VaultName must be set before the dialog is shown or
		/// the tooltip stays empty.
		/// </summary>
		private string m_vaultName = String.Empty;

		private string dlgCaptionPlaceholder;

		public PropertyWritebackDlg()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// set the help topic for this dlg
			HelpKeyword = VaultPropWritBackTopic;

			// Keeps the resource caption as a format pattern, because FileName later overwrites
			// Text.
			dlgCaptionPlaceholder = this.Text;
		}

		#region modified constructors

		public PropertyWritebackDlg(IModel model) : this()
		{
			m_viewControl.Model = model;
			dlgCaptionPlaceholder = this.Text;
		}		

		#endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing)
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
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PropertyWritebackDlg));
			this.m_groupBox = new System.Windows.Forms.GroupBox();
			this.m_vaultPicture = new System.Windows.Forms.PictureBox();
			this.m_viewControl = new HierarchyViewControl();
			this.m_cancelButton = new System.Windows.Forms.Button();
			this.m_helpButton = new System.Windows.Forms.Button();
			this.m_okButton = new System.Windows.Forms.Button();
			this.dbNameToolTip = new System.Windows.Forms.ToolTip(this.components);
			this.m_groupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_vaultPicture)).BeginInit();
			this.SuspendLayout();
			// 
			// m_groupBox
			// 
			resources.ApplyResources(this.m_groupBox, "m_groupBox");
			this.m_groupBox.Controls.Add(this.m_vaultPicture);
			this.m_groupBox.Controls.Add(this.m_viewControl);
			this.m_groupBox.Name = "m_groupBox";
			this.m_helpProviderDialog.SetShowHelp(this.m_groupBox, ((bool)(resources.GetObject("m_groupBox.ShowHelp"))));
			this.m_groupBox.TabStop = false;
			// 
			// m_vaultPicture
			// 
			resources.ApplyResources(this.m_vaultPicture, "m_vaultPicture");
			this.m_vaultPicture.Name = "m_vaultPicture";
			this.m_helpProviderDialog.SetShowHelp(this.m_vaultPicture, ((bool)(resources.GetObject("m_vaultPicture.ShowHelp"))));
			this.m_vaultPicture.TabStop = false;
			// 
			// m_viewControl
			// 
			resources.ApplyResources(this.m_viewControl, "m_viewControl");
			this.m_viewControl.Model = null;
			this.m_viewControl.Name = "m_viewControl";
			this.m_helpProviderDialog.SetShowHelp(this.m_viewControl, ((bool)(resources.GetObject("m_viewControl.ShowHelp"))));
			this.m_viewControl.Load += new System.EventHandler(this.m_viewControl_Load);
			// 
			// m_cancelButton
			// 
			resources.ApplyResources(this.m_cancelButton, "m_cancelButton");
			this.m_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_cancelButton.Name = "m_cancelButton";
			this.m_helpProviderDialog.SetShowHelp(this.m_cancelButton, ((bool)(resources.GetObject("m_cancelButton.ShowHelp"))));
			// 
			// m_helpButton
			// 
			resources.ApplyResources(this.m_helpButton, "m_helpButton");
			this.m_helpButton.Name = "m_helpButton";
			this.m_helpProviderDialog.SetShowHelp(this.m_helpButton, ((bool)(resources.GetObject("m_helpButton.ShowHelp"))));
			this.m_helpButton.Click += new System.EventHandler(this.m_helpButton_Click);
			// 
			// m_okButton
			// 
			resources.ApplyResources(this.m_okButton, "m_okButton");
			this.m_okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.m_okButton.Name = "m_okButton";
			this.m_helpProviderDialog.SetShowHelp(this.m_okButton, ((bool)(resources.GetObject("m_okButton.ShowHelp"))));
			// 
			// PropertyWritebackDlg
			// 
			this.AcceptButton = this.m_okButton;
			resources.ApplyResources(this, "$this");
			this.CancelButton = this.m_cancelButton;
			this.Controls.Add(this.m_cancelButton);
			this.Controls.Add(this.m_helpButton);
			this.Controls.Add(this.m_okButton);
			this.Controls.Add(this.m_groupBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			this.m_helpProviderDialog.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
			this.Name = "PropertyWritebackDlg";
			this.PersistLocation = true;
			this.m_helpProviderDialog.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.Load += new System.EventHandler(this.PropertyWritebackDlg_Load);
			this.m_groupBox.ResumeLayout(false);
			this.m_groupBox.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_vaultPicture)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region Event handlers

		private void m_viewControl_Load(object sender, System.EventArgs e)
		{

		}

		#region Button event handlers

		private void m_okButton_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.OK;
			Close();
		}

		private void m_cancelButton_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();		
		}

		#endregion

		private void PropertyWritebackDlg_Load(object sender, System.EventArgs e)
		{
			// VAULT:E - add ToolTip, display Db name on it
			dbNameToolTip.SetToolTip(m_vaultPicture, m_vaultName);
		}

		#endregion

		#region Properties

		/// <summary>
		/// Passes straight through to the hierarchy view, the same place the model constructor
		/// stores its argument.
		/// </summary>
		public IModel Model
		{			
			get 
			{
				return m_viewControl.Model;
			}

			set 
			{
				m_viewControl.Model = value;
			}
		}

		public string VaultName
		{
			set
			{
				m_vaultName = value;
			}
		}

		public string FileName
		{
			set 
			{
				StringBuilder strBuilder = new StringBuilder();

				// The pattern is captured from the designer caption when the dialog is
				// constructed. With the pattern "Update
				// {0}" and the value "a.dwg", the title becomes "Update a.dwg".
				strBuilder.AppendFormat(dlgCaptionPlaceholder, value);

				// Each assignment formats from the stored pattern rather than the current Text, so
				// setting FileName twice replaces the name instead of nesting it.
				Text = strBuilder.ToString();
			}
		}

		#endregion
		
		private void m_helpButton_Click(object sender, System.EventArgs e)
		{
			ShowHelp();
		}
	}
}
