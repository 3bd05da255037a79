/*
 * Combines the comments tree (COCommentsBoardControl) and a read-only preview
 * (COCommentsPreviewControl) in a split container, with a button for adding comments to the
 * current change order. The board's SelectedRowMessage event copies the chosen Message into the
 * preview and refreshes it. Populate hands MsgBoard to the tree only on the first call after
 * construction or Clear, or while the board reports IsDirty. AddComment creates the message on the
 * change order's board, marks that board dirty and repopulates; CommentsHaveSaved clears the flag
 * again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraTreeList;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo; 

using Autodesk.Connectivity.WebServices;
using Connectivity.Services.ChangeOrder;
using Connectivity.Explorer.ChangeOrderObjects;
using Connectivity.Explorer.ChangeOrderObjects.Forum;
using Connectivity.Application.VaultBase;

using Autodesk.DataManagement.Client.Framework;

using Connectivity.Explorer.Framework;
using Connectivity.Explorer.ChangeOrderFW;
using Connectivity.Explorer.Document;

using Message = Connectivity.Services.ChangeOrder.Message;
using ChangeOrder = Connectivity.Services.ChangeOrder.ChangeOrder;


namespace Connectivity.Explorer.ChangeOrderFW
{
    public partial class COCommentsControl : UserControl
    {
        private ComponentMode m_mode;

        public COCommentsControl()
        {
            InitializeComponent();

            // Bail if we are in design mode
            if (global::System.ComponentModel.LicenseManager.UsageMode ==
                global::System.ComponentModel.LicenseUsageMode.Designtime)
                return;

            // Runs only outside the designer, where the board control has a driver to configure.
            m_coCommentsBoardControl.EnableCommentsEdit(false);
            
        }

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components;
        private COCommentsPreviewControl m_coCommentsPreviewControl;
        private COCommentsBoardControl m_coCommentsBoardControl;
        private Connectivity.Services.ChangeOrder.MessageBoard m_messageBoard;
        private ChangeOrder m_chgOrder;
        private bool m_initialized;
        private SimpleButton m_addCommentButton;
        private bool m_bEnableCommentsEdit;
        private System.Windows.Forms.SplitContainer splitContainer1;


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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(COCommentsControl));
            this.m_addCommentButton = new DevExpress.XtraEditors.SimpleButton();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.m_coCommentsBoardControl = new Connectivity.Explorer.ChangeOrderFW.COCommentsBoardControl();
            this.m_coCommentsPreviewControl = new Connectivity.Explorer.ChangeOrderFW.COCommentsPreviewControl();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_addCommentButton
            // 
            resources.ApplyResources(this.m_addCommentButton, "m_addCommentButton");
            this.m_addCommentButton.Name = "m_addCommentButton";
            this.m_addCommentButton.Click += new System.EventHandler(this.m_addCommentButton_Click);
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.m_coCommentsBoardControl);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.m_coCommentsPreviewControl);
            // 
            // m_coCommentsBoardControl
            // 
            resources.ApplyResources(this.m_coCommentsBoardControl, "m_coCommentsBoardControl");
            this.m_coCommentsBoardControl.MsgBoard = null;
            this.m_coCommentsBoardControl.Name = "m_coCommentsBoardControl";
            this.m_coCommentsBoardControl.SelectionMessage = null;
            this.m_coCommentsBoardControl.SelectedRowMessage += new Connectivity.Explorer.ChangeOrderFW.COCommentsBoardControl.GetObjecteByIDDelegate(this.m_coCommentsBoardControl_SelectedRowMessage);
            // 
            // m_coCommentsPreviewControl
            // 
            resources.ApplyResources(this.m_coCommentsPreviewControl, "m_coCommentsPreviewControl");
            this.m_coCommentsPreviewControl.Message = null;
            this.m_coCommentsPreviewControl.Name = "m_coCommentsPreviewControl";
            // 
            // COCommentsControl
            // 
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.m_addCommentButton);
            this.Name = "COCommentsControl";
            resources.ApplyResources(this, "$this");
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
 
        #endregion

        public COCommentsBoardControl MessageBoardControl
        {
            get { return m_coCommentsBoardControl; }
        }

        /// <summary>
        /// Gets an ICustomizer for this control
        /// </summary>
        /// <value></value>
        public ICustomizer Customizer
        {
            get { return m_coCommentsBoardControl.Customizer; }
        }

        /// <summary>
        /// Gets a CommandProviderSet instance which can be used to add command providers
        /// </summary>
        /// <value></value>
        public Connectivity.Explorer.Framework.CommandProviderSet DefaultProviderSet
        {
            get { return m_coCommentsBoardControl.CommandProviders; }
        }

        public MessageBoard MsgBoard
        {
            get { return m_messageBoard; }
            set { m_messageBoard = value; }
        }

        public ChangeOrder ChangeOrder
        {
            set { m_chgOrder = value; }
        }


        public bool IsDirty
        {
            get 
            {
                // False when no change order is set or it returns no board for the current
                // connection; otherwise this is the board's own IsDirty.
                return (m_chgOrder == null || m_chgOrder.MsgBoard(ConnectionManager.Instance.Connection) == null ? false : m_chgOrder.MsgBoard(ConnectionManager.Instance.Connection).IsDirty);
            }
        }

        public bool CanEdit
        {
            get { return m_bEnableCommentsEdit; }
        }

        public ComponentMode Mode
        {
            get { return m_mode; }
            set { m_mode = value; }
        }

        public void EnableCommentsEdit(bool bEnable)
        {
            m_bEnableCommentsEdit = bEnable;
            m_coCommentsBoardControl.EnableCommentsEdit(bEnable);
        }

        public void EnableAddButton(bool bEnable)
        {
            this.m_addCommentButton.Enabled = bEnable;
        }

        public void Populate()
        {
            // The first call, or the first after Clear, always rebuilds; later calls rebuild only
            // while m_messageBoard.IsDirty is true. MsgBoard must be set before the first call or
            // the tree build fails, and it must be non-null whenever m_initialized is true, since
            // IsDirty is read then.
            if (!m_initialized || m_messageBoard.IsDirty)
            {
                m_initialized = true;

                this.m_coCommentsBoardControl.MsgBoard = m_messageBoard;
                this.m_coCommentsBoardControl.Populate();
            }

            PerformanceLoggingUtil.LogPerformanceMessage("COCommentsControl_Populate_Finished");
        }

        public void Clear()
        {
            // Forces the next Populate to rebuild even when the board is not dirty.
            m_initialized = false;
        }

        //set IsDirty false after save comments
        public void CommentsHaveSaved()
        {
            // Clears the dirty flag on the board the change order returns. That stops Populate's
            // repeated rebuilds when it is the same board as MsgBoard.
            if (m_chgOrder != null && m_chgOrder.MsgBoard(ConnectionManager.Instance.Connection) != null)
                m_chgOrder.MsgBoard(ConnectionManager.Instance.Connection).IsDirty = false;
        }

        private void m_coCommentsBoardControl_SelectedRowMessage(Message msg)
        {
            // The preview's text changes only through Populate; setting Message alone leaves the
            // old content shown.
            this.m_coCommentsPreviewControl.Message = msg;
            this.m_coCommentsPreviewControl.Populate();
        }

        /// <summary>
        /// add command for add button
        /// </summary>
        internal void AddComment()
        {
            string title = Resource.IDS_ADD_COMMENT_TEXT;
            CommentActionDialog dlg = new CommentActionDialog(title, string.Empty, string.Empty);
            dlg.Mode = CommentActionControl.OpenMode.ADD_ANYTIME_MODE;

            // Without a change order the dialog is not shown and nothing changes.
            if (m_chgOrder != null)
            {
                dlg.SetChangeOrderInformation(this.m_chgOrder, string.Empty, true);
                dlg.FileVerList = this.m_chgOrder.AttachedFileVerList(ConnectionManager.Instance.Connection);
                dlg.ShowDialog();
                if (dlg.DialogResult == DialogResult.OK)
                {
                    //Creator ID Property for Comments 
                    //Else a new comment has no user name
                    dlg.Message.CreateUserID = ConnectionManager.Instance.Connection.UserID;
                    dlg.Message.CreateUser = ConnectionManager.Instance.Connection.UserName;
                    //Update to match state on message creation
                    dlg.Message.State = m_chgOrder.StateDisplayName;

                    List<Message> messagesList = new List<Message>();

                    messagesList.Add(dlg.Message);
                    // The message is created on the board the change order returns for the
                    // connection, and that board is flagged dirty. Once m_initialized is true,
                    // Populate below rebuilds only if m_messageBoard reports IsDirty, so it must
                    // be this same board.
                    m_chgOrder.MsgBoard(ConnectionManager.Instance.Connection).CreateMessage(dlg.Message);
                    m_chgOrder.MsgBoard(ConnectionManager.Instance.Connection).IsDirty = true;

                    // An email is attached only if the dialog produced one.
                    if (dlg.MessageEmail != null)
                        m_chgOrder.MsgBoard(ConnectionManager.Instance.Connection).AddMessageEmail(dlg.MessageEmail);

                    Populate();
                }
            }
        }

        private void m_addCommentButton_Click(object sender, EventArgs e)
        {
            this.AddComment();
        }
    }
}
