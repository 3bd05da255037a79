/*
 * Wraps a ViewDetail control in a resizable dialog that shows check-in details. Callers append
 * message text, read the selected detail index and subscribe to index changes, and each of these
 * is passed straight through to the inner control. The inner control is created in
 * InitializeComponent and then prepared with InitCheckinDetails, so the constructor must run both
 * before any of these members is used.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using Connectivity.Common;
using Connectivity.Common.Windows;
using Connectivity.AutoCAD;

namespace Connectivity.AutoCAD.Forms
{
	/// <summary>
	/// Summary description for CheckInDetailDlg.
	/// </summary>
	public class CheckInDetailDlg : Connectivity.Common.CommonDialog
	{
		#region Events
		/// <summary>
		/// Has no backing field. Handlers are attached to and removed from the inner view's
		/// DetailIndexChanged, so they work only once the constructor has created CheckinDetails.
		/// </summary>
		public event EventHandler CheckinDetailIndexChanged
		{
			add { CheckinDetails.DetailIndexChanged += value; }
			remove { CheckinDetails.DetailIndexChanged -= value; }
		}
		#endregion Events
		#region Fields
        private System.Windows.Forms.Button btnContinue;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button lblOK;
		
		private ViewDetail	CheckinDetails;

        private System.ComponentModel.Container components = null;
		#endregion Fields

		#region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="CheckInDetailDlg"/> class.
        /// </summary>
        public CheckInDetailDlg()
		{
			InitializeComponent();
            // Must follow InitializeComponent, because that is where CheckinDetails is created;
            // calling it earlier would hit a null field.
            this.CheckinDetails.InitCheckinDetails();
		}

        #endregion Constructors
        #region Public Methods
        /// <summary>
        /// Method AppendMessageText
        /// </summary>
        /// <param name="txtMessage">string</param>
        public void AppendMessageText(string txtMessage)
		{
			// The text is passed unchanged to the inner view, which decides how it is shown.
			this.CheckinDetails.AppendMessageText(txtMessage);
		}
		#endregion Public Methods
		#region Windows Form Designer generated code
        /// <summary>
        /// Method Dispose
        /// </summary>
        /// <param name="disposing">bool</param>
        protected override void Dispose( bool disposing )
		{
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CheckInDetailDlg));
            this.btnContinue = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lblOK = new System.Windows.Forms.Button();
            this.CheckinDetails = new Connectivity.AutoCAD.Forms.ViewDetail();
            this.SuspendLayout();
            // 
            // btnContinue
            // 
            resources.ApplyResources(this.btnContinue, "btnContinue");
            this.btnContinue.Name = "btnContinue";
            this.m_helpProviderDialog.SetShowHelp(this.btnContinue, ((bool)(resources.GetObject("btnContinue.ShowHelp"))));
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.m_helpProviderDialog.SetShowHelp(this.btnCancel, ((bool)(resources.GetObject("btnCancel.ShowHelp"))));
            // 
            // lblOK
            // 
            resources.ApplyResources(this.lblOK, "lblOK");
            this.lblOK.Name = "lblOK";
            this.m_helpProviderDialog.SetShowHelp(this.lblOK, ((bool)(resources.GetObject("lblOK.ShowHelp"))));
            this.lblOK.Click += new System.EventHandler(this.lblOK_Click);
            // 
            // CheckinDetails
            // 
            resources.ApplyResources(this.CheckinDetails, "CheckinDetails");
            this.CheckinDetails.Name = "CheckinDetails";
            this.m_helpProviderDialog.SetShowHelp(this.CheckinDetails, ((bool)(resources.GetObject("CheckinDetails.ShowHelp"))));
            // 
            // CheckInDetailDlg
            // 
            this.AcceptButton = this.lblOK;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.CheckinDetails);
            this.Controls.Add(this.lblOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.m_helpProviderDialog.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "CheckInDetailDlg";
            this.PersistLocation = true;
            this.m_helpProviderDialog.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.ResumeLayout(false);
		}
		#endregion

		#region Private Methods
        /// <summary>
        /// Handles the Click event of the lblOK control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void lblOK_Click(object sender, System.EventArgs e)
		{
			// No DialogResult is assigned here. Because lblOK is also the AcceptButton, pressing
			// Enter ends the dialog through this same handler.
			this.Close();
		}
        #endregion Private Methods

        #region Properties
        /// <summary>
        /// Gets the index of checkin detail selected.
        /// </summary>
        /// <value>The index of checkin detail selected.</value>
        public int CheckinDetailSelectedIndex
        {
            get
            {
                // Read from the inner view on every call; nothing is cached in the dialog.
                return CheckinDetails.DetailSelectedIndex;
            }
        }
        #endregion Properties

	}
}
