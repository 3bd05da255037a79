/*
 * Shows a list of error messages in a dialog that can be collapsed or expanded. The constructor
 * keeps the caller's list, and the Load handler copies it into the list box and collapses the form
 * to its small height. The detail button then switches the height between the two constants, using
 * its own caption to tell which state the form is in. The OK button only closes the form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.Item
{
    public class ErrorEditItemNumberForm : ExplorerDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        private Button m_okButton;
        private Button m_detailButton;
        private Label m_errorInfoLabel;
        private Label m_errorReasonLabel;
        private PictureBox errorPictureBox;
        /// <summary>
        /// Strings shown in the list box. They are read only when the form loads, so the list must
        /// be non-null by then, or the foreach in the Load handler throws.
        /// </summary>
        private List<string> m_messages;
        /// <summary>
        /// Form heights for the expanded (MaxHeight) and collapsed (MinHeight) states. Only the
        /// Load handler and the detail button apply them.
        /// </summary>
        private const int MaxHeight = 312;
        private const int MinHeight = 120;

        private ListBox m_listBoxErrorMessages;

        public ErrorEditItemNumberForm(List<string> messages)
        {
            InitializeComponent();
            m_messages = messages;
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ErrorEditItemNumberForm));
            this.m_errorInfoLabel = new System.Windows.Forms.Label();
            this.m_okButton = new System.Windows.Forms.Button();
            this.m_detailButton = new System.Windows.Forms.Button();
            this.m_errorReasonLabel = new System.Windows.Forms.Label();
            this.errorPictureBox = new System.Windows.Forms.PictureBox();
            this.m_listBoxErrorMessages = new System.Windows.Forms.ListBox();
            ((System.ComponentModel.ISupportInitialize)(this.errorPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // m_errorInfoLabel
            // 
            resources.ApplyResources(this.m_errorInfoLabel, "m_errorInfoLabel");
            this.m_errorInfoLabel.Name = "m_errorInfoLabel";
            this.m_helpProviderDialog.SetShowHelp(this.m_errorInfoLabel, ((bool)(resources.GetObject("m_errorInfoLabel.ShowHelp"))));
            // 
            // m_okButton
            // 
            resources.ApplyResources(this.m_okButton, "m_okButton");
            this.m_okButton.Name = "m_okButton";
            this.m_helpProviderDialog.SetShowHelp(this.m_okButton, ((bool)(resources.GetObject("m_okButton.ShowHelp"))));
            this.m_okButton.Click += new System.EventHandler(this.m_okButton_Click);
            // 
            // m_detailButton
            // 
            resources.ApplyResources(this.m_detailButton, "m_detailButton");
            this.m_detailButton.Name = "m_detailButton";
            this.m_helpProviderDialog.SetShowHelp(this.m_detailButton, ((bool)(resources.GetObject("m_detailButton.ShowHelp"))));
            this.m_detailButton.Click += new System.EventHandler(this.m_detailButton_Click);
            // 
            // m_errorReasonLabel
            // 
            resources.ApplyResources(this.m_errorReasonLabel, "m_errorReasonLabel");
            this.m_errorReasonLabel.Name = "m_errorReasonLabel";
            this.m_helpProviderDialog.SetShowHelp(this.m_errorReasonLabel, ((bool)(resources.GetObject("m_errorReasonLabel.ShowHelp"))));
            // 
            // errorPictureBox
            // 
            resources.ApplyResources(this.errorPictureBox, "errorPictureBox");
            this.errorPictureBox.Name = "errorPictureBox";
            this.m_helpProviderDialog.SetShowHelp(this.errorPictureBox, ((bool)(resources.GetObject("errorPictureBox.ShowHelp"))));
            this.errorPictureBox.TabStop = false;
            // 
            // m_listBoxErrorMessages
            // 
            resources.ApplyResources(this.m_listBoxErrorMessages, "m_listBoxErrorMessages");
            this.m_listBoxErrorMessages.Name = "m_listBoxErrorMessages";
            this.m_listBoxErrorMessages.SelectionMode = System.Windows.Forms.SelectionMode.None;
            this.m_helpProviderDialog.SetShowHelp(this.m_listBoxErrorMessages, ((bool)(resources.GetObject("m_listBoxErrorMessages.ShowHelp"))));
            // 
            // ErrorEditItemNumberForm
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.m_listBoxErrorMessages);
            this.Controls.Add(this.m_errorReasonLabel);
            this.Controls.Add(this.errorPictureBox);
            this.Controls.Add(this.m_detailButton);
            this.Controls.Add(this.m_okButton);
            this.Controls.Add(this.m_errorInfoLabel);
            this.m_helpProviderDialog.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "ErrorEditItemNumberForm";
            this.m_helpProviderDialog.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.Load += new System.EventHandler(this.ErrorEditItemNumberForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.errorPictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region event handlers

        /// <summary>
        /// Adds the messages in list order, then collapses the form to MinHeight, whatever height
        /// the designer resources gave it.
        /// </summary>
        void ErrorEditItemNumberForm_Load(object sender, EventArgs e)
        {
            foreach (string s in m_messages)
            {
                m_listBoxErrorMessages.Items.Add(s);
            }
            this.Height = MinHeight;
        }

        private void m_okButton_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        private void m_detailButton_Click(object sender, System.EventArgs e)
        {
            // The caption doubles as the state flag. Caption A means the form is collapsed, so a
            // click expands it to 312 and shows caption B. Any other caption is treated as
            // expanded, so the form collapses to 120 and caption A is restored.
            if (m_detailButton.Text == Resource.IDS_ERROREDITITEMNUMBERFORM_DETAILBUTTONA_BUTTON_TEXT)
            {
                this.Height = MaxHeight;
                m_detailButton.Text = Resource.IDS_ERROREDITITEMNUMBERFORM_DETAILBUTTONB_BUTTON_TEXT;
            }
            else
            {
                this.Height = MinHeight;
                m_detailButton.Text = Resource.IDS_ERROREDITITEMNUMBERFORM_DETAILBUTTONA_BUTTON_TEXT;
            }
        }

        #endregion
    }
}
