namespace Autodesk.Vault.EdmAddIn.Revit.Controls
{
	public partial class FamilyFacetControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FamilyFacetControl));
			this.m_tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this.m_pictureBoxSearch = new System.Windows.Forms.PictureBox();
			this.m_innerPanel = new System.Windows.Forms.Panel();
			this.m_facetLabel = new System.Windows.Forms.Label();
			this.m_deleteButton = new System.Windows.Forms.Button();
			this.m_outPanel = new System.Windows.Forms.Panel();
			this.m_tableLayoutPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxSearch)).BeginInit();
			this.m_innerPanel.SuspendLayout();
			this.m_outPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_tableLayoutPanel
			// 
			resources.ApplyResources(this.m_tableLayoutPanel, "m_tableLayoutPanel");
			this.m_tableLayoutPanel.Controls.Add(this.m_pictureBoxSearch, 0, 0);
			this.m_tableLayoutPanel.Controls.Add(this.m_innerPanel, 1, 0);
			this.m_tableLayoutPanel.Controls.Add(this.m_deleteButton, 2, 0);
			this.m_tableLayoutPanel.Name = "m_tableLayoutPanel";
			// 
			// m_pictureBoxSearch
			// 
			resources.ApplyResources(this.m_pictureBoxSearch, "m_pictureBoxSearch");
			this.m_pictureBoxSearch.Name = "m_pictureBoxSearch";
			this.m_pictureBoxSearch.TabStop = false;
			// 
			// m_innerPanel
			// 
			this.m_innerPanel.Controls.Add(this.m_facetLabel);
			resources.ApplyResources(this.m_innerPanel, "m_innerPanel");
			this.m_innerPanel.Name = "m_innerPanel";
			// 
			// m_facetLabel
			// 
			resources.ApplyResources(this.m_facetLabel, "m_facetLabel");
			this.m_facetLabel.AutoEllipsis = true;
			this.m_facetLabel.Name = "m_facetLabel";
			// 
			// m_deleteButton
			// 
			resources.ApplyResources(this.m_deleteButton, "m_deleteButton");
			this.m_deleteButton.Name = "m_deleteButton";
			this.m_deleteButton.UseVisualStyleBackColor = true;
			this.m_deleteButton.Click += new System.EventHandler(this.m_deleteButton_Click);
			// 
			// m_outPanel
			// 
			this.m_outPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.m_outPanel.Controls.Add(this.m_tableLayoutPanel);
			resources.ApplyResources(this.m_outPanel, "m_outPanel");
			this.m_outPanel.Name = "m_outPanel";
			// 
			// FamilyFacetControl
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_outPanel);
			this.MaximumSize = new System.Drawing.Size(0, 25);
			this.MinimumSize = new System.Drawing.Size(0, 25);
			this.Name = "FamilyFacetControl";
			this.m_tableLayoutPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxSearch)).EndInit();
			this.m_innerPanel.ResumeLayout(false);
			this.m_outPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion
		private System.Windows.Forms.TableLayoutPanel m_tableLayoutPanel;
		private System.Windows.Forms.Panel m_innerPanel;
		private System.Windows.Forms.Label m_facetLabel;
		private System.Windows.Forms.Panel m_outPanel;
		private System.Windows.Forms.Button m_deleteButton;
        private System.Windows.Forms.PictureBox m_pictureBoxSearch;
    }
}
