/*
 * A confirmation dialog for check-in that lists file scan messages in an embedded ViewDetail
 * control and ends with OK or Cancel. Callers add lines through AppendMessageText, can follow
 * selection changes through FileScanDetailIndexChanged, and read the current row through
 * FileScanDetailSelectedIndex. Each of these passes straight through to the inner control.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Connectivity.Common;

namespace Connectivity.AutoCAD.Forms
{
	/// <summary>
	/// Dialog listing the details of a file scan before check-in.
	/// </summary>
	public class FileScanDetailDlg : Connectivity.Common.CommonDialog
	{
        private Label label1;
		private Button btnYes;
		private Button btnNo;
        private ViewDetail FileScanDetails;
		private Container components = null;
        private static string CheckInFolderTopic = "DLG_HELP_VAULT_CHECKIN_FOLDER";
        /// <summary>
        /// Constructor
        /// </summary>
		public FileScanDetailDlg()
		{
            InitializeComponent();
            // This must follow InitializeComponent, which is where FileScanDetails is created.
            this.FileScanDetails.InitCheckinDetails();
            this.HelpKeyword = CheckInFolderTopic;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FileScanDetailDlg));
            this.btnYes = new System.Windows.Forms.Button();
            this.btnNo = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.FileScanDetails = new ViewDetail();
            this.SuspendLayout();
            // 
            // btnYes
            // 
            resources.ApplyResources(this.btnYes, "btnYes");
            this.btnYes.Name = "btnYes";
            this.m_helpProviderDialog.SetShowHelp(this.btnYes, ((bool)(resources.GetObject("btnYes.ShowHelp"))));
            this.btnYes.Click += new System.EventHandler(this.btnYes_Click);
            // 
            // btnNo
            // 
            resources.ApplyResources(this.btnNo, "btnNo");
            this.btnNo.Name = "btnNo";
            this.m_helpProviderDialog.SetShowHelp(this.btnNo, ((bool)(resources.GetObject("btnNo.ShowHelp"))));
            this.btnNo.Click += new System.EventHandler(this.btnNo_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            this.m_helpProviderDialog.SetShowHelp(this.label1, ((bool)(resources.GetObject("label1.ShowHelp"))));
            // 
            // FileScanDetails
            // 
            resources.ApplyResources(this.FileScanDetails, "FileScanDetails");
            this.FileScanDetails.Name = "FileScanDetails";
            this.m_helpProviderDialog.SetShowHelp(this.FileScanDetails, ((bool)(resources.GetObject("FileScanDetails.ShowHelp"))));
            // 
            // FileScanDetailDlg
            // 
            this.AcceptButton = this.btnYes;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.btnNo;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnNo);
            this.Controls.Add(this.btnYes);
            this.Controls.Add(this.FileScanDetails);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.m_helpProviderDialog.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "FileScanDetailDlg";
            this.PersistLocation = true;
            this.m_helpProviderDialog.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.ResumeLayout(false);

        }
		#endregion

        // Append a new item to the list view in dialog
        public void AppendMessageText(string txtMessage)
        {
            this.FileScanDetails.AppendMessageText(txtMessage);
        }// End of AppendMessageText




        /// <summary>
        /// Handlers are attached to the inner ViewDetail control, not stored on this dialog.
        /// </summary>
        public event System.EventHandler FileScanDetailIndexChanged
        {
            add { this.FileScanDetails.DetailIndexChanged += value; }
            remove { this.FileScanDetails.DetailIndexChanged -= value; }
        }



        /// <summary>
        /// Because btnYes is the AcceptButton, pressing Enter also arrives here, and the caller
        /// sees OK.
        /// </summary>
        private void btnYes_Click(object sender, System.EventArgs e)
        {
            this.Close();
            this.DialogResult = DialogResult.OK;

        }



        /// <summary>
        /// Because btnNo is the CancelButton, pressing Escape also arrives here, and the caller
        /// sees Cancel.
        /// </summary>
        private void btnNo_Click(object sender, System.EventArgs e)
        {
            this.Close();
            this.DialogResult = DialogResult.Cancel;

        }



        /// <summary>
        /// This is read-only and reports the inner control's selection.
        /// </summary>
        public int FileScanDetailSelectedIndex
        {
            get { return this.FileScanDetails.DetailSelectedIndex; }

        }
    }// End of Class
}// End of NameSpace
