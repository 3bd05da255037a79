using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.Foundation.Controls
{
    /// <summary>
    /// The base of the uses and where-used trees: one entity at the root and, below each node, the
    /// entities related to it, loaded once; selecting a node puts its entity into the tree's
    /// selection set. Counts the direct and all related entities.
    /// </summary>
    public abstract class EntityRelationshipTree : UserControl
    {
        private readonly TreeView m_tree;

        protected EntityRelationshipTree()
        {
            m_tree = new TreeView { Dock = DockStyle.Fill, HideSelection = false };
            m_tree.AfterSelect += OnAfterSelect;
            Controls.Add(m_tree);
            CommandProviders = new CommandProviderSet();
        }

        public event EventHandler StatsChanged;

        /// <summary> Raised when related entities the user may not see were found. </summary>
        public event EventHandler CloakedEntitiesLoaded;

        public ExplorerSelectionContainer SelectionSet { get; set; }

        public IHotCellHandler HotCellHandler { get; set; }

        public bool UpdateDockedPropertiesGrid { get; set; }

        public ICustomizer Customizer { get; set; }

        public CommandProviderSet CommandProviders { get; private set; }

        /// <summary> The entity at the root; null while the tree is empty. </summary>
        public object ActiveEntity { get; private set; }

        /// <summary> The rows of the tree. </summary>
        public TreeNodeCollection Nodes
        {
            get { return m_tree.Nodes; }
        }

        protected int DirectCount { get; private set; }

        protected int TotalCount { get; private set; }

        public void ClearContents(bool keepActiveEntity)
        {
            m_tree.Nodes.Clear();
            if (!keepActiveEntity)
                ActiveEntity = null;
            DirectCount = TotalCount = 0;
            StatsChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Shows the entity with its related entities, each level read through
        /// <paramref name="related"/>; an entity already on the path is not expanded again.
        /// </summary>
        protected void Load(object entity, Func<object, IEnumerable<object>> related, Func<object, bool> isCloaked)
        {
            ClearContents(false);
            ActiveEntity = entity;
            HashSet<object> counted = new HashSet<object>();
            bool cloaked = false;
            TreeNode root = new TreeNode(Convert.ToString(entity)) { Tag = entity };
            Queue<Tuple<TreeNode, List<object>>> pending = new Queue<Tuple<TreeNode, List<object>>>();
            pending.Enqueue(Tuple.Create(root, new List<object> { entity }));
            while (pending.Count > 0)
            {
                Tuple<TreeNode, List<object>> item = pending.Dequeue();
                foreach (object child in related(item.Item1.Tag) ?? new object[0])
                {
                    if (item.Item2.Contains(child))
                        continue;
                    if (isCloaked != null && isCloaked(child))
                    {
                        cloaked = true;
                        continue;
                    }
                    TreeNode node = new TreeNode(Convert.ToString(child)) { Tag = child };
                    item.Item1.Nodes.Add(node);
                    if (item.Item1 == root)
                        DirectCount++;
                    if (counted.Add(child))
                        TotalCount++;
                    pending.Enqueue(Tuple.Create(node, new List<object>(item.Item2) { child }));
                }
            }
            m_tree.Nodes.Add(root);
            root.Expand();
            StatsChanged?.Invoke(this, EventArgs.Empty);
            if (cloaked)
                CloakedEntitiesLoaded?.Invoke(this, EventArgs.Empty);
        }

        private void OnAfterSelect(object sender, TreeViewEventArgs e)
        {
            if (SelectionSet == null)
                return;
            SelectionSet.Clear();
            if (e.Node != null && e.Node.Tag != null)
                SelectionSet.Add(e.Node.Tag, true);
        }
    }
}
