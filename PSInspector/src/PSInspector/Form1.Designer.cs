namespace PSInspector
{
    partial class Form1
    {
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraVerticalGrid.PropertyGridControl propertyGridControl1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.propertyGridControl1 = new DevExpress.XtraVerticalGrid.PropertyGridControl();
            ((System.ComponentModel.ISupportInitialize)(this.propertyGridControl1)).BeginInit();
            this.SuspendLayout();
            // 
            // propertyGridControl1
            // 
            this.propertyGridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyGridControl1.Location = new System.Drawing.Point(0, 0);
            this.propertyGridControl1.Name = "propertyGridControl1";
            this.propertyGridControl1.OptionsFind.FindFilterColumns = "";
            this.propertyGridControl1.OptionsFind.Visibility = DevExpress.XtraVerticalGrid.FindPanelVisibility.Always;
            this.propertyGridControl1.OptionsSelectionAndFocus.MultiSelect = true;
            this.propertyGridControl1.OptionsSelectionAndFocus.MultiSelectMode = DevExpress.XtraVerticalGrid.MultiSelectMode.RecordSelect;
            this.propertyGridControl1.OptionsView.ShowRootCategories = false;
            this.propertyGridControl1.RecordWidth = 125;
            this.propertyGridControl1.RowHeaderWidth = 75;
            this.propertyGridControl1.Size = new System.Drawing.Size(484, 661);
            this.propertyGridControl1.TabIndex = 0;
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(484, 661);
            this.Controls.Add(this.propertyGridControl1);
            this.Name = "Form1";
            this.Text = "VariableInspector";
            this.Load += new System.EventHandler(this.Form1_Load);
            ((System.ComponentModel.ISupportInitialize)(this.propertyGridControl1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
