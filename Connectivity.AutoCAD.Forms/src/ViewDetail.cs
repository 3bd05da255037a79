/*
 * User control that shows check-in detail text, with a combo box to pick a detail filter and a
 * button to copy the text. The constructor adds four localized filter entries. InitCheckinDetails
 * selects the first entry. Each later change of filter clears the text and raises
 * DetailIndexChanged, so a listener can read DetailSelectedIndex and refill the box through
 * AppendMessageText.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using Connectivity.Common;

namespace Connectivity.AutoCAD.Forms
{
    public class ViewDetail :  System.Windows.Forms.UserControl
    {
        private System.Windows.Forms.Button btnCopyClipboard;
        private System.Windows.Forms.ComboBox cbxDetailFilter;
        private System.Windows.Forms.Label lblViewDetails;
        private System.Windows.Forms.RichTextBox rtbCheckinDetail;
        private System.ComponentModel.Container components = null;

        private static ResourceUtil m_resourceUtil = new ResourceUtil("Connectivity.AutoCAD.Forms.Resource", Assembly.GetExecutingAssembly());
        public ViewDetail()
        {
            // This call is required by the Windows Forms Designer.
            InitializeComponent();

            lblViewDetails.Text = m_resourceUtil.GetString("lblView");
            btnCopyClipboard.Text = m_resourceUtil.GetString("lblCopy2Clip");
            cbxDetailFilter.Items.Add(m_resourceUtil.GetString("allDetails"));
            cbxDetailFilter.Items.Add(m_resourceUtil.GetString("errOnly"));
            cbxDetailFilter.Items.Add(m_resourceUtil.GetString("warnOnly"));
            cbxDetailFilter.Items.Add(m_resourceUtil.GetString("infoOnly"));
        }

        public void InitCheckinDetails()
        {
            // Relies on the constructor having added the entries, so Items[0] exists. On a
            // DropDownList, setting Text selects the matching item, which raises
            // SelectedIndexChanged when the index changes.
            cbxDetailFilter.Text = cbxDetailFilter.Items[0].ToString();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Forms.ViewDetail));
            this.btnCopyClipboard = new System.Windows.Forms.Button();
            this.cbxDetailFilter = new System.Windows.Forms.ComboBox();
            this.lblViewDetails = new System.Windows.Forms.Label();
            this.rtbCheckinDetail = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            // 
            // btnCopyClipboard
            // 
            resources.ApplyResources(this.btnCopyClipboard, "btnCopyClipboard");
            this.btnCopyClipboard.Name = "btnCopyClipboard";
            this.btnCopyClipboard.Click += new System.EventHandler(this.btnCopyClipboard_Click);
            // 
            // cbxDetailFilter
            // 
            this.cbxDetailFilter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cbxDetailFilter, "cbxDetailFilter");
            this.cbxDetailFilter.Name = "cbxDetailFilter";
            this.cbxDetailFilter.SelectedIndexChanged += new System.EventHandler(this.cbxDetailFilter_SelectedIndexChanged);
            // 
            // lblViewDetails
            // 
            resources.ApplyResources(this.lblViewDetails, "lblViewDetails");
            this.lblViewDetails.Name = "lblViewDetails";
            // 
            // rtbCheckinDetail
            // 
            resources.ApplyResources(this.rtbCheckinDetail, "rtbCheckinDetail");
            this.rtbCheckinDetail.AutoWordSelection = true;
            this.rtbCheckinDetail.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.rtbCheckinDetail.Name = "rtbCheckinDetail";
            this.rtbCheckinDetail.ReadOnly = true;
            // 
            // ViewDetail
            // 
            this.Controls.Add(this.btnCopyClipboard);
            this.Controls.Add(this.cbxDetailFilter);
            this.Controls.Add(this.lblViewDetails);
            this.Controls.Add(this.rtbCheckinDetail);
            this.Name = "ViewDetail";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        public event EventHandler DetailIndexChanged;

        private void cbxDetailFilter_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // With no subscriber, the old text is kept even though the filter changed.
            if (DetailIndexChanged != null)
            {
                this.rtbCheckinDetail.Clear();
                DetailIndexChanged(sender, e);
            }
        }

        private void btnCopyClipboard_Click(object sender, System.EventArgs e)
        {
            // Converts the bare "\n" breaks to the platform newline, so pasted text keeps its line
            // breaks. Passing true leaves the data on the clipboard after the application exits.
            Clipboard.SetDataObject(rtbCheckinDetail.Text.Replace("\n",System.Environment.NewLine), true);
        }

        public void AppendMessageText(string txtMessage)
        {
            // Adds no line break, so the caller must include one in txtMessage.
            this.rtbCheckinDetail.AppendText(txtMessage);
        }

        /// <summary>
        /// Values run from 0 to 3 in the order the constructor added the entries, and are -1 before
        /// any entry is selected.
        /// </summary>
        public int DetailSelectedIndex
        {
            get
            {
                return cbxDetailFilter.SelectedIndex;
            }
        }
    }
}
