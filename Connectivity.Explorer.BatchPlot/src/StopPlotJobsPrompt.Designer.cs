namespace Connectivity.Explorer.BatchPlot
{
	partial class StopPlotJobsPrompt
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.RadioButton m_stopActiveJobRadioButton;
		private System.Windows.Forms.RadioButton m_stopAllJobsRadioButton;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StopPlotJobsPrompt));
			this.m_stopActiveJobRadioButton = new System.Windows.Forms.RadioButton();
			this.m_stopAllJobsRadioButton = new System.Windows.Forms.RadioButton();
			this.SuspendLayout();
			// 
			// m_stopActiveJobRadioButton
			// 
			this.m_stopActiveJobRadioButton.Checked = true;
			resources.ApplyResources(this.m_stopActiveJobRadioButton, "m_stopActiveJobRadioButton");
			this.m_stopActiveJobRadioButton.Name = "m_stopActiveJobRadioButton";
			this.m_stopActiveJobRadioButton.TabStop = true;
			this.m_stopActiveJobRadioButton.UseVisualStyleBackColor = true;
			// 
			// m_stopAllJobsRadioButton
			// 
			resources.ApplyResources(this.m_stopAllJobsRadioButton, "m_stopAllJobsRadioButton");
			this.m_stopAllJobsRadioButton.Name = "m_stopAllJobsRadioButton";
			this.m_stopAllJobsRadioButton.UseVisualStyleBackColor = true;
			// 
			// StopPlotJobsPrompt
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_stopAllJobsRadioButton);
			this.Controls.Add(this.m_stopActiveJobRadioButton);
			this.Name = "StopPlotJobsPrompt";
			this.ResumeLayout(false);
		}

		#endregion
	}
}
