/*
 * Shows a change order's message board as a tree of comments in a DevExpress tree list run by a
 * TreeListDriver, and keeps one focused comment as the current selection. Activate stores the
 * board, builds the tree and subscribes to the driver's server-filter event, which rebuilds it;
 * Deactivate unsubscribes and empties the selection. Each rebuild clears the driver and maps every
 * message ID to the node key it was given, so replies attach under their parent. It then refocuses
 * the previously focused comment by matching MessageID. Focus changes update
 * m_commentsSelectionSet and m_selectionMessage together and raise SelectedRowMessage with the
 * chosen Message.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;

using Autodesk.Connectivity.WebServices;
using Connectivity.Services.ChangeOrder;
using Connectivity.Common;
using Connectivity.Explorer;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Foundation;
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.ChangeOrderObjects.Forum;

using Connectivity.Application.VaultBase;

using Autodesk.DataManagement.Client.Framework;

using Message = Connectivity.Services.ChangeOrder.Message;


namespace Connectivity.Explorer.ChangeOrderFW
{
    public partial class COCommentsBoardControl : UserControl, IExplorerControl
    {

        #region IExplorerControl Implementation

        /// <summary>
        /// Selection container handed to the driver and exposed as both SelectionSet and
        /// SelectionProvider; the code below keeps it holding the focused comment.
        /// </summary>
        ExplorerSelectionContainer m_commentsSelectionSet = new ExplorerSelectionContainer();

        /// <summary>
        /// Default constructor
        /// </summary>
        public COCommentsBoardControl()
        {
            InitializeComponent();
            // Set before the design-mode return, so the container's default type is
            // MessageExplorerObject even in the designer, where no driver is created.
            m_commentsSelectionSet.DefaultType = typeof(MessageExplorerObject);

            // Bail if we are in design mode
            if (global::System.ComponentModel.LicenseManager.UsageMode ==
                global::System.ComponentModel.LicenseUsageMode.Designtime)
                return;

            // Runtime only: in the designer m_treeListDriver stays null, which is why HasNodes and
            // Customizer test it for null.
            m_treeListDriver = new TreeListDriver(m_treeList, "Message Board Tree");
            m_treeListDriver.SelectionSet = m_commentsSelectionSet;
            m_treeListDriver.EnableExplorerObjectMenus = false;

            //IE4520, want the ability to double-click to edit comment.
            m_treeListDriver.ExecuteDefaultCommandOnDblClk = false;

            // After each driver fill, the handler marks the focused node as selected as well.
            m_treeListDriver.PopulateComplete += new EventHandler(m_treeListDriver_PopulateComplete);
        }


        public ExplorerSelectionSet SelectionSet
        {
            get { return m_commentsSelectionSet; }
        }

        public Control Control
        {
            get { return this; }
        }

        /// <summary>
        /// Answers the callback, with false, only for a non-null selection; the tree is never
        /// changed here, and for null the callback is not called at all.
        /// </summary>
        public void SetSelection(IExplorerObject selection, SetSelectionCallback callback)
        {
            if (selection != null)
            {
                callback(false);
            }
        }

        public void Deactivate()
        {
            // Removes the handler that Activate adds. Activate and Deactivate must be paired,
            // since each Activate adds one more subscription and every extra one runs Populate
            // again on a filter change.
            this.m_treeListDriver.Customizer.ServerFilterChanged -= new GridState.ServerFilterChangedEventHandler(Customizer_ServerFilterChanged);
            m_commentsSelectionSet.Clear();
        }

        /// <summary>
        /// Return the selection provider
        /// </summary>
        public ISelectionProvider SelectionProvider
        {
            get { return m_commentsSelectionSet; }
        }

        public void Activate(IExplorerObject activatedObject)
        {
            // activatedObject is expected to be a MessageBoard: any other type gives null here,
            // and Populate then fails in BuildTree when it reads RootMessages.
            MessageBoard mb = activatedObject as MessageBoard;
            // Sets the message board and populates data
            this.MsgBoard = mb;
            Populate();
            this.m_treeListDriver.Customizer.ServerFilterChanged += new GridState.ServerFilterChangedEventHandler(Customizer_ServerFilterChanged);
        }
        #endregion


        /// <summary>
        /// Refresh and repopulate document list.  
        /// </summary>
        public override void Refresh()
        {
            Populate();
        }

        #region Customizer
        /// <summary>
        /// Get an ICustomizer for this control
        /// </summary>
        public ICustomizer Customizer
        {
            get
            {
                if (m_treeListDriver != null)
                    return m_treeListDriver.Customizer;

                return null;
            }
        }
        #endregion Customizer

        #region Command Providers

        /// <summary>
        /// Return the collection of menu commands for the popup menu
        /// </summary>
        public CommandProviderSet CommandProviders
        {
            get { return m_treeListDriver.DefaultProviderSet; }
        }

        #endregion Command Providers

        

        private Container components;
        /// <summary>
        /// Signature of SelectedRowMessage, which is raised with the focused comment's Message by
        /// Populate, the SelectionMessage setter and the focus-change handler; the composite
        /// control uses it to fill the preview.
        /// </summary>
        public delegate void GetObjecteByIDDelegate(Message msg);
        public event GetObjecteByIDDelegate SelectedRowMessage;

        TreeListDriver m_treeListDriver;
        MessageBoard m_messageBoard;
        MessageExplorerObject m_selectionMessage;
        DevExpress.XtraTreeList.TreeList m_treeList;
        private const string SERVICE_NAME = "ChangeOrderComment";
        private bool m_bEnableCommentsEdit;


        //- IExplorerControl methods
        #region "IExplorerControl methods"


        /// <summary>
        /// Gets a value indicating whether the control has any nodes on the treelist control.
        /// </summary>
        /// <value></value>
        /// <returns>Boolean value indicating whether any object ie loaded into the control.</returns>
        public bool HasNodes
        {
            get
            {
                return (m_treeListDriver != null ? m_treeListDriver.HasNodes() : false);
            }
        }

        #endregion
        //- IExplorerControl methods

        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never)]
        public MessageBoard MsgBoard
        {
            get
            {
                return m_messageBoard;
            }
            set
            {
                m_messageBoard = value;
            }
        }

        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never)]
        public Message SelectionMessage
        {
            get
            {
                // Unwraps the stored explorer object, so callers get the service-layer Message
                // rather than the wrapper.
                return (m_selectionMessage == null ? null : m_selectionMessage.Message);
            }
            set
            {
                // The message is wrapped so that SetFocusNode can compare its MessageID against
                // the objects held by tree nodes.
                m_selectionMessage = (value == null ? null : new MessageExplorerObject(value));
                if (m_treeListDriver != null)
                {
                    // A given message is looked up by MessageID and focused. With null, the
                    // comment already focused in the tree becomes the selection instead, provided
                    // the tree has any nodes.
                    if (m_selectionMessage != null) SetFocusNode();
                    //Choose last comment by default. IE4633
                    else if (m_treeListDriver.HasNodes())
                        m_selectionMessage = m_treeListDriver.GetFocusedObject() as MessageExplorerObject;

                    // Raised only when a comment ended up selected, so a null value on an empty
                    // tree notifies nobody.
                    if (SelectedRowMessage != null && m_selectionMessage != null) SelectedRowMessage(m_selectionMessage.Message);
                }
            }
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(COCommentsBoardControl));
            m_treeList = new DevExpress.XtraTreeList.TreeList();
            ((System.ComponentModel.ISupportInitialize)(this.m_treeList)).BeginInit();
            this.SuspendLayout();
            // 
            // m_treeList
            // 
            resources.ApplyResources(this.m_treeList, "m_treeList");
            this.m_treeList.Name = "m_treeList";
            this.m_treeList.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.m_treeList.OptionsView.FocusRectStyle = DevExpress.XtraTreeList.DrawFocusRectStyle.None;
            this.m_treeList.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.m_treeList_FocusedNodeChanged);
            // 
            // COCommentsBoardControl
            // 
            this.Controls.Add(this.m_treeList);
            this.Name = "COCommentsBoardControl";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.m_treeList)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Populate the DevEx treelist with the comments objects.
        /// </summary>
        public void Populate()
        {
            // Remembered before the tree is cleared, so the same comment, matched by MessageID,
            // can be refocused after the rebuild.
            MessageExplorerObject currentMessage = m_treeListDriver.GetFocusedObject() as MessageExplorerObject;
            // Failures while clearing are swallowed, so the rebuild still goes ahead.
            try
            {
                SelectionSet.Objects.Clear();

                m_treeListDriver.ClearObjects();
            }
            catch (Exception)
            {
            }        

            PropertyProvider pp = ExplorerApp.PropertyManager.GetProviderCache(typeof(MessageExplorerObject));
            // Gives the driver the property provider cached for MessageExplorerObject before any
            // objects are added.
            m_treeListDriver.SetContext(pp, null, true);

            // MsgBoard must be set first, because BuildTree reads its RootMessages.
            BuildTree();

            // Apply comes after BuildTree, so the nodes exist before the previous comment is
            // searched for in m_treeList.Nodes.
            m_treeListDriver.Apply();

            //Select messge.
            if (currentMessage != null)
            {
                // Top-level nodes are tried in order, and each subtree is searched before the next
                // one; the first node whose MessageID matches wins. If none matches, nothing is
                // refocused here.
                foreach (TreeListNode node in m_treeList.Nodes)
                {
                    if (this.SelectMessageFromNode(currentMessage.Message, node))
                        break;
                }
            }

            // Fallback when no comment has been chosen yet: take whatever the driver reports as
            // focused, which is null on an empty board.
            if (this.m_selectionMessage == null)
            {
                this.m_selectionMessage = m_treeListDriver.GetFocusedObject() as MessageExplorerObject;
                if (this.m_selectionMessage != null)
                    this.SelectionSet.Objects.Add(this.m_selectionMessage);
            }

            if (this.SelectedRowMessage != null && this.m_selectionMessage != null)
                this.SelectedRowMessage(this.m_selectionMessage.Message);
        }

        /// <summary>
        /// Search a message and select it from selected node.
        /// if not found, call recursively until found.
        /// </summary>
        /// <param name="selection">message to check</param>
        /// <param name="node">current selected node</param>
        /// <returns>true if message found</returns>
        private bool SelectMessageFromNode(Message selection, TreeListNode node)
        {
            // Assumes every node carries a MessageExplorerObject. The match is by MessageID, not
            // by reference, because BuildTree creates new wrappers on every rebuild.
            MessageExplorerObject eMessage = TreeListDriver.GetExplorerObjectFromNode(node) as MessageExplorerObject;
            if (eMessage.Message.MessageID == selection.MessageID)
            {
                // Cleared before the add, so the selection set holds only the matched comment.
                SelectionSet.Objects.Clear();
                m_selectionMessage = eMessage;
                m_treeListDriver.SetFocus(node);
                SelectionSet.Objects.Add(m_selectionMessage);
                return true;
            }
            else
            {
                // Pre-order search: a node is compared before its children, and the first true
                // from a child stops the whole walk. Example: roots A and B with reply A1 under A;
                // searching for A1 checks A, then A1, and never reaches B.
                if (node.HasChildren)
                {
                    foreach (TreeListNode cNode in node.Nodes)
                    {
                        if (this.SelectMessageFromNode(selection, cNode))
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Enable/disable modifcation of comments 
        /// </summary>
        /// <param name="bEnable"></param>
        public void EnableCommentsEdit(bool bEnable)
        {
            // Only stores the flag; Explorer object menus are switched on for either value of
            // bEnable, replacing the false set in the constructor.
            m_bEnableCommentsEdit = bEnable;
            m_treeListDriver.EnableExplorerObjectMenus = true;
        }

        /// <summary>
        /// Build the tree nodes for DevEXpress treelist.
        /// </summary>
        private void BuildTree()
        {
            // Maps each MessageID to the node key the driver returned. A message whose ParentID is
            // already mapped is attached under that node, and an unmapped ParentID gives -1, a
            // top-level node. Dictionary.Add throws if the same MessageID appears twice in the
            // board.
            Dictionary<long, long> treeNodeHashtable = new Dictionary<long, long>();
            long treeNodeParentKey = -1;
            // Example: root 10 is added with key k1 and mapped 10→k1; its reply 11 with ParentID
            // 10 is then added under k1 by AddTreeNode, before the next root is read.
            foreach (Message msg in m_messageBoard.RootMessages)
            {
                if (treeNodeHashtable.ContainsKey(msg.ParentID))
                {
                    treeNodeParentKey = (long)treeNodeHashtable[msg.ParentID];
                }
                else
                {
                    treeNodeParentKey = -1;
                }

                MessageExplorerObject msgData = new MessageExplorerObject(msg);
                // Root messages get the Add_Comment icon, while replies added in AddTreeNode get
                // the Question icon.
                long currentNodeKey = m_treeListDriver.AddObject(msgData, treeNodeParentKey, FrameworkImages.GetImageInfo(FrameworkImages.ImageIds16.Add_Comment));
                treeNodeHashtable.Add(msg.MessageID, currentNodeKey);

                AddTreeNode(msg, treeNodeHashtable);
            }
        }

        /// <summary>
        /// Depth-first over ChildMessages: each child is added and mapped before its own children,
        /// so their ParentID lookups find it. A child whose ParentID is not mapped becomes a
        /// top-level node.
        /// </summary>
        private void AddTreeNode(Message parentMsg, Dictionary<long, long> treeNodeHashtable)
        {
            foreach (Message childmsg in parentMsg.ChildMessages)
            {
                long treeNodeParentKey;
                if (treeNodeHashtable.ContainsKey(childmsg.ParentID))
                {
                    treeNodeParentKey = (long)treeNodeHashtable[childmsg.ParentID];
                }
                else
                {
                    treeNodeParentKey = -1;
                }

                MessageExplorerObject childMsgData = new MessageExplorerObject(childmsg);
                long currentNodeKey = m_treeListDriver.AddObject(childMsgData, treeNodeParentKey, FrameworkImages.GetImageInfo(FrameworkImages.ImageIds16.Question));
                treeNodeHashtable.Add(childmsg.MessageID, currentNodeKey);

                AddTreeNode(childmsg, treeNodeHashtable);
            }
        }

        //Select the same messge.
        private void SetFocusNode()
        {
            // Walks the top-level nodes in order and focuses the first whose MessageID equals
            // m_selectionMessage's, otherwise searching below it through the overload.
            // m_selectionMessage must be non-null, as it is when the SelectionMessage setter calls
            // this.
            foreach (TreeListNode node in m_treeList.Nodes)
            {
                MessageExplorerObject eMessage = TreeListDriver.GetExplorerObjectFromNode(node) as MessageExplorerObject;
                if (eMessage.Message.MessageID == m_selectionMessage.Message.MessageID)
                {
                    m_treeListDriver.SetFocus(node);
                    return;
                }
                else if (SetFocusNode(node)) //Focus logic
                    return;
            }
        }

        /// <summary>
        /// Each child's subtree is searched through the recursive call before the child itself is
        /// compared. Only a match among this node's direct children makes the method return true.
        /// </summary>
        private bool SetFocusNode(TreeListNode rootNode)
        {
            foreach (TreeListNode cNode in rootNode.Nodes)
            {
                SetFocusNode(cNode);
                MessageExplorerObject eMessage = TreeListDriver.GetExplorerObjectFromNode(cNode) as MessageExplorerObject;
                if (eMessage.Message.MessageID == m_selectionMessage.Message.MessageID)
                {
                    m_treeListDriver.SetFocus(cNode);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Event handler when focusedNode is changed in treelist.
        /// Set m_messageExplorerObject with focus, and fire 
        /// GetObjectByIdDelegate to defined method to handle txObjectByID event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_treeList_FocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
        {
            // When nothing usable is focused, m_selectionMessage becomes null but the selection
            // set and the listeners are left untouched.
            this.m_selectionMessage = this.m_treeListDriver.GetFocusedObject() as MessageExplorerObject;
            if (this.m_selectionMessage == null)
                return;

            this.SelectionSet.Objects.Clear();
            this.SelectionSet.Objects.Add(this.m_selectionMessage);

            if (this.SelectedRowMessage != null)
                this.SelectedRowMessage(this.m_selectionMessage.Message);

        }

        /// <summary>
        /// A server filter change rebuilds the whole tree; Populate refocuses the previously
        /// focused comment if it is still present.
        /// </summary>
        private void Customizer_ServerFilterChanged(GridState sender)
        {
            Populate();
        }

        /// <summary>
        /// Runs after each driver fill and adds the focused node to the tree list's Selection, so
        /// the focused row is also a selected one.
        /// </summary>
        private void m_treeListDriver_PopulateComplete(object sender, EventArgs e)
        {
            if (m_treeList.FocusedNode != null)
            {
                m_treeList.Selection.Add(m_treeList.FocusedNode);
            }
        }
    }

}
