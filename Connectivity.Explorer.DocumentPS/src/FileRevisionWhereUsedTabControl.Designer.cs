namespace Connectivity.Explorer.DocumentPS
{
	partial class FileRevisionWhereUsedTabControl
	{
		private System.ComponentModel.IContainer components;

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				Autodesk.DataManagement.Client.Framework.Forms.SkinUtils.WinFormsTheme.Instance.OnApplyTheme -= Instance_OnApplyTheme;
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FileRevisionWhereUsedTabControl));
			DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
			this.m_infoPictureBox = new System.Windows.Forms.PictureBox();
			this.m_topPanel = new System.Windows.Forms.Panel();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.m_releasedBiased = new DevExpress.XtraEditors.CheckButton();
			this.m_contentFilterCombo = new DevExpress.XtraEditors.CheckedComboBoxEdit();
			this.m_revisionSelectionControl = new RevisionSelectionDropDownControl();
			this.m_toolTip = new DevExpress.Utils.ToolTipController(this.components);
			this.m_entityWhereUsedTree = new Connectivity.Explorer.Foundation.Controls.EntityWhereUsedTree();
			((System.ComponentModel.ISupportInitialize)(this.m_infoPictureBox)).BeginInit();
			this.m_topPanel.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_contentFilterCombo.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_revisionSelectionControl.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// m_infoPictureBox
			// 
			this.m_infoPictureBox.Image = Resource.VistaInfoIcon_16;
			resources.ApplyResources(this.m_infoPictureBox, "m_infoPictureBox");
			this.m_infoPictureBox.Name = "m_infoPictureBox";
			this.m_infoPictureBox.TabStop = false;
			// 
			// m_topPanel
			// 
			this.m_topPanel.Controls.Add(this.tableLayoutPanel1);
			resources.ApplyResources(this.m_topPanel, "m_topPanel");
			this.m_topPanel.Name = "m_topPanel";
			// 
			// tableLayoutPanel1
			// 
			resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
			this.tableLayoutPanel1.Controls.Add(this.m_releasedBiased, 1, 0);
			this.tableLayoutPanel1.Controls.Add(this.m_infoPictureBox, 4, 0);
			this.tableLayoutPanel1.Controls.Add(this.m_contentFilterCombo, 2, 0);
			this.tableLayoutPanel1.Controls.Add(this.m_revisionSelectionControl, 0, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			// 
			// m_releasedBiased
			// 
			resources.ApplyResources(this.m_releasedBiased, "m_releasedBiased");
			this.m_releasedBiased.Name = "m_releasedBiased";
			this.m_releasedBiased.CheckedChanged += new System.EventHandler(this.m_releasedBiased_CheckedChanged);
			// 
			// m_contentFilterCombo
			// 
			resources.ApplyResources(this.m_contentFilterCombo, "m_contentFilterCombo");
			this.m_contentFilterCombo.EditValue = Resource.DeleteCommand_DeleteMessage_2;
			this.m_contentFilterCombo.Name = "m_contentFilterCombo";
			this.m_contentFilterCombo.Properties.AutoHeight = ((bool)(resources.GetObject("m_contentFilterCombo.Properties.AutoHeight")));
			this.m_contentFilterCombo.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.m_contentFilterCombo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton(
					((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_contentFilterCombo.Properties.Buttons"))),
					Resource.DeleteCommand_DeleteMessage_2,
					((int)(resources.GetObject("m_contentFilterCombo.Properties.Buttons1"))),
					((bool)(resources.GetObject("m_contentFilterCombo.Properties.Buttons2"))),
					((bool)(resources.GetObject("m_contentFilterCombo.Properties.Buttons3"))),
					((bool)(resources.GetObject("m_contentFilterCombo.Properties.Buttons4"))),
					((DevExpress.XtraEditors.ImageLocation)(resources.GetObject("m_contentFilterCombo.Properties.Buttons5"))),
					((System.Drawing.Image)(resources.GetObject("m_contentFilterCombo.Properties.Buttons6"))),
					new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None),
					serializableAppearanceObject1,
					Resource.DeleteCommand_DeleteMessage_2,
					null,
					null,
					((bool)(resources.GetObject("m_contentFilterCombo.Properties.Buttons7"))))});
			this.m_contentFilterCombo.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.m_contentFilterCombo.EditValueChanged += new System.EventHandler(this.m_contentFilterCombo_EditValueChanged);
			// 
			// m_revisionSelectionControl
			// 
			this.m_revisionSelectionControl.DataSource = null;
			resources.ApplyResources(this.m_revisionSelectionControl, "m_revisionSelectionControl");
			this.m_revisionSelectionControl.Name = "m_revisionSelectionControl";
			this.m_revisionSelectionControl.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_revisionSelectionControl.Properties.Buttons"))))});
			this.m_revisionSelectionControl.Properties.NullText = Resource.DeleteCommand_DeleteMessage_2;
			this.m_revisionSelectionControl.Properties.PopupFormMinSize = new System.Drawing.Size(210, 120);
			// 
			// m_entityWhereUsedTree
			// 
			resources.ApplyResources(this.m_entityWhereUsedTree, "m_entityWhereUsedTree");
			this.m_entityWhereUsedTree.Name = "m_entityWhereUsedTree";
			// 
			// FileRevisionWhereUsedTabControl
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_entityWhereUsedTree);
			this.Controls.Add(this.m_topPanel);
			this.Name = "FileRevisionWhereUsedTabControl";
			((System.ComponentModel.ISupportInitialize)(this.m_infoPictureBox)).EndInit();
			this.m_topPanel.ResumeLayout(false);
			this.tableLayoutPanel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.m_contentFilterCombo.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_revisionSelectionControl.Properties)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.PictureBox m_infoPictureBox;
		private System.Windows.Forms.Panel m_topPanel;
		private DevExpress.XtraEditors.CheckButton m_releasedBiased;
		private RevisionSelectionDropDownControl m_revisionSelectionControl;
		private DevExpress.Utils.ToolTipController m_toolTip;
		private Connectivity.Explorer.Foundation.Controls.EntityWhereUsedTree m_entityWhereUsedTree;
		private DevExpress.XtraEditors.CheckedComboBoxEdit m_contentFilterCombo;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
	}
}
