/*
 * A WinForms user control for choosing whether to create a DWF locally, using one checkbox instead
 * of radio buttons, with no job server choice. The constructor passes the combo and apply-to-all
 * checkbox to the base class, wires the checkbox handler and selects no-publish. The create
 * checkbox gates both the apply-to-all checkbox and the option list. The base flag
 * m_disableAndCheckPublishAll locks apply-to-all so it mirrors the create checkbox.
 */
namespace Connectivity.AutoCAD.Forms.Controls
{
	public class PublishOptionControlWithoutJobServer : AbstractPublishOptionControl
	{
		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.GroupBox groupBox2;

		private System.Windows.Forms.ComboBox m_PublishOptionListCombo;

		private System.Windows.Forms.CheckBox m_applyToAllCheckbox;

		private System.Windows.Forms.Label label1;

		private System.Windows.Forms.CheckBox m_CreateDWFCheckbox;

		public PublishOptionControlWithoutJobServer()
		{
			this.InitializeComponent();
			base.m_abstractApplyToAllCheckBox = this.m_applyToAllCheckbox;
			base.m_abstractListCombo = this.m_PublishOptionListCombo;
			this.m_CreateDWFCheckbox.CheckedChanged += this.CreateDwfCheckbox_CheckedChanged;
			base.SelectedPublishMethod = AbstractPublishOptionControl.PublishMethod.NoDwfPublish;
		}

		/// <summary>
		/// When locked, apply-to-all copies the create state and stays greyed; otherwise unchecking
		/// create clears and disables it, while checking create only enables it.
		/// </summary>
		private void CreateDwfCheckbox_CheckedChanged(object sender, System.EventArgs e)
		{
			if (this.m_disableAndCheckPublishAll)
			{
				this.m_applyToAllCheckbox.Enabled = false;
				this.m_applyToAllCheckbox.Checked = this.m_CreateDWFCheckbox.Checked;
			}
			else
			{
				this.m_applyToAllCheckbox.Enabled = this.m_CreateDWFCheckbox.Checked;
				if (!this.m_CreateDWFCheckbox.Checked)
				{
					this.m_applyToAllCheckbox.Checked = false;
				}
			}
			this.EnableListCombo();
		}

		public override AbstractPublishOptionControl.PublishMethod SelectedPublishMethod
		{
			get
			{
				if (this.m_CreateDWFCheckbox.Checked)
				{
					return AbstractPublishOptionControl.PublishMethod.LocallyCreateDwf;
				}
				// With create unchecked, its Enabled flag separates NoDwfPublish from
				// DwfPublishDisabled.
				if (this.m_CreateDWFCheckbox.Enabled)
				{
					return AbstractPublishOptionControl.PublishMethod.NoDwfPublish;
				}
				return AbstractPublishOptionControl.PublishMethod.DwfPublishDisabled;
			}
			set
			{
				bool flag = value != AbstractPublishOptionControl.PublishMethod.DwfPublishDisabled;
				this.m_CreateDWFCheckbox.Enabled = flag;
				if (value == AbstractPublishOptionControl.PublishMethod.LocallyCreateDwf)
				{
					this.m_CreateDWFCheckbox.Checked = true;
				}
				else if (value == AbstractPublishOptionControl.PublishMethod.NoDwfPublish)
				{
					this.m_CreateDWFCheckbox.Checked = false;
				}
				else
				{
					// Any other value, such as UseJobServer, throws ArgumentException after the
					// create checkbox's Enabled flag has already been changed.
					if (value != AbstractPublishOptionControl.PublishMethod.DwfPublishDisabled)
					{
						throw new System.ArgumentException();
					}
					this.m_CreateDWFCheckbox.Checked = false;
				}
				// Repeats the handler logic because CheckedChanged does not fire when the checkbox
				// already holds the requested state.
				this.m_applyToAllCheckbox.Enabled = this.m_CreateDWFCheckbox.Checked;
				if (this.m_disableAndCheckPublishAll)
				{
					this.m_applyToAllCheckbox.Enabled = false;
					this.m_applyToAllCheckbox.Checked = this.m_CreateDWFCheckbox.Checked;
				}
				this.EnableListCombo();
			}
		}

		public override bool IsApplyToAll
		{
			set
			{
				if (this.m_disableAndCheckPublishAll)
				{
					this.m_applyToAllCheckbox.Checked = this.m_CreateDWFCheckbox.Checked;
					return;
				}
				// When not locked, the value is applied as given even if create is unchecked.
				this.m_applyToAllCheckbox.Checked = value;
			}
		}

		private void EnableListCombo()
		{
			this.m_PublishOptionListCombo.Enabled = this.m_CreateDWFCheckbox.Checked;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(PublishOptionControlWithoutJobServer));
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.m_PublishOptionListCombo = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.m_applyToAllCheckbox = new System.Windows.Forms.CheckBox();
			this.m_CreateDWFCheckbox = new System.Windows.Forms.CheckBox();
			this.groupBox2.SuspendLayout();
			base.SuspendLayout();
			componentResourceManager.ApplyResources(this.groupBox2, "groupBox2");
			this.groupBox2.Controls.Add(this.m_PublishOptionListCombo);
			this.groupBox2.Controls.Add(this.label1);
			this.groupBox2.Controls.Add(this.m_applyToAllCheckbox);
			this.groupBox2.Controls.Add(this.m_CreateDWFCheckbox);
			this.groupBox2.MinimumSize = new System.Drawing.Size(308, 0);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.TabStop = false;
			this.m_PublishOptionListCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_PublishOptionListCombo.FormattingEnabled = true;
			componentResourceManager.ApplyResources(this.m_PublishOptionListCombo, "m_PublishOptionListCombo");
			this.m_PublishOptionListCombo.Name = "m_PublishOptionListCombo";
			componentResourceManager.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			componentResourceManager.ApplyResources(this.m_applyToAllCheckbox, "m_applyToAllCheckbox");
			this.m_applyToAllCheckbox.Name = "m_applyToAllCheckbox";
			this.m_applyToAllCheckbox.UseVisualStyleBackColor = true;
			componentResourceManager.ApplyResources(this.m_CreateDWFCheckbox, "m_CreateDWFCheckbox");
			this.m_CreateDWFCheckbox.Name = "m_CreateDWFCheckbox";
			this.m_CreateDWFCheckbox.UseVisualStyleBackColor = true;
			componentResourceManager.ApplyResources(this, "$this");
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.Controls.Add(this.groupBox2);
			base.Name = "PublishOptionControlWithoutJobServer";
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			base.ResumeLayout(false);
			base.PerformLayout();
		}
	}
}
