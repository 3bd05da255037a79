namespace Connectivity.EDMDwfWrapper
{
    partial class ColorContainer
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ColorContainer));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.m_colorPanel = new System.Windows.Forms.TableLayoutPanel();
            this.m_moreColorPanel = new System.Windows.Forms.TableLayoutPanel();
            this.m_moreColorBtn1 = new System.Windows.Forms.Button();
            this.m_moreColorBtn2 = new System.Windows.Forms.Button();
            this.tableLayoutPanel1.SuspendLayout();
            this.m_moreColorPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.m_colorPanel, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.m_moreColorPanel, 0, 1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // m_colorPanel
            // 
            resources.ApplyResources(this.m_colorPanel, "m_colorPanel");
            this.m_colorPanel.Name = "m_colorPanel";
            this.m_colorPanel.CellPaint += new System.Windows.Forms.TableLayoutCellPaintEventHandler(this.m_colorPanel_CellPaint);
            // 
            // m_moreColorPanel
            // 
            resources.ApplyResources(this.m_moreColorPanel, "m_moreColorPanel");
            this.m_moreColorPanel.Controls.Add(this.m_moreColorBtn1, 0, 0);
            this.m_moreColorPanel.Controls.Add(this.m_moreColorBtn2, 1, 0);
            this.m_moreColorPanel.Name = "m_moreColorPanel";
            // 
            // m_moreColorBtn1
            // 
            this.m_moreColorBtn1.BackColor = System.Drawing.Color.LightGray;
            resources.ApplyResources(this.m_moreColorBtn1, "m_moreColorBtn1");
            this.m_moreColorBtn1.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.m_moreColorBtn1.FlatAppearance.BorderSize = 0;
            this.m_moreColorBtn1.Name = "m_moreColorBtn1";
            this.m_moreColorBtn1.UseVisualStyleBackColor = false;
            this.m_moreColorBtn1.MouseLeave += new System.EventHandler(this.OnMoreColorMouseLeave);
            this.m_moreColorBtn1.Paint += new System.Windows.Forms.PaintEventHandler(this.OnMoreColorPaint);
            this.m_moreColorBtn1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnMoreColorMousenMove);
            this.m_moreColorBtn1.Click += new System.EventHandler(this.OnMoreColorButtonClick);
            // 
            // m_moreColorBtn2
            // 
            this.m_moreColorBtn2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            resources.ApplyResources(this.m_moreColorBtn2, "m_moreColorBtn2");
            this.m_moreColorBtn2.ForeColor = System.Drawing.SystemColors.Control;
            this.m_moreColorBtn2.Name = "m_moreColorBtn2";
            this.m_moreColorBtn2.UseVisualStyleBackColor = false;
            // 
            // ColorContainer
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "ColorContainer";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.m_moreColorPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TableLayoutPanel m_colorPanel;
        private System.Windows.Forms.TableLayoutPanel m_moreColorPanel;
        private System.Windows.Forms.Button m_moreColorBtn1;
        private System.Windows.Forms.Button m_moreColorBtn2;
    }
}
