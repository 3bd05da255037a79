/*
 * Shows a themed modal dialog that collects a name, a description of at most 255 characters, and a
 * color for a new state. The constructor prefills both text fields. OK and Cancel set
 * DialogResult, which closes the dialog and returns control to the caller. The caller then reads
 * the three properties, which return the controls' current contents.
 */
using System.Windows.Forms;

using Autodesk.DataManagement.Client.Framework.Forms.SkinUtils;
using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.DocumentPS.Admin
{
	public class NewLCStateDialog : XtraExplorerDialog
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label m_nameLabel;
		private DevExpress.XtraEditors.TextEdit m_stateNameTextBox;
		private DevExpress.XtraEditors.MemoEdit m_discriptionTextBox;
		private System.Windows.Forms.Label m_discriptionLabel;
		private DevExpress.XtraEditors.SimpleButton m_okBtn;
        private DevExpress.XtraEditors.SimpleButton m_cancelBtn;
        private DevExpress.XtraEditors.SimpleButton m_helpBtn;
		private System.Windows.Forms.Label m_colorLabel;
		private DevExpress.XtraEditors.ColorPickEdit m_LCColorPickEdit;

		public NewLCStateDialog(string stateName, string stateDiscription)
		{
			InitializeComponent();
			m_stateNameTextBox.Text = stateName;
			m_discriptionTextBox.Text = stateDiscription;
			WinFormsTheme.Instance.ApplyThemeToForm(this);

			// Puts the caret in the description box rather than the name box.
			this.m_discriptionTextBox.Focus();
		}

		public string StateName
		{
			get { return this.m_stateNameTextBox.Text; }
		}

		public string StateDiscription
		{
			get { return this.m_discriptionTextBox.Text; }
		}

		public System.Drawing.Color StateColor
		{
			// Defaults to black, and the color dialog disallows transparency.
			get { return this.m_LCColorPickEdit.Color; }
		}

		private void OnOkBtnClick(object sender, System.EventArgs e)
		{
			// Setting DialogResult on a modal form closes it; Enter triggers this through
			// AcceptButton.
			this.DialogResult = System.Windows.Forms.DialogResult.OK;
		}

		private void OnCancelBtnClick(object sender, System.EventArgs e)
		{
			// The designer already gives this button DialogResult.Cancel and makes it the form's
			// CancelButton, so Escape also ends here.
			this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		}

		private void m_helpBtn_Click(object sender, System.EventArgs e)
		{
			this.ShowHelp();
		}

		#region Windows Form Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify the contents of this method in the code editor.  
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewLCStateDialog));
            this.m_nameLabel = new System.Windows.Forms.Label();
            this.m_stateNameTextBox = new DevExpress.XtraEditors.TextEdit();
            this.m_discriptionTextBox = new DevExpress.XtraEditors.MemoEdit();
            this.m_discriptionLabel = new System.Windows.Forms.Label();
            this.m_okBtn = new DevExpress.XtraEditors.SimpleButton();
            this.m_cancelBtn = new DevExpress.XtraEditors.SimpleButton();
            this.m_helpBtn = new DevExpress.XtraEditors.SimpleButton();
            this.m_colorLabel = new System.Windows.Forms.Label();
            this.m_LCColorPickEdit = new DevExpress.XtraEditors.ColorPickEdit();
            ((System.ComponentModel.ISupportInitialize)(this.m_stateNameTextBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_discriptionTextBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_LCColorPickEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // m_nameLabel
            // 
            resources.ApplyResources(this.m_nameLabel, "m_nameLabel");
            this.m_nameLabel.Name = "m_nameLabel";
            // 
            // m_stateNameTextBox
            // 
            resources.ApplyResources(this.m_stateNameTextBox, "m_stateNameTextBox");
            this.m_stateNameTextBox.Name = "m_stateNameTextBox";
            // 
            // m_discriptionTextBox
            // 
            resources.ApplyResources(this.m_discriptionTextBox, "m_discriptionTextBox");
            this.m_discriptionTextBox.Name = "m_discriptionTextBox";
            this.m_discriptionTextBox.Properties.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.m_discriptionTextBox.Properties.MaxLength = 255;
            // 
            // m_discriptionLabel
            // 
            resources.ApplyResources(this.m_discriptionLabel, "m_discriptionLabel");
            this.m_discriptionLabel.Name = "m_discriptionLabel";
            // 
            // m_okBtn
            // 
            resources.ApplyResources(this.m_okBtn, "m_okBtn");
            this.m_okBtn.Name = "m_okBtn";
            this.m_okBtn.Click += new System.EventHandler(this.OnOkBtnClick);
            // 
            // m_cancelBtn
            // 
            this.m_cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.m_cancelBtn, "m_cancelBtn");
            this.m_cancelBtn.Name = "m_cancelBtn";
            this.m_cancelBtn.Click += new System.EventHandler(this.OnCancelBtnClick);
            // 
            // m_helpBtn
            // 
            resources.ApplyResources(this.m_helpBtn, "m_helpBtn");
            this.m_helpBtn.Name = "m_helpBtn";
            this.m_helpBtn.Click += new System.EventHandler(this.m_helpBtn_Click);
            // 
            // m_colorLabel
            // 
            resources.ApplyResources(this.m_colorLabel, "m_colorLabel");
            this.m_colorLabel.Name = "m_colorLabel";
            this.m_helpProviderDialog.SetShowHelp(this.m_colorLabel, ((bool)(resources.GetObject("m_colorLabel.ShowHelp"))));
            // 
            // m_LCColorPickEdit
            // 
            resources.ApplyResources(this.m_LCColorPickEdit, "m_LCColorPickEdit");
            this.m_LCColorPickEdit.Name = "m_LCColorPickEdit";
            this.m_LCColorPickEdit.Properties.AutomaticColor = System.Drawing.Color.Black;
            this.m_LCColorPickEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_LCColorPickEdit.Properties.Buttons"))))});
            this.m_LCColorPickEdit.Properties.ColorAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.m_LCColorPickEdit.Properties.ColorDialogOptions.AllowTransparency = false;
            // 
            // NewLCStateDialog
            // 
            this.AcceptButton = this.m_okBtn;
            this.Appearance.Options.UseFont = true;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_cancelBtn;
            this.Controls.Add(this.m_LCColorPickEdit);
            this.Controls.Add(this.m_colorLabel);
            this.Controls.Add(this.m_helpBtn);
            this.Controls.Add(this.m_cancelBtn);
            this.Controls.Add(this.m_okBtn);
            this.Controls.Add(this.m_discriptionLabel);
            this.Controls.Add(this.m_discriptionTextBox);
            this.Controls.Add(this.m_stateNameTextBox);
            this.Controls.Add(this.m_nameLabel);
            this.HelpKeyword = "ID_LifecycleDefNew.htm";
            this.m_helpProviderDialog.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            this.m_helpProviderDialog.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "NewLCStateDialog";
            this.m_helpProviderDialog.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            ((System.ComponentModel.ISupportInitialize)(this.m_stateNameTextBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_discriptionTextBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_LCColorPickEdit.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
