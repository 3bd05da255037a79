using System.ComponentModel;
using System.Windows.Forms;

namespace BulkUpload
{
    public class TopPanelControl : UserControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Label captionLabel;
        private Label infoLabel;

        #region Construction/Destruction

        public TopPanelControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Properties
        [Localizable(true)]
        public string StepCaption
        {
            get { return captionLabel.Text; }
            set { captionLabel.Text = value; }
        }

        [Localizable(true)]
        public string StepInfo
        {
            get { return infoLabel.Text; }
            set { infoLabel.Text = value; }
        }
        #endregion

        #region Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TopPanelControl));
            this.captionLabel = new System.Windows.Forms.Label();
            this.infoLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // captionLabel
            // 
            resources.ApplyResources(this.captionLabel, "captionLabel");
            this.captionLabel.ForeColor = System.Drawing.Color.Black;
            this.captionLabel.Name = "captionLabel";
            // 
            // infoLabel
            // 
            resources.ApplyResources(this.infoLabel, "infoLabel");
            this.infoLabel.ForeColor = System.Drawing.Color.Black;
            this.infoLabel.Name = "infoLabel";
            // 
            // TopPanelControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.infoLabel);
            this.Controls.Add(this.captionLabel);
            this.Name = "TopPanelControl";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
