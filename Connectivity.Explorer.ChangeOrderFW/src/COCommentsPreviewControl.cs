/*
 * Displays the content of one comment Message in a read-only memo editor. The Message property
 * only stores the message. Populate copies its Content into the editor, or clears the editor when
 * no message is set, so callers such as COCommentsControl's selection handler set Message and then
 * call Populate.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.Data;
using DevExpress.XtraBars;

using Autodesk.Connectivity.WebServices;
using Connectivity.Services.ChangeOrder;

using Autodesk.DataManagement.Client.Framework;


using Connectivity.Application.VaultBase;

using Message = Connectivity.Services.ChangeOrder.Message;

namespace Connectivity.Explorer.ChangeOrderFW
{
    /// <summary>
    /// Add comment in preview control
    /// </summary>
    public partial class COCommentsPreviewControl : UserControl
    {
        const int InitialDelay = 1000;
        const int AutoPopDelay = 5000;
        const int ReshowDelay = 300; 

        private const int MaxLengthConst = 50;
        private const int MaxFieldCount = 10;
        private Container components;
        private Message m_message;
        private System.Windows.Forms.ToolTip tooltipTitle = new System.Windows.Forms.ToolTip();
        private System.Windows.Forms.ToolTip tooltipAuthor = new System.Windows.Forms.ToolTip();
        private System.Windows.Forms.ToolTip tooltipStatus = new System.Windows.Forms.ToolTip();
        private System.Windows.Forms.ToolTip tooltipDate = new System.Windows.Forms.ToolTip();
        private DevExpress.XtraEditors.MemoEdit m_textComment;

        /// <summary>
        /// Constructor
        /// </summary>
        public COCommentsPreviewControl()
        {
            InitializeComponent();

            // ConfigureUI runs when the control loads, not in the constructor.
            this.Load += new System.EventHandler(COCommentsPreviewControl_Load);
        }

        private void COCommentsPreviewControl_Load(object sender, System.EventArgs e)
        {
            this.ConfigureUI();
        }

        public Message Message
        {
            get { return m_message; }
            // Setting Message does not refresh the editor; Populate must be called afterwards.
            set { m_message = value; }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(COCommentsPreviewControl));
            this.m_textComment = new DevExpress.XtraEditors.MemoEdit();
            this.SuspendLayout();
            // 
            // m_textComment
            // 
            resources.ApplyResources(this.m_textComment, "m_textComment");
            this.m_textComment.Name = "m_textComment";
            this.m_textComment.ReadOnly = true;
            // 
            // COCommentsPreviewControl
            // 
            this.Controls.Add(this.m_textComment);
            this.Name = "COCommentsPreviewControl";
            resources.ApplyResources(this, "$this");
            this.SizeChanged += new System.EventHandler(this.COCommentsPreviewControl_SizeChanged);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        /// <summary>
        /// Populate the group box with comment info.
        /// </summary>
        public void Populate()
        {
            // A null message gives empty text rather than keeping the previous comment's content
            // on screen.
            if (m_message != null)
            {
                this.m_textComment.Text = m_message.Content;
            }
            else
            {
                this.m_textComment.Text = string.Empty;
            }
        }

        private void ConfigureUI()
        {
        }

        /// <summary>
        /// Event handler for when our dialog size changes.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void COCommentsPreviewControl_SizeChanged(object sender, System.EventArgs e)
        {
            if (global::System.ComponentModel.LicenseManager.UsageMode == 
                global::System.ComponentModel.LicenseUsageMode.Designtime) 
                return;
        }
    }
}
