/*
 * Hosts a checkbox tree that mirrors an IModel hierarchy owned by a HierarchyViewControl. The
 * first activation builds one TreeNode per model, depth first, with each node's Tag holding its
 * model. Later activations only copy check states back in. A user check is reported through
 * OnNodeStateChanged and pushed down to descendants. Model changes raised by the owner set
 * matching nodes' check state, except while m_ignoreDataChangeEvent marks a change this control
 * started. Disabled models are greyed and refuse checks and selection, and models without a
 * checkbox have it hidden through a Win32 TVM_SETITEM message.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;


namespace Connectivity.AutoCAD.Forms
{
    public class HierarchyTreeView : NodeControl
    {
        #region Windows Generated Code
        private System.ComponentModel.IContainer components = null;
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose ( bool disposing  )
        {
            if ( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        public HierarchyTreeView ( HierarchyViewControl owner )
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // The owner must be stored before the image list is read from it, and every view of
            // the owner shares that one ImageList, so GetImageIndex results line up with the
            // tree's images.
            m_owner = owner;

            m_treeView.ImageList = m_owner.ImageList;
        }

         /// <summary>
         /// Sequential layout mirrors the native Win32 TVITEM structure, so field order and types
         /// must not change or TVM_SETITEM would read the wrong bytes.
         /// </summary>
         [StructLayout ( LayoutKind.Sequential, CharSet = CharSet.Auto )]
        public struct TVITEM
        {
            public int mask;
            public IntPtr hItem;
            public int state;
            public int stateMask;
            [MarshalAs ( UnmanagedType.LPTStr )]
            public String lpszText;
            public int cchTextMax;
            public int iImage;
            public int iSelectedImage;
            public int cChildren;
            public IntPtr lParam;
        }

        /// <summary>
        /// Bits 12 to 15 of an item's state hold its state image index, which is the checkbox image
        /// when CheckBoxes is on.
        /// </summary>
        public const int TVIS_STATEIMAGEMASK = 0xF000;
        public const int TV_FIRST = 0x1100;
        public const int TVM_SETITEM = TV_FIRST + 63;
        public const int TVIF_STATE = 0x8;

        [DllImport ( "user32.dll" )]
        private static extern IntPtr SendMessage ( IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam );

        /// <summary>
        /// Clears the node's state image so no checkbox is drawn for it. node.Handle only exists
        /// once the node is in a tree, so PopulateView adds the node before calling this.
        /// </summary>
        private void RemoveTreeNodeCheckbox ( TreeView treeView, TreeNode node )
        {
            TVITEM tvItem = new TVITEM();
            tvItem.hItem = node.Handle;
            // TVIF_STATE with TVIS_STATEIMAGEMASK limits the update to the state image bits, and
            // state 0 sets the image index to none.
            tvItem.mask = TVIF_STATE;
            tvItem.stateMask = TVIS_STATEIMAGEMASK;
            tvItem.state = 0;

            // The struct is copied to unmanaged memory because the message carries a pointer. The
            // finally block frees that memory even if sending fails.
            IntPtr lParam = Marshal.AllocHGlobal ( Marshal.SizeOf ( tvItem ) );
            try
            {
                // fDeleteOld is false because the block is freshly allocated and holds no earlier
                // structure to release.
                Marshal.StructureToPtr ( tvItem, lParam, false );

                SendMessage ( treeView.Handle, TVM_SETITEM, IntPtr.Zero, lParam );
            }
            finally
            {
                Marshal.FreeHGlobal ( lParam );
            }
        }



        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_treeView = new TreeViewEx();
            this.m_toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // m_treeView
            // 
            this.m_treeView.CheckBoxes = true;
            this.m_treeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_treeView.ImageIndex = -1;
            this.m_treeView.Location = new System.Drawing.Point(0, 0);
            this.m_treeView.Name = "m_treeView";
            this.m_treeView.SelectedImageIndex = -1;
            this.m_treeView.Size = new System.Drawing.Size(208, 192);
            this.m_treeView.TabIndex = 0;
            this.m_treeView.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.OnTreeViewAfterCheck);
            this.m_treeView.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.m_treeView_BeforeSelect);
            this.m_treeView.BeforeCheck += new System.Windows.Forms.TreeViewCancelEventHandler(this.m_treeView_BeforeCheck);
            // 
            // HierarchyTreeView
            // 
            this.Controls.Add(this.m_treeView);
            this.Name = "HierarchyTreeView";
            this.Size = new System.Drawing.Size(208, 192);
            this.Load += new System.EventHandler(this.HierarchyTreeView_Load);
            this.ResumeLayout(false);

        }
        #endregion //Windows Generated Code
        
        #region Private Members

        /// <summary>
        /// Hooks are added only at run time, so the designer never subscribes to the owner's
        /// ModelChanged event or to mouse tracking.
        /// </summary>
        private void HierarchyTreeView_Load(object sender, System.EventArgs e)
        {
            if(!DesignMode)
            {
                m_treeView.MouseMove += new MouseEventHandler(this.m_treeView_MouseMove);
                m_owner.ModelChanged += new HierarchyViewControl.ModelChangedHandlder(this.OnModelChanged);
            }
        }

        private void m_treeView_MouseMove(object sender, MouseEventArgs e)
        {
            // GetNodeAt matches anywhere on a node's row, so the Bounds check below keeps the
            // tooltip to the node's label area.
            TreeNode currentNode = m_treeView.GetNodeAt(e.X, e.Y); 
        
            if(currentNode != null && currentNode.Bounds.Contains(e.X, e.Y)) 
            {
                // Staying on the same node returns early so the tooltip is not reset on every
                // mouse move.
                if(currentNode == m_lastTreeNode)
                    return;

                m_lastTreeNode = currentNode;

                if(currentNode != null && currentNode.Tag != null && m_vhiToTooltip.Contains(currentNode.Tag))
                {
                    m_toolTip.SetToolTip( m_treeView, m_vhiToTooltip[currentNode.Tag].ToString());
                    return;
                }
            }
            else
                m_lastTreeNode = null;

            // Reached when the pointer is off any label or the node has no tooltip entry, so a
            // stale tooltip is cleared.
            m_toolTip.SetToolTip ( m_treeView, String.Empty );
        }
        
        /// <summary>
        /// Display the model in our target view rendering.
        /// </summary>
        protected override void PopulateViewModel()
        {
            // BeginUpdate/EndUpdate suppress repainting while many nodes are added or changed.
            m_treeView.BeginUpdate();

            IModel currentModel = m_owner.Model;

            // An empty tree means first activation: the whole model is built and expanded.
            // Otherwise only check states are refreshed, starting below the first root node, which
            // itself is not refreshed.
            if (m_treeView.Nodes.Count == 0)
            {
                PopulateView(currentModel, null);
                m_treeView.ExpandAll();
            }
            else
            {
                TreeNode parentNode = m_treeView.Nodes[0];
                UpdateNodes(parentNode);
            }

            m_treeView.EndUpdate();
        }

        


        #endregion Private Members

               
        public void OnTreeViewAfterCheck(object sender, TreeViewEventArgs e)
        {
            // The flag is raised before the change is reported so OnModelChanged ignores echoes of
            // this change coming back from the owner.
            m_ignoreDataChangeEvent = true;
            OnNodeStateChanged(this, new NodeStateChangedEventArgs((IModel)e.Node.Tag, e.Node.Checked));
            // Setting each descendant's Checked raises BeforeCheck and AfterCheck for it again.
            // m_treeView_BeforeCheck vetoes descendants whose model is disabled or has no
            // checkbox, so those keep their state.
            CheckAllChildNodes(e.Node);
            m_ignoreDataChangeEvent = false;
        }

        /// <summary>
        /// Returns the Tag models of all checked nodes in pre-order, parents before their children,
        /// or an empty list for an empty tree.
        /// </summary>
        public ArrayList GetSelectedItems()
        {
            ArrayList arrayList = new ArrayList();
            GetSelectedItems(m_treeView.Nodes, arrayList);
            return arrayList;
        }
        
        private void GetSelectedItems(TreeNodeCollection tnCollection, ArrayList arrayList)
        {
            if(tnCollection == null || tnCollection.Count < 1)
                return;

            foreach(TreeNode tn in tnCollection)
            {
                if(tn.Checked)
                    arrayList.Add(tn.Tag);
                GetSelectedItems(tn.Nodes, arrayList);
            }
        }

        private void CheckAllChildNodes(TreeNode node)
        {
            foreach( TreeNode tn in node.Nodes )
            {
                tn.Checked = node.Checked;
                CheckAllChildNodes( tn );
            }
        }

        /// <summary>
        /// Builds the subtree for one model. With a null parentNode the node becomes a root. Each
        /// node's Tag is its IModel, which every handler here casts back.
        /// </summary>
        private void PopulateView(IModel model, TreeNode parentNode)
        {
            TreeNode node = new TreeNode(model.DisplayName, HierarchyViewControl.GetImageIndex(model.Type), HierarchyViewControl.GetImageIndex(model.Type));
            node.Tag = model;
            node.Checked = model.Checked;

            if(parentNode == null) 
                m_treeView.Nodes.Add(node);
            else
                parentNode.Nodes.Add(node);

            // Must follow the Add above, because removing the checkbox needs the node's native
            // handle.
            if (model.HasCheckbox == false)
            {
                RemoveTreeNodeCheckbox(m_treeView, node);
            }

            if (model.Enabled == false)
            {
                node.ForeColor = NodeControl.DisabledForeColor;
                node.BackColor = NodeControl.DisabledBackColor;
            }
  
            // Let's go with a depth first traversal of the children
            IEnumerator children = model.ChildrenIterator;
            while (children.MoveNext())
            {
                IModel child = (IModel)children.Current;
                PopulateView(child, node);
            }
        }

        public override void ActivateView()
        {
            PopulateViewModel();
            base.ActivateView();
        }

        #region Event Handling (Model Changes)
        /// <summary>
        /// Syncs check marks to changed models. Setting Checked raises AfterCheck, so
        /// OnTreeViewAfterCheck reports the change and cascades it to children.
        /// </summary>
        private void OnModelChanged(IEnumerator models, EventArgs e)
        {
            //if we're initiating the change, we want to ignore it since this control updated the model
            if (m_ignoreDataChangeEvent)
                return;

            //Reselect nodes based on the list passed in.
            while (models.MoveNext())
            {
                IModel model = (IModel)models.Current;
                TreeNode node = FindTreeNode(model, m_treeView.Nodes);

                // A node is touched only when its state differs, avoiding events for models that
                // are already in step.
                if (node != null && node.Checked != model.Checked)
                {
                    node.Checked = model.Checked;
                }
            }
        }
        #endregion //Event Handling (Model Changes)


        #region Private Helper Methods
        private TreeNode FindNode(IModel model)
        {
            TreeNode node = null;
            foreach(TreeNode nodeChecked in m_treeView.Nodes)
            {
                if(model.Identifier.Equals(((IModel)nodeChecked.Tag).Identifier))
                {
                    node = nodeChecked;
                    break;
                }
            }
            return node;
        }

        /// <summary>
        /// Depth-first search by Identifier.Equals: each node is compared before its subtree, and
        /// the first match wins. Returns null when no node matches.
        /// </summary>
        private TreeNode FindTreeNode(IModel model, TreeNodeCollection collection)
        {
            TreeNode node = null;
            foreach (TreeNode tn in collection)
            {
                if (model.Identifier.Equals(((IModel)tn.Tag).Identifier))
                {
                    node = tn;
                    break;
                }
                else
                {
                    node = FindTreeNode(model, tn.Nodes);
                    if (node != null)
                        break;
                }
            }
            return node;
        }

        /// <summary>
        /// Cancelling blocks both user clicks and programmatic Checked changes on disabled nodes
        /// and nodes without a checkbox.
        /// </summary>
        private void m_treeView_BeforeCheck(object sender, System.Windows.Forms.TreeViewCancelEventArgs e)
        {
            IModel currentModel = (IModel)e.Node.Tag;
            if (currentModel.Enabled == false || currentModel.HasCheckbox == false)
            {
                e.Cancel = true;
                return;
            }
        }

        private void m_treeView_BeforeSelect(object sender, System.Windows.Forms.TreeViewCancelEventArgs e)
        {
            IModel currentModel = (IModel)e.Node.Tag;

            // Disabled nodes cannot be selected, and their disabled colours are reapplied when
            // selection is attempted.
            if (currentModel.Enabled == false)
            {
                // .. set it up so that disabled nodes are greyed-out
                e.Node.BackColor = NodeControl.DisabledBackColor;
                e.Node.ForeColor = NodeControl.DisabledForeColor;
                e.Cancel = true;
                return;
            }
        }

        /// <summary>
        /// Copies model check states onto all descendants of the given node, skipping nodes whose
        /// model has no checkbox.
        /// </summary>
        private void UpdateNodes(TreeNode node)
        {
            foreach( TreeNode tn in node.Nodes)
            {
                IModel currentModel = (IModel)tn.Tag;
                if (currentModel.HasCheckbox == true)
                    tn.Checked = currentModel.Checked;
                UpdateNodes(tn);
            }
        }

        #endregion //Private Helper Methods


        // Members
        #region Private Members
        private bool m_ignoreDataChangeEvent;
        /// <summary>
        /// Set around OnTreeViewAfterCheck so model change notifications caused by this control are
        /// ignored.
        /// </summary>
        private TreeViewEx m_treeView;
        private ToolTip m_toolTip;
        /// <summary>
        /// Last node whose label the pointer was over, or null when the pointer is off every label.
        /// </summary>
        private TreeNode m_lastTreeNode;
        private HierarchyViewControl m_owner;
        /// <summary>
        /// Tooltip text keyed by a node's Tag model and looked up by the mouse-move handler.
        /// </summary>
        private Hashtable m_vhiToTooltip = new Hashtable();
        private Hashtable m_expandedNodes = new Hashtable();
        #endregion // Private Members
    }
}
