using System.Collections;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;

namespace Connectivity.Explorer.Framework
{
    /// <summary>
    /// A navigation tree: the root node comes from a tree-node provider, children load when a node
    /// is expanded, and the focused node's contents open in the main window; a right-click shows
    /// the context menu registered for the focused node's object.
    /// </summary>
    public class ExplorerTreeView : TreeList, IExplorerControl, ISelectionProvider
    {
        private readonly ITreenodeProvider m_provider;

        public ExplorerTreeView(ITreenodeProvider provider)
        {
            m_provider = provider;
            BeforeExpand += OnBeforeExpand;
            FocusedNodeChanged += OnFocusedNodeChanged;
            FocusedNodeChanged += (s, e) => SelectionChanged?.Invoke(this, System.EventArgs.Empty);
            MouseUp += OnMouseUp;
        }

        public event System.EventHandler SelectionChanged;

        System.Windows.Forms.Control ActiveControlObject.Control
        {
            get { return this; }
        }

        ISelectionProvider IExplorerControl.SelectionProvider
        {
            get { return this; }
        }

        /// <summary> The tree has no view settings of its own. </summary>
        ICustomizer ActiveControlObject.Customizer
        {
            get { return null; }
        }

        CommandProviderSet ActiveControlObject.CommandProviders
        {
            get { return new CommandProviderSet(); }
        }

        /// <summary> Focuses the child of the focused node that is the object. </summary>
        public void SetSelection(IExplorerObject selection, SetSelectionCallback callback)
        {
            bool found = SelectChild(selection);
            if (callback != null)
                callback(found);
        }

        /// <summary> When true the focused node's properties show in the main window's detail tabs. </summary>
        public bool ShowPropertiesForSelection { get; set; }

        public ExplorerSelectionSet SelectionSet
        {
            get
            {
                ArrayList objects = new ArrayList();
                if (FocusedNode != null)
                    objects.Add(FocusedNode.Tag);
                return new ExplorerSelectionSet(objects);
            }
        }

        public void Activate(IExplorerObject activatedObject)
        {
            Reload();
        }

        public void Deactivate()
        {
        }

        void IExplorerControl.Refresh()
        {
            Reload();
        }

        /// <summary> Shows the provider's root node, focused, or nothing when it has none. </summary>
        public void Reload()
        {
            ClearNodes();
            IExplorerTreenode root = m_provider == null ? null : m_provider.GetRootnode();
            if (root != null)
                FocusedNode = AddNode(root, null);
        }

        /// <summary> Focuses the child of the focused node that equals the object; false when there is none. </summary>
        public bool SelectChild(IExplorerObject explorerObject)
        {
            TreeListNode parent = FocusedNode;
            if (parent == null)
                return false;
            parent.Expanded = true;
            foreach (TreeListNode child in parent.Nodes)
            {
                if (explorerObject.Equals(child.Tag))
                {
                    FocusedNode = child;
                    return true;
                }
            }
            return false;
        }

        private TreeListNode AddNode(IExplorerTreenode treenode, TreeListNode parent)
        {
            TreeListNode node = AppendNode(treenode.DisplayName, parent);
            node.Tag = treenode;
            node.HasChildren = treenode.HasChildren;
            return node;
        }

        private void OnBeforeExpand(object sender, BeforeExpandEventArgs e)
        {
            // The children load at the first expand; the tree raises BeforeExpand at each one.
            if (e.Node.Nodes.Count > 0)
                return;
            foreach (IExplorerTreenode child in ((IExplorerTreenode)e.Node.Tag).GetChildren())
                AddNode(child, e.Node);
        }

        /// <summary> On a right-click, shows the context menu that the plug-ins registered for the type of the focused node's object (as the grids do for their selection). </summary>
        private void OnMouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            IExplorerObject selected = FocusedNode == null ? null : FocusedNode.Tag as IExplorerObject;
            if (e.Button != System.Windows.Forms.MouseButtons.Right || selected == null || Connectivity.Common.CommonApp.Instance == null)
                return;
            System.Collections.Generic.IList<ExplorerContextMenu> menus = Connectivity.Common.CommonApp.Instance.ContextManager.GetDefaultConfiguration<ExplorerContextMenu>(selected.GetType());
            if (menus != null && menus.Count > 0)
                menus[0].ShowPopup(System.Windows.Forms.Cursor.Position, SelectionSet, selected);
        }

        private void OnFocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            ExplorerForm form = ExplorerApp.Application == null ? null : ExplorerApp.Application.ExplorerForm;
            // Only a tree on screen drives the main view: the trees of the navigation pane's other
            // groups (not shown: without a handle, or out of the window once shown) are reloaded too and must not change it.
            if (form == null || !IsHandleCreated || FindForm() != form)
                return;
            IExplorerObject current = e.Node == null ? null : (IExplorerObject)e.Node.Tag;
            form.Navigate(current, this);
            if (ShowPropertiesForSelection)
                form.ShowDetails(SelectionSet);
        }
    }
}
