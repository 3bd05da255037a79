/*
 * A DevExpress user control for writing, replying to or viewing a message as a title, a body text
 * and a list of attached file ids. The caller sets Mode, ParentMessage, Message and FileVerList,
 * then calls Populate, which fills the title and body from the parent message and enables the
 * editors for the mode. In reply modes the quote button appends the parent's content below a
 * separator. The attach button passes the current id list to AttachedFilesDialog and takes the
 * dialog's list back on OK. Return in the title raises OnTitleTextInvoke, and focusing the body
 * clears the form's AcceptButton.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList;
using DevExpress.Utils;
using Connectivity.Services.Document;
using Connectivity.Application.VaultBase;
using Connectivity.Common.Windows;
using Connectivity.Services.ChangeOrder;
using Message = Connectivity.Services.ChangeOrder.Message;
using DevExpress.LookAndFeel;

namespace Connectivity.Explorer.ChangeOrderFW
{
    public class CommentActionControl : DevExpress.XtraEditors.XtraUserControl
    {
        private DevExpress.XtraEditors.MemoEdit m_textComment;
        private DevExpress.XtraEditors.TextEdit m_textTitle;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;

        /// <summary>
        /// Raised only when Return is pressed in the title box, with the key event's sender and
        /// arguments.
        /// </summary>
        public event TitleTextEnterInvoke OnTitleTextInvoke;

        /// <summary>
        /// These two strings make up the block that goes between the typed text and the quoted
        /// parent content.
        /// </summary>
        private const string RETURN_NEWLINE_STRING = "\r\n";
        private const string SEPARATE_STRING = "-----------------------------------------------------";

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        private Message m_message;
        private Message m_parentMessage;

        private DevExpress.XtraEditors.SimpleButton m_originalMsgButton;
        private DevExpress.XtraEditors.SimpleButton m_attachFileButton;
        /// <summary>
        /// Defaults to UNDEFINED_MODE (0), and in that mode Populate neither enables nor disables
        /// the editors.
        /// </summary>
        private OpenMode m_openmode;
        private List<Connectivity.Services.Document.FileVersion> m_fileVerList = null;

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel3;
        /// <summary>
        /// One list is shared by the ParentMessage setter, the AttachFileIds property and the
        /// attach dialog, which receives this same object.
        /// </summary>
        private List<long> m_attachFileIds = null;

        public enum OpenMode
        {
            EDIT_MODE = 1,
            READONLY_MODE = 2,
            ADD_MODE = 3,
            REPLY_MODE = 4,
            ADD_ANYTIME_MODE =5,
            REPLY_ANYTIME_MODE =6,
            UNDEFINED_MODE = 0
        }

        public delegate void TitleTextEnterInvoke(object sender, EventArgs e);

        public CommentActionControl()
        {
            InitializeComponent();

            m_attachFileIds = new List<long>();

            m_textComment.Enter += new EventHandler(this.m_textComment_Enter);

        }
        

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
        

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CommentActionControl));
            this.m_textComment = new DevExpress.XtraEditors.MemoEdit();
            this.m_textTitle = new DevExpress.XtraEditors.TextEdit();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.m_originalMsgButton = new DevExpress.XtraEditors.SimpleButton();
            this.m_attachFileButton = new DevExpress.XtraEditors.SimpleButton();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.m_textComment.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_textTitle.Properties)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_textComment
            // 
            resources.ApplyResources(this.m_textComment, "m_textComment");
            this.m_textComment.Name = "m_textComment";
            this.m_textComment.Properties.MaxLength = 3800;
            this.m_textComment.TextChanged += new System.EventHandler(this.m_textComment_TextChanged);
            // 
            // m_textTitle
            // 
            resources.ApplyResources(this.m_textTitle, "m_textTitle");
            this.m_textTitle.Name = "m_textTitle";
            this.m_textTitle.Properties.MaxLength = 128;
            this.m_textTitle.KeyDown += new System.Windows.Forms.KeyEventHandler(this.m_textTitle_KeyDown);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // m_originalMsgButton
            // 
            resources.ApplyResources(this.m_originalMsgButton, "m_originalMsgButton");
            this.m_originalMsgButton.Name = "m_originalMsgButton";
            this.m_originalMsgButton.Click += new System.EventHandler(this.m_originalMsgButton_Click);
            // 
            // m_attachFileButton
            // 
            resources.ApplyResources(this.m_attachFileButton, "m_attachFileButton");
            this.m_attachFileButton.Name = "m_attachFileButton";
            this.m_attachFileButton.Click += new System.EventHandler(this.m_attachFileButton_Click);
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel2, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.m_textComment, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.panel3, 0, 1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.m_textTitle);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.m_originalMsgButton);
            this.panel2.Controls.Add(this.m_attachFileButton);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.label2);
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Name = "panel3";
            // 
            // CommentActionControl
            // 
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "CommentActionControl";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.m_textComment.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_textTitle.Properties)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        public Message ParentMessage
        {
            get { return m_parentMessage; }
            // Adds the parent's ids to the current list instead of replacing it, so ids already
            // there stay and setting a parent twice adds its ids twice.
            set 
            { 
                m_parentMessage = value;
                if (m_parentMessage != null && m_parentMessage.AttachFileIds != null)
                {
                    foreach (long id in m_parentMessage.AttachFileIds)
                    {
                        m_attachFileIds.Add(id);
                    }
                }
            }
        }

        public Message Message
        {
            get { return m_message; }
            set { m_message = value; }
        }

        public OpenMode Mode
        {
            get { return m_openmode; }
            set { m_openmode = value; }
        }

        public TextEdit Title
        {
            get { return m_textTitle; }
        }

        public MemoEdit Comment
        {
            get { return m_textComment; }
        }

        [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<long> AttachFileIds
        {
            get { return m_attachFileIds; }
            set { m_attachFileIds = value; }
        }

        /// <summary>
        /// Write-only; the attach handler also reads the button's state to tell the dialog whether
        /// files may be added.
        /// </summary>
        public bool EnableAttachFile
        {
            set { m_attachFileButton.Enabled = value; }
        }

        [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<Connectivity.Services.Document.FileVersion> FileVerList
        {
            get { return m_fileVerList; }
            set { m_fileVerList = value; }
        }


        public void Populate()
        {
            // Disabled first so that only the reply branches below turn the quote button back on.
            m_originalMsgButton.Enabled = false;

            if (m_parentMessage != null)
            {
                if (m_openmode == OpenMode.REPLY_MODE || m_openmode == OpenMode.REPLY_ANYTIME_MODE)
                {
                    // Keeps the reply prefix from stacking: a title "X" becomes the prefix
                    // followed by "X", while a title that already starts with the prefix is copied
                    // unchanged.
                    if (!m_parentMessage.Title.StartsWith(Resource.IDS_COMMENTACTIONDIALOG_RE))
                    {
                        m_textTitle.Text = Resource.IDS_COMMENTACTIONDIALOG_RE + m_parentMessage.Title;
                    }
                    else
                    {
                        m_textTitle.Text = m_parentMessage.Title;
                    }
                }
                else
                {
                    // In edit, add and read-only modes, both the title and the body are copied
                    // from the parent.
                    m_textTitle.Text = m_parentMessage.Title;
                    m_textComment.Text = m_parentMessage.Content;
                }
            }
			// Covers every mode except READONLY_MODE and UNDEFINED_MODE.
			if (m_openmode == OpenMode.ADD_MODE || m_openmode == OpenMode.REPLY_MODE || m_openmode == OpenMode.REPLY_ANYTIME_MODE || m_openmode == OpenMode.EDIT_MODE || m_openmode == OpenMode.ADD_ANYTIME_MODE)
			{
				m_textTitle.Enabled = true;
				m_textTitle.Focus();
				m_textComment.Enabled = true;

				if (m_openmode == OpenMode.REPLY_MODE || m_openmode == OpenMode.REPLY_ANYTIME_MODE)
				{
					m_originalMsgButton.Enabled = true;
				}
			}
			else if (m_openmode == OpenMode.READONLY_MODE)
			{
				m_textTitle.Enabled = false;
				m_textComment.Enabled = false;
			}
        }

        private void m_originalMsgButton_Click(object sender, System.EventArgs e)
        {
            if (m_openmode == OpenMode.REPLY_MODE || m_openmode == OpenMode.REPLY_ANYTIME_MODE)
            {
                if (m_parentMessage != null)
                {
                    // Only the parent content's length is checked. With MaxLength 3800 and four
                    // newline characters, the content must be shorter than 3796 minus the
                    // separator's length to be quoted.
                    if (m_parentMessage.Content.Length < m_textComment.Properties.MaxLength - 
                        RETURN_NEWLINE_STRING.Length - 
                        SEPARATE_STRING.Length - 
                        RETURN_NEWLINE_STRING.Length)
                    {
                        // Existing text is kept, and the separator and the parent content follow
                        // it on new lines.
                        m_textComment.Text = m_textComment.Text + RETURN_NEWLINE_STRING +
                                            SEPARATE_STRING + RETURN_NEWLINE_STRING + m_parentMessage.Content;
                    }
                    else if (m_textComment.Text.Length == 0)
                    {
                        // Too long to quote: with nothing typed yet, the parent content is shown
                        // on its own.
                        m_textComment.Text = m_parentMessage.Content;
                    }
                    // Scrolls the memo to the caret after its text has been replaced.
                    m_textComment.ScrollToCaret();
                }
            }
            // Disabled whatever happened above, so the parent content can be quoted at most once
            // until Populate re-enables the button.
            m_originalMsgButton.Enabled = false;
        }

        private void m_attachFileButton_Click(object sender, System.EventArgs e)
        {
            // With no message set yet, a new one is made for the connection's current user so that
            // the dialog has a message to work on.
            if (m_message == null)
            {
                m_message = new Message(ConnectionManager.Instance.Connection.UserName, ConnectionManager.Instance.Connection.UserID);
            }
            // The dialog works on the control's own list object.
            m_message.AttachFileIds = this.AttachFileIds;
            AttachedFilesDialog dlg = new AttachedFilesDialog(m_message, this.Title.Text);
            dlg.SetAuxFiles(FileVerList);
            dlg.SetAuxFilesTitle(Resource.IDS_ATTACH_FROM_CO_TITLE);
            dlg.SetAuxFilesBtnText(Resource.IDS_CO_AUX_TITLE);
            dlg.EnableAddFiles(m_attachFileButton.Enabled);
            dlg.EnableMarkup(true);
            // Any failure while reading the markup folder configuration is swallowed, and the
            // dialog is shown without those settings.
            try
            {
                ChangeOrderMarkupFolderConfig folderConfig =
                    COServices.Instance.GetChangeOrderMarkupFolderConfiguration(ConnectionManager.Instance.Connection);
                dlg.SetCOMarkupFolderConfiguration(folderConfig);
                // A specific markup folder is looked up and set only for the single-folder
                // configuration.
                if (folderConfig == ChangeOrderMarkupFolderConfig.SINGLE_FOLDER)
                {
                    long folderId = COServices.Instance.GetChangeOrderMarkupFolderId(ConnectionManager.Instance.Connection);
                    dlg.SetMarkupFolder(FolderServices.Instance.GetFolder(ConnectionManager.Instance.Connection, folderId));
                }
            }
            catch (System.Exception)
            { }
            
            dlg.Populate();
            DialogResult ret = dlg.ShowDialog();
            // On OK the control takes the dialog's id list; on any other result the previous list
            // stays.
            if (ret == DialogResult.OK)
            {
                this.AttachFileIds = dlg.FileIds;
            }
        }

        private void m_textComment_TextChanged(object sender, System.EventArgs e)
        {
        }

        private void m_textTitle_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Only the Return key counts, and only when there is a subscriber.
            if (e.KeyCode == Keys.Return && OnTitleTextInvoke != null)
            {
                // The key event arguments are passed on as plain EventArgs.
                EventArgs arg = e;
                OnTitleTextInvoke(sender, arg);
            }
        }

        /// <summary>
        /// Clearing the accept button keeps Return in the multi-line body from triggering the
        /// form's default button.
        /// </summary>
        private void m_textComment_Enter(object sender, System.EventArgs e)
        {
            this.ParentForm.AcceptButton = null;
        }
    }
}
