/*
 * A WinForms user control for choosing how DWF files are published: create locally, send to a job
 * server, or publish none. It also holds an apply-to-all checkbox and an option list. The
 * constructor passes the combo and checkbox to the base class, wires the radio handlers, then
 * selects no-publish. The SelectedPublishMethod setter and the radio handlers keep the checkbox
 * and combo in step with the chosen radio. The base flag m_disableAndCheckPublishAll locks the
 * checkbox.
 */
namespace Connectivity.AutoCAD.Forms.Controls
{
	public class PublishOptionControlWithJobServer : AbstractPublishOptionControl
	{
		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.GroupBox groupBox2;

		private System.Windows.Forms.ComboBox m_PublishOptionListCombo;

		private System.Windows.Forms.Label label1;

		private System.Windows.Forms.RadioButton m_localDwfPublishRadioButton;

		private System.Windows.Forms.RadioButton m_jobServerRadioButton;

		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;

		private System.Windows.Forms.RadioButton m_noDwfPublishRadioButton;

		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;

		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;

		private System.Windows.Forms.CheckBox m_applyToAllCheckbox;

		/// <summary>
		/// Raised only when the job server radio becomes checked, not when it unchecks; listeners
		/// receive this control as sender.
		/// </summary>
		public event System.EventHandler JobServerPublishEnabled;

		public PublishOptionControlWithJobServer()
		{
			this.InitializeComponent();
			base.m_abstractListCombo = this.m_PublishOptionListCombo;
			base.m_abstractApplyToAllCheckBox = this.m_applyToAllCheckbox;
			this.m_localDwfPublishRadioButton.CheckedChanged += this.localDwfPublishRadioButton_CheckedChanged;
			this.m_noDwfPublishRadioButton.CheckedChanged += this.noDwfPublishRadioButton_CheckedChanged;
			// The handlers are attached before this call, so any radio state change it causes
			// already runs the checkbox and combo logic.
			base.SelectedPublishMethod = AbstractPublishOptionControl.PublishMethod.NoDwfPublish;
		}

		private void localDwfPublishRadioButton_CheckedChanged(object sender, System.EventArgs e)
		{
			this.EnableListCombo();
		}

		/// <summary>
		/// Switching between local and job server leaves this radio unchecked and never reaches
		/// here, so apply-to-all keeps its state; only entering or leaving no-publish changes it.
		/// </summary>
		private void noDwfPublishRadioButton_CheckedChanged(object sender, System.EventArgs e)
		{
			if (this.m_noDwfPublishRadioButton.Checked)
			{
				this.m_applyToAllCheckbox.Checked = false;
				this.m_applyToAllCheckbox.Enabled = false;
				return;
			}
			if (this.m_disableAndCheckPublishAll)
			{
				this.m_applyToAllCheckbox.Enabled = false;
				this.m_applyToAllCheckbox.Checked = true;
				return;
			}
			this.m_applyToAllCheckbox.Enabled = true;
		}

		public override AbstractPublishOptionControl.PublishMethod SelectedPublishMethod
		{
			get
			{
				// When neither publishing radio is checked, the no-publish radio's Enabled flag,
				// not its Checked flag, separates NoDwfPublish from DwfPublishDisabled.
				if (this.m_localDwfPublishRadioButton.Checked)
				{
					return AbstractPublishOptionControl.PublishMethod.LocallyCreateDwf;
				}
				if (this.m_jobServerRadioButton.Checked)
				{
					return AbstractPublishOptionControl.PublishMethod.UseJobServer;
				}
				if (this.m_noDwfPublishRadioButton.Enabled)
				{
					return AbstractPublishOptionControl.PublishMethod.NoDwfPublish;
				}
				return AbstractPublishOptionControl.PublishMethod.DwfPublishDisabled;
			}
			set
			{
				// For DwfPublishDisabled all three radios are disabled and no-publish is checked,
				// which the getter reads back as DwfPublishDisabled.
				bool flag = value != AbstractPublishOptionControl.PublishMethod.DwfPublishDisabled;
				this.m_localDwfPublishRadioButton.Enabled = flag;
				this.m_jobServerRadioButton.Enabled = flag;
				this.m_noDwfPublishRadioButton.Enabled = flag;
				if (value == AbstractPublishOptionControl.PublishMethod.LocallyCreateDwf)
				{
					this.m_localDwfPublishRadioButton.Checked = true;
				}
				else if (value == AbstractPublishOptionControl.PublishMethod.UseJobServer)
				{
					this.m_jobServerRadioButton.Checked = true;
				}
				else if (value == AbstractPublishOptionControl.PublishMethod.NoDwfPublish)
				{
					this.m_noDwfPublishRadioButton.Checked = true;
				}
				else
				{
					this.m_noDwfPublishRadioButton.Checked = true;
				}
				// Repeats the handler logic because CheckedChanged fires only when a radio
				// actually changes, so re-setting the current method would otherwise leave the
				// checkbox and combo untouched.
				this.m_applyToAllCheckbox.Enabled = !this.m_noDwfPublishRadioButton.Checked;
				if (this.m_disableAndCheckPublishAll)
				{
					this.m_applyToAllCheckbox.Enabled = false;
					this.m_applyToAllCheckbox.Checked = !this.m_noDwfPublishRadioButton.Checked;
				}
				this.EnableListCombo();
			}
		}

		public override bool IsApplyToAll
		{
			set
			{
				// When locked, the passed value is ignored and the checkbox mirrors whether a DWF
				// is published; under no-publish it is forced false.
				if (this.m_disableAndCheckPublishAll)
				{
					base.m_abstractApplyToAllCheckBox.Checked = !this.m_noDwfPublishRadioButton.Checked;
					return;
				}
				if (this.m_noDwfPublishRadioButton.Checked)
				{
					base.m_abstractApplyToAllCheckBox.Checked = false;
					return;
				}
				base.m_abstractApplyToAllCheckBox.Checked = value;
			}
		}

		/// <summary>
		/// Called from the local radio's handler, which fires on both check and uncheck, so moving
		/// to job server or no-publish also disables the list.
		/// </summary>
		private void EnableListCombo()
		{
			base.m_abstractListCombo.Enabled = this.m_localDwfPublishRadioButton.Checked;
		}

		private void m_jobServerRadioButton_CheckedChanged(object sender, System.EventArgs e)
		{
			if (this.JobServerPublishEnabled != null && this.m_jobServerRadioButton.Checked)
			{
				this.JobServerPublishEnabled(this, System.EventArgs.Empty);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Places local, job server and no-publish in rows 0 to 2 of tableLayoutPanel1, with a
		/// nested panel in row 3 holding apply-to-all above the label and combo; texts and sizes
		/// come from resources.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(PublishOptionControlWithJobServer));
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
			this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
			this.label1 = new System.Windows.Forms.Label();
			this.m_PublishOptionListCombo = new System.Windows.Forms.ComboBox();
			this.m_applyToAllCheckbox = new System.Windows.Forms.CheckBox();
			this.m_localDwfPublishRadioButton = new System.Windows.Forms.RadioButton();
			this.m_noDwfPublishRadioButton = new System.Windows.Forms.RadioButton();
			this.m_jobServerRadioButton = new System.Windows.Forms.RadioButton();
			this.groupBox2.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			this.tableLayoutPanel2.SuspendLayout();
			this.tableLayoutPanel3.SuspendLayout();
			base.SuspendLayout();
			componentResourceManager.ApplyResources(this.groupBox2, "groupBox2");
			this.groupBox2.Controls.Add(this.tableLayoutPanel1);
			this.groupBox2.MinimumSize = new System.Drawing.Size(308, 0);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.TabStop = false;
			componentResourceManager.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
			this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 3);
			this.tableLayoutPanel1.Controls.Add(this.m_localDwfPublishRadioButton, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.m_noDwfPublishRadioButton, 0, 2);
			this.tableLayoutPanel1.Controls.Add(this.m_jobServerRadioButton, 0, 1);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			componentResourceManager.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
			this.tableLayoutPanel2.Controls.Add(this.tableLayoutPanel3, 1, 1);
			this.tableLayoutPanel2.Controls.Add(this.m_applyToAllCheckbox, 1, 0);
			this.tableLayoutPanel2.Name = "tableLayoutPanel2";
			componentResourceManager.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
			this.tableLayoutPanel3.Controls.Add(this.label1, 0, 0);
			this.tableLayoutPanel3.Controls.Add(this.m_PublishOptionListCombo, 1, 0);
			this.tableLayoutPanel3.Name = "tableLayoutPanel3";
			componentResourceManager.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			componentResourceManager.ApplyResources(this.m_PublishOptionListCombo, "m_PublishOptionListCombo");
			this.m_PublishOptionListCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_PublishOptionListCombo.FormattingEnabled = true;
			this.m_PublishOptionListCombo.Name = "m_PublishOptionListCombo";
			componentResourceManager.ApplyResources(this.m_applyToAllCheckbox, "m_applyToAllCheckbox");
			this.m_applyToAllCheckbox.Name = "m_applyToAllCheckbox";
			this.m_applyToAllCheckbox.UseVisualStyleBackColor = true;
			componentResourceManager.ApplyResources(this.m_localDwfPublishRadioButton, "m_localDwfPublishRadioButton");
			this.m_localDwfPublishRadioButton.Name = "m_localDwfPublishRadioButton";
			this.m_localDwfPublishRadioButton.TabStop = true;
			this.m_localDwfPublishRadioButton.UseVisualStyleBackColor = true;
			componentResourceManager.ApplyResources(this.m_noDwfPublishRadioButton, "m_noDwfPublishRadioButton");
			this.m_noDwfPublishRadioButton.Name = "m_noDwfPublishRadioButton";
			this.m_noDwfPublishRadioButton.TabStop = true;
			this.m_noDwfPublishRadioButton.UseVisualStyleBackColor = true;
			componentResourceManager.ApplyResources(this.m_jobServerRadioButton, "m_jobServerRadioButton");
			this.m_jobServerRadioButton.Name = "m_jobServerRadioButton";
			this.m_jobServerRadioButton.TabStop = true;
			this.m_jobServerRadioButton.UseVisualStyleBackColor = true;
			this.m_jobServerRadioButton.CheckedChanged += this.m_jobServerRadioButton_CheckedChanged;
			componentResourceManager.ApplyResources(this, "$this");
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.Controls.Add(this.groupBox2);
			base.MinimumSize = new System.Drawing.Size(308, 0);
			base.Name = "PublishOptionControlWithJobServer";
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.tableLayoutPanel2.ResumeLayout(false);
			this.tableLayoutPanel2.PerformLayout();
			this.tableLayoutPanel3.ResumeLayout(false);
			this.tableLayoutPanel3.PerformLayout();
			base.ResumeLayout(false);
			base.PerformLayout();
		}
	}
}
