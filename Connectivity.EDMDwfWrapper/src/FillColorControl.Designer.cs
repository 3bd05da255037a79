namespace Connectivity.EDMDwfWrapper
{
    partial class FillColorControl
    {
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FillColorControl));
            this.m_fillColorPanel = new System.Windows.Forms.TableLayoutPanel();
            this.m_colorContainer = new ColorContainer();
            this.m_noBorderBtn = new System.Windows.Forms.Button();
            this.m_noFillBtn = new System.Windows.Forms.Button();
            this.m_transparencyColorPanel = new System.Windows.Forms.TableLayoutPanel();
            this.m_transparencyLabel = new System.Windows.Forms.Label();
            this.m_fillColorPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_fillColorPanel
            // 
            resources.ApplyResources(this.m_fillColorPanel, "m_fillColorPanel");
            this.m_fillColorPanel.Controls.Add(this.m_colorContainer, 0, 2);
            this.m_fillColorPanel.Controls.Add(this.m_noBorderBtn, 0, 0);
            this.m_fillColorPanel.Controls.Add(this.m_noFillBtn, 0, 1);
            this.m_fillColorPanel.Controls.Add(this.m_transparencyColorPanel, 0, 4);
            this.m_fillColorPanel.Controls.Add(this.m_transparencyLabel, 0, 3);
            this.m_fillColorPanel.Name = "m_fillColorPanel";
            // 
            // m_colorContainer
            // 
            this.m_colorContainer.CurrentColor = System.Drawing.Color.White;
            resources.ApplyResources(this.m_colorContainer, "m_colorContainer");
            this.m_colorContainer.Name = "m_colorContainer";
            // 
            // m_noBorderBtn
            // 
            this.m_noBorderBtn.BackColor = System.Drawing.Color.LightGray;
            resources.ApplyResources(this.m_noBorderBtn, "m_noBorderBtn");
            this.m_noBorderBtn.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.m_noBorderBtn.Name = "m_noBorderBtn";
            this.m_noBorderBtn.Tag = "NOBORDER";
            this.m_noBorderBtn.UseVisualStyleBackColor = false;
            this.m_noBorderBtn.MouseLeave += new System.EventHandler(this.OnButtonMouseLeave);
            this.m_noBorderBtn.Paint += new System.Windows.Forms.PaintEventHandler(this.OnControlPaint);
            this.m_noBorderBtn.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnButtonMouseMove);
            this.m_noBorderBtn.Click += new System.EventHandler(this.OnButtonItemClick);
            // 
            // m_noFillBtn
            // 
            this.m_noFillBtn.BackColor = System.Drawing.Color.LightGray;
            resources.ApplyResources(this.m_noFillBtn, "m_noFillBtn");
            this.m_noFillBtn.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.m_noFillBtn.Name = "m_noFillBtn";
            this.m_noFillBtn.Tag = "NOFILL";
            this.m_noFillBtn.UseVisualStyleBackColor = false;
            this.m_noFillBtn.MouseLeave += new System.EventHandler(this.OnButtonMouseLeave);
            this.m_noFillBtn.Paint += new System.Windows.Forms.PaintEventHandler(this.OnControlPaint);
            this.m_noFillBtn.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnButtonMouseMove);
            this.m_noFillBtn.Click += new System.EventHandler(this.OnButtonItemClick);
            // 
            // m_transparencyColorPanel
            // 
            resources.ApplyResources(this.m_transparencyColorPanel, "m_transparencyColorPanel");
            this.m_transparencyColorPanel.Name = "m_transparencyColorPanel";
            this.m_transparencyColorPanel.CellPaint += new System.Windows.Forms.TableLayoutCellPaintEventHandler(this.m_transparencyColorPanel_CellPaint);
            // 
            // m_transparencyLabel
            // 
            resources.ApplyResources(this.m_transparencyLabel, "m_transparencyLabel");
            this.m_transparencyLabel.BackColor = System.Drawing.Color.LightGray;
            this.m_transparencyLabel.Name = "m_transparencyLabel";
            this.m_transparencyLabel.Paint += new System.Windows.Forms.PaintEventHandler(this.OnControlPaint);
            // 
            // FillColorControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_fillColorPanel);
            this.Name = "FillColorControl";
            this.m_fillColorPanel.ResumeLayout(false);
            this.m_fillColorPanel.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel m_fillColorPanel;
        private ColorContainer m_colorContainer;
        private System.Windows.Forms.Button m_noBorderBtn;
        private System.Windows.Forms.Button m_noFillBtn;
        private System.Windows.Forms.TableLayoutPanel m_transparencyColorPanel;
        private System.Windows.Forms.Label m_transparencyLabel;
    }
}
