using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Framework;
using Autodesk.DataManagement.Client.Framework.Forms;
using Connectivity.Common;
using Connectivity.Explorer.Item.Utils;

namespace Connectivity.Explorer.Item.Admin
{
	public class EnablementSettings : Connectivity.Explorer.Framework.XtraExplorerDialog
    {
		private System.ComponentModel.IContainer components;
		private DevExpress.XtraEditors.SimpleButton closeButton;
		private DevExpress.XtraEditors.SimpleButton helpButton;
		private System.Windows.Forms.Panel m_itemPanel;
		private DevExpress.XtraEditors.CheckEdit itemNoRadioButton;
		private DevExpress.XtraEditors.CheckEdit itemOverrideCheckBox;
		private DevExpress.XtraEditors.CheckEdit itemYesRadioButton;
		private System.Windows.Forms.Label label1;
		private Connectivity.Common.HeaderLabelControl headerLabelControl1;
		private System.Windows.Forms.Panel m_coPanel;
		private DevExpress.XtraEditors.CheckEdit coNoRadioButton;
		private DevExpress.XtraEditors.CheckEdit coOverrideCheckBox;
		private DevExpress.XtraEditors.CheckEdit coYesRadioButton;
		private System.Windows.Forms.Label label2;
		private Connectivity.Common.HeaderLabelControl headerLabelControl2;
		private System.Windows.Forms.PictureBox m_pictureBox1;
		private System.Windows.Forms.PictureBox m_pictureBox2;
        private DevExpress.XtraEditors.CheckEdit assignItemNoRadioButton;
        private DevExpress.XtraEditors.CheckEdit assignItemYesRadioButton;
        private Label label3;
        private Panel panel1;
        private Connectivity.Explorer.Document.ItemCOUIEnablement m_itemCOUIEnablement;

		public EnablementSettings()
		{
			InitializeComponent();
			// Get the latest server state.
			if (ItemCOUIEnablementCache.Instance.RefreshCache != null)
            {
				ItemCOUIEnablementCache.Instance.RefreshCache(false);
            }
			else
            {
				ItemCOUIEnablementUtils.GetServerState(false);
            }

            m_itemCOUIEnablement = ItemCOUIEnablementCache.Instance.ItemCOUIEnablement;
            this.Load += new EventHandler(EnablementSettings_Load);
			InitImages();
            // Need to allow for themes
            Autodesk.DataManagement.Client.Framework.Forms.SkinUtils.WinFormsTheme.Instance.ApplyThemeToForm(this);
		}

		private void InitImages()
		{
            m_pictureBox1.Image = ItemImages.GetImage(ItemImages.ImageIds32.ItemVis);
            m_pictureBox2.Image = ItemImages.GetImage(ItemImages.ImageIds32.ChangeOrderVis);
		}

		private void EnablementSettings_Load(object sender, EventArgs e)
		{
			itemYesRadioButton.Checked = m_itemCOUIEnablement.ItemEnabled;
			itemNoRadioButton.Checked = !m_itemCOUIEnablement.ItemEnabled;
			itemOverrideCheckBox.Checked = m_itemCOUIEnablement.AllowItemOverride;
            assignItemYesRadioButton.Checked = m_itemCOUIEnablement.AssignItemEnabled;
            assignItemNoRadioButton.Checked = !m_itemCOUIEnablement.AssignItemEnabled;
            coYesRadioButton.Checked = m_itemCOUIEnablement.COEnabled;
			coNoRadioButton.Checked = !m_itemCOUIEnablement.COEnabled;
			coOverrideCheckBox.Checked = m_itemCOUIEnablement.AllowCOOverride;
		}

		#region Click Events

		// Close button clicked
		private void closeButton_Click(object sender, System.EventArgs e)
		{
			try
			{
                ItemCOUIEnablement resultCOUIEnablement = CollectResult();

                //Only update server if something changed
				if (!resultCOUIEnablement.Equals(m_itemCOUIEnablement))
				{
					ItemCOUIEnablementUtils.Update(resultCOUIEnablement);
				}
			}
			catch (System.Exception ex)
			{
				Library.ShowError(ex);
			}
		}

        private Connectivity.Explorer.Document.ItemCOUIEnablement CollectResult()
        {
            Connectivity.Explorer.Document.ItemCOUIEnablement resultCOUIEnablement = new ItemCOUIEnablement(m_itemCOUIEnablement);

            resultCOUIEnablement.ItemEnabled = itemYesRadioButton.Checked;
            resultCOUIEnablement.AssignItemEnabled = assignItemYesRadioButton.Checked;
            resultCOUIEnablement.AllowItemOverride = itemOverrideCheckBox.Checked;
            resultCOUIEnablement.COEnabled = coYesRadioButton.Checked;
            resultCOUIEnablement.AllowCOOverride = coOverrideCheckBox.Checked;

            return resultCOUIEnablement;
        }

        private void helpButton_Click(object sender, System.EventArgs e)
		{
			this.ShowHelp();
		}

		private void itemNoRadioButton_CheckedChanged(object sender, EventArgs e)
		{
			if (itemNoRadioButton.Checked)
            {
                assignItemYesRadioButton.Checked = false;
                assignItemYesRadioButton.Enabled = false;
                assignItemNoRadioButton.Checked = true;
                assignItemNoRadioButton.Enabled = false;
            }
		}

        private void itemYesRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (itemYesRadioButton.Checked)
            {
                assignItemYesRadioButton.Checked = true;
                assignItemYesRadioButton.Enabled = true;
                assignItemNoRadioButton.Checked = false;
                assignItemNoRadioButton.Enabled = true;
            }
        }
        #endregion
        #region Windows Form Designer generated code

        // Clean up any resources being used.
        protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

        // Required method for Designer support - do not modify
        // the contents of this method with the code editor.
        private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EnablementSettings));
			this.closeButton = new DevExpress.XtraEditors.SimpleButton();
			this.helpButton = new DevExpress.XtraEditors.SimpleButton();
			this.m_itemPanel = new System.Windows.Forms.Panel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.assignItemYesRadioButton = new DevExpress.XtraEditors.CheckEdit();
			this.assignItemNoRadioButton = new DevExpress.XtraEditors.CheckEdit();
			this.itemNoRadioButton = new DevExpress.XtraEditors.CheckEdit();
			this.itemOverrideCheckBox = new DevExpress.XtraEditors.CheckEdit();
			this.itemYesRadioButton = new DevExpress.XtraEditors.CheckEdit();
			this.label3 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.headerLabelControl1 = new Connectivity.Common.HeaderLabelControl();
			this.m_coPanel = new System.Windows.Forms.Panel();
			this.coNoRadioButton = new DevExpress.XtraEditors.CheckEdit();
			this.coOverrideCheckBox = new DevExpress.XtraEditors.CheckEdit();
			this.coYesRadioButton = new DevExpress.XtraEditors.CheckEdit();
			this.label2 = new System.Windows.Forms.Label();
			this.headerLabelControl2 = new Connectivity.Common.HeaderLabelControl();
			this.m_pictureBox1 = new System.Windows.Forms.PictureBox();
			this.m_pictureBox2 = new System.Windows.Forms.PictureBox();
			this.m_itemPanel.SuspendLayout();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.assignItemYesRadioButton.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.assignItemNoRadioButton.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.itemNoRadioButton.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.itemOverrideCheckBox.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.itemYesRadioButton.Properties)).BeginInit();
			this.m_coPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.coNoRadioButton.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.coOverrideCheckBox.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.coYesRadioButton.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_pictureBox1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_pictureBox2)).BeginInit();
			this.SuspendLayout();
			// 
			// closeButton
			// 
			resources.ApplyResources(this.closeButton, "closeButton");
			this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.closeButton.Name = "closeButton";
			this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
			// 
			// helpButton
			// 
			resources.ApplyResources(this.helpButton, "helpButton");
			this.helpButton.Name = "helpButton";
			this.helpButton.Click += new System.EventHandler(this.helpButton_Click);
			// 
			// m_itemPanel
			// 
			this.m_itemPanel.Controls.Add(this.panel1);
			this.m_itemPanel.Controls.Add(this.itemNoRadioButton);
			this.m_itemPanel.Controls.Add(this.itemOverrideCheckBox);
			this.m_itemPanel.Controls.Add(this.itemYesRadioButton);
			this.m_itemPanel.Controls.Add(this.label3);
			this.m_itemPanel.Controls.Add(this.label1);
			this.m_itemPanel.Controls.Add(this.headerLabelControl1);
			resources.ApplyResources(this.m_itemPanel, "m_itemPanel");
			this.m_itemPanel.Name = "m_itemPanel";
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.assignItemYesRadioButton);
			this.panel1.Controls.Add(this.assignItemNoRadioButton);
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Name = "panel1";
			// 
			// assignItemYesRadioButton
			// 
			resources.ApplyResources(this.assignItemYesRadioButton, "assignItemYesRadioButton");
			this.assignItemYesRadioButton.Name = "assignItemYesRadioButton";
			this.assignItemYesRadioButton.Properties.AutoWidth = true;
			this.assignItemYesRadioButton.Properties.Caption = resources.GetString("assignItemYesRadioButton.Properties.Caption");
			this.assignItemYesRadioButton.Properties.CheckBoxOptions.Style = DevExpress.XtraEditors.Controls.CheckBoxStyle.SvgRadioButton2;
			this.assignItemYesRadioButton.Properties.RadioGroupIndex = 1;
			this.m_helpProviderDialog.SetShowHelp(this.assignItemYesRadioButton, ((bool)(resources.GetObject("assignItemYesRadioButton.ShowHelp"))));
			this.assignItemYesRadioButton.TabStop = true;
			// 
			// assignItemNoRadioButton
			// 
			resources.ApplyResources(this.assignItemNoRadioButton, "assignItemNoRadioButton");
			this.assignItemNoRadioButton.Name = "assignItemNoRadioButton";
			this.assignItemNoRadioButton.Properties.AutoWidth = true;
			this.assignItemNoRadioButton.Properties.Caption = resources.GetString("assignItemNoRadioButton.Properties.Caption");
			this.assignItemNoRadioButton.Properties.CheckBoxOptions.Style = DevExpress.XtraEditors.Controls.CheckBoxStyle.SvgRadioButton2;
			this.assignItemNoRadioButton.Properties.RadioGroupIndex = 1;
			this.m_helpProviderDialog.SetShowHelp(this.assignItemNoRadioButton, ((bool)(resources.GetObject("assignItemNoRadioButton.ShowHelp"))));
			this.assignItemNoRadioButton.TabStop = true;
			// 
			// itemNoRadioButton
			// 
			resources.ApplyResources(this.itemNoRadioButton, "itemNoRadioButton");
			this.itemNoRadioButton.Name = "itemNoRadioButton";
			this.itemNoRadioButton.Properties.AutoWidth = true;
			this.itemNoRadioButton.Properties.Caption = resources.GetString("itemNoRadioButton.Properties.Caption");
			this.itemNoRadioButton.Properties.CheckBoxOptions.Style = DevExpress.XtraEditors.Controls.CheckBoxStyle.SvgRadioButton2;
			this.itemNoRadioButton.Properties.RadioGroupIndex = 2;
			this.m_helpProviderDialog.SetShowHelp(this.itemNoRadioButton, ((bool)(resources.GetObject("itemNoRadioButton.ShowHelp"))));
			this.itemNoRadioButton.TabStop = true;
			this.itemNoRadioButton.CheckedChanged += new System.EventHandler(this.itemNoRadioButton_CheckedChanged);
			// 
			// itemOverrideCheckBox
			// 
			resources.ApplyResources(this.itemOverrideCheckBox, "itemOverrideCheckBox");
			this.itemOverrideCheckBox.Name = "itemOverrideCheckBox";
			this.itemOverrideCheckBox.Properties.AutoWidth = true;
			this.itemOverrideCheckBox.Properties.Caption = resources.GetString("itemOverrideCheckBox.Properties.Caption");
			this.m_helpProviderDialog.SetShowHelp(this.itemOverrideCheckBox, ((bool)(resources.GetObject("itemOverrideCheckBox.ShowHelp"))));
			// 
			// itemYesRadioButton
			// 
			resources.ApplyResources(this.itemYesRadioButton, "itemYesRadioButton");
			this.itemYesRadioButton.Name = "itemYesRadioButton";
			this.itemYesRadioButton.Properties.AutoWidth = true;
			this.itemYesRadioButton.Properties.Caption = resources.GetString("itemYesRadioButton.Properties.Caption");
			this.itemYesRadioButton.Properties.CheckBoxOptions.Style = DevExpress.XtraEditors.Controls.CheckBoxStyle.SvgRadioButton2;
			this.itemYesRadioButton.Properties.RadioGroupIndex = 2;
			this.m_helpProviderDialog.SetShowHelp(this.itemYesRadioButton, ((bool)(resources.GetObject("itemYesRadioButton.ShowHelp"))));
			this.itemYesRadioButton.TabStop = true;
			this.itemYesRadioButton.CheckedChanged += new System.EventHandler(this.itemYesRadioButton_CheckedChanged);
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			this.m_helpProviderDialog.SetShowHelp(this.label3, ((bool)(resources.GetObject("label3.ShowHelp"))));
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			this.m_helpProviderDialog.SetShowHelp(this.label1, ((bool)(resources.GetObject("label1.ShowHelp"))));
			// 
			// headerLabelControl1
			// 
			resources.ApplyResources(this.headerLabelControl1, "headerLabelControl1");
			this.headerLabelControl1.Name = "headerLabelControl1";
			this.m_helpProviderDialog.SetShowHelp(this.headerLabelControl1, ((bool)(resources.GetObject("headerLabelControl1.ShowHelp"))));
			// 
			// m_coPanel
			// 
			this.m_coPanel.Controls.Add(this.coNoRadioButton);
			this.m_coPanel.Controls.Add(this.coOverrideCheckBox);
			this.m_coPanel.Controls.Add(this.coYesRadioButton);
			this.m_coPanel.Controls.Add(this.label2);
			this.m_coPanel.Controls.Add(this.headerLabelControl2);
			resources.ApplyResources(this.m_coPanel, "m_coPanel");
			this.m_coPanel.Name = "m_coPanel";
			// 
			// coNoRadioButton
			// 
			resources.ApplyResources(this.coNoRadioButton, "coNoRadioButton");
			this.coNoRadioButton.Name = "coNoRadioButton";
			this.coNoRadioButton.Properties.AutoWidth = true;
			this.coNoRadioButton.Properties.Caption = resources.GetString("coNoRadioButton.Properties.Caption");
			this.coNoRadioButton.Properties.CheckBoxOptions.Style = DevExpress.XtraEditors.Controls.CheckBoxStyle.SvgRadioButton2;
			this.coNoRadioButton.Properties.RadioGroupIndex = 3;
			this.m_helpProviderDialog.SetShowHelp(this.coNoRadioButton, ((bool)(resources.GetObject("coNoRadioButton.ShowHelp"))));
			this.coNoRadioButton.TabStop = true;
			// 
			// coOverrideCheckBox
			// 
			resources.ApplyResources(this.coOverrideCheckBox, "coOverrideCheckBox");
			this.coOverrideCheckBox.Name = "coOverrideCheckBox";
			this.coOverrideCheckBox.Properties.AutoWidth = true;
			this.coOverrideCheckBox.Properties.Caption = resources.GetString("coOverrideCheckBox.Properties.Caption");
			this.m_helpProviderDialog.SetShowHelp(this.coOverrideCheckBox, ((bool)(resources.GetObject("coOverrideCheckBox.ShowHelp"))));
			// 
			// coYesRadioButton
			// 
			resources.ApplyResources(this.coYesRadioButton, "coYesRadioButton");
			this.coYesRadioButton.Name = "coYesRadioButton";
			this.coYesRadioButton.Properties.AutoWidth = true;
			this.coYesRadioButton.Properties.Caption = resources.GetString("coYesRadioButton.Properties.Caption");
			this.coYesRadioButton.Properties.CheckBoxOptions.Style = DevExpress.XtraEditors.Controls.CheckBoxStyle.SvgRadioButton2;
			this.coYesRadioButton.Properties.RadioGroupIndex = 3;
			this.m_helpProviderDialog.SetShowHelp(this.coYesRadioButton, ((bool)(resources.GetObject("coYesRadioButton.ShowHelp"))));
			this.coYesRadioButton.TabStop = true;
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			this.m_helpProviderDialog.SetShowHelp(this.label2, ((bool)(resources.GetObject("label2.ShowHelp"))));
			// 
			// headerLabelControl2
			// 
			resources.ApplyResources(this.headerLabelControl2, "headerLabelControl2");
			this.headerLabelControl2.Name = "headerLabelControl2";
			this.m_helpProviderDialog.SetShowHelp(this.headerLabelControl2, ((bool)(resources.GetObject("headerLabelControl2.ShowHelp"))));
			// 
			// m_pictureBox1
			// 
			this.m_pictureBox1.Image = ((System.Drawing.Image)(Resource.Item_Vis_32));
			resources.ApplyResources(this.m_pictureBox1, "m_pictureBox1");
			this.m_pictureBox1.Name = "m_pictureBox1";
			this.m_pictureBox1.TabStop = false;
			// 
			// m_pictureBox2
			// 
			this.m_pictureBox2.Image = ((System.Drawing.Image)(Resource.ChangeOrder_Vis_32));
			resources.ApplyResources(this.m_pictureBox2, "m_pictureBox2");
			this.m_pictureBox2.Name = "m_pictureBox2";
			this.m_helpProviderDialog.SetShowHelp(this.m_pictureBox2, ((bool)(resources.GetObject("m_pictureBox2.ShowHelp"))));
			this.m_pictureBox2.TabStop = false;
			// 
			// EnablementSettings
			// 
			this.AcceptButton = this.closeButton;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.closeButton;
			this.Controls.Add(this.m_pictureBox2);
			this.Controls.Add(this.m_pictureBox1);
			this.Controls.Add(this.m_coPanel);
			this.Controls.Add(this.m_itemPanel);
			this.Controls.Add(this.helpButton);
			this.Controls.Add(this.closeButton);
			this.m_helpProviderDialog.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
			this.HelpKeyword = "ID_ITEM_CO_ENABLEMENT.htm";
			this.m_helpProviderDialog.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
			this.Name = "EnablementSettings";
			this.m_helpProviderDialog.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
			this.m_itemPanel.ResumeLayout(false);
			this.m_itemPanel.PerformLayout();
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.assignItemYesRadioButton.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.assignItemNoRadioButton.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.itemNoRadioButton.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.itemOverrideCheckBox.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.itemYesRadioButton.Properties)).EndInit();
			this.m_coPanel.ResumeLayout(false);
			this.m_coPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.coNoRadioButton.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.coOverrideCheckBox.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.coYesRadioButton.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_pictureBox1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_pictureBox2)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
