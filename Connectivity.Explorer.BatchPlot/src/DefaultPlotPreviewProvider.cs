/*
 * Shows a thumbnail preview of a plot page inside a user control. Assigning Page stores the page
 * and, when it is not null, calls the explicit Refresh. Refresh reads the page's thumbnail through
 * a VaultPage cast, shrinks it to the picture box size and displays it. Close clears the image and
 * the page and hides the label, so a later Refresh does nothing until a new page is set.
 */
using System.Windows.Forms;
using Connectivity.Common.BatchPlot;
using System.Drawing;
namespace Connectivity.Explorer.BatchPlot
{
    public class DefaultPlotPreviewProvider : System.Windows.Forms.UserControl, IPlotPreviewProvider
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.PictureBox m_previewPictureBox;
        private System.Windows.Forms.Label m_thumbnailLabel;

        public DefaultPlotPreviewProvider()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }


        void IPlotPreviewProvider.Refresh()
        {
            if (m_page == null)
                return;

            Image image = (m_page as VaultPage).Thumbnail;

            // A null thumbnail skips resizing and is assigned as is, which empties the picture
            // box.
            if (image != null)
                UIUtil.AdjustThumbnailSize(ref image, m_previewPictureBox.Width, m_previewPictureBox.Height);
            
            m_previewPictureBox.Image = image;
            // The label's visibility follows the box's image, so the label appears only when the
            // page had no thumbnail.
            m_thumbnailLabel.Visible = m_previewPictureBox.Image == null;
        }

        [System.ComponentModel.Browsable(false)]
        public Page Page
        {
            get { return m_page; }
            set
            {
                m_page = value;
                // Setting null only clears the field; the earlier image stays on screen until
                // Close runs or another page is set.
                if (m_page != null)
                    ((IPlotPreviewProvider)this).Refresh();
            }
        }

      
        public void Close()
        {
            this.m_previewPictureBox.Image = null;
            this.m_page = null;
            this.m_thumbnailLabel.Visible = false;
        }

        public string Title
        {
            get { return Properties.Resources.DefaultPreviewTitle; }
        }

        #region IPlotPreviewProvider implementation

        /// <summary>
        /// Gives callers this control itself as the UI to host.
        /// </summary>
        UserControl IPlotPreviewProvider.Control
        {
            get { return this; }
        }
        #endregion


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (null != components)
                {
                    components.Dispose();
                }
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DefaultPlotPreviewProvider));
            this.m_thumbnailLabel = new System.Windows.Forms.Label();
            this.m_previewPictureBox = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.m_previewPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // m_thumbnailLabel
            // 
            resources.ApplyResources(this.m_thumbnailLabel, "m_thumbnailLabel");
            this.m_thumbnailLabel.Name = "m_thumbnailLabel";
            // 
            // m_previewPictureBox
            // 
            this.m_previewPictureBox.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.m_previewPictureBox, "m_previewPictureBox");
            this.m_previewPictureBox.Name = "m_previewPictureBox";
            this.m_previewPictureBox.TabStop = false;
            // 
            // DefaultPlotPreviewProvider
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_thumbnailLabel);
            this.Controls.Add(this.m_previewPictureBox);
            this.Name = "DefaultPlotPreviewProvider";
            ((System.ComponentModel.ISupportInitialize)(this.m_previewPictureBox)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private Page m_page; //plottable page
    }
}
