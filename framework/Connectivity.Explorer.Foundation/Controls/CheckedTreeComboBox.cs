using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;

namespace Connectivity.Explorer.Foundation.Controls
{
    /// <summary>
    /// A combo box whose drop-down is a tree with check boxes (such as entity classes with their
    /// categories); its text sums up what is checked.
    /// </summary>
    public class CheckedTreeComboBox : PopupContainerEdit
    {
        /// <summary> What a click on a parent node does to its children. </summary>
        public enum EParentClickAction
        {
            None,
            CheckChildren,
            EXPAND_NODE,
            /// <summary> A click on a parent checks or unchecks its children only. </summary>
            OnlyCheckChildItems,
        }

        /// <summary> How the text sums up the checked nodes. </summary>
        public enum ESummaryText
        {
            CheckedItems,
            CheckedCount,
            /// <summary> The number of checked nodes. </summary>
            Count,
            /// <summary> The checked items, the drop-down as wide as the box. </summary>
            MatchPopupWidth,
        }

        private readonly TreeList m_tree = new TreeList();
        private readonly HashSet<TreeListNode> m_disabledNodes = new HashSet<TreeListNode>();

        public CheckedTreeComboBox()
        {
            m_tree.AfterCheckNode += (sender, e) =>
            {
                if (CheckStateChanged != null)
                    CheckStateChanged(this, e);
                UpdateText();
            };
        }

        /// <summary> Raised after a node of the drop-down tree is checked or unchecked. </summary>
        public event System.EventHandler<NodeEventArgs> CheckStateChanged;

        /// <summary> The drop-down tree. </summary>
        public TreeList TreeView
        {
            get { return m_tree; }
        }

        public EParentClickAction ParentClickAction { get; set; }

        public ESummaryText SummaryTextStyle { get; set; }

        /// <summary> When set, a node whose text a checked node already has is left out of the text. </summary>
        public bool FilterDuplicates { get; set; }

        /// <summary> When set, checking a child checks its parent. </summary>
        public bool ChildRequiresParent { get; set; }

        /// <summary> The top nodes of the tree. </summary>
        public TreeListNodes Nodes
        {
            get { return m_tree.Nodes; }
        }

        /// <summary> Adds an unchecked top node without a tag. </summary>
        public TreeListNode AppendNode(string text)
        {
            return AppendNode(text, null, false, null);
        }

        /// <summary> Enables or disables a node (and, when recursive, its children) for checking. </summary>
        protected void EnableNode(TreeListNode node, bool enabled, bool recursive = true)
        {
            if (enabled)
                m_disabledNodes.Remove(node);
            else
                m_disabledNodes.Add(node);
            if (recursive)
            {
                foreach (TreeListNode child in node.Nodes)
                    EnableNode(child, enabled, true);
            }
        }

        /// <summary> Adds a top node. </summary>
        public TreeListNode AppendNode(string text, bool isChecked, object tag)
        {
            return AppendNode(text, null, isChecked, tag);
        }

        /// <summary> Adds a node under the parent (a top node when it is null). </summary>
        public TreeListNode AppendNode(string text, TreeListNode parentNode, bool isChecked, object tag)
        {
            TreeListNode node = m_tree.AppendNode(new object[] { text }, parentNode);
            node.Checked = isChecked;
            node.Tag = tag;
            if (isChecked && ChildRequiresParent && parentNode != null)
                parentNode.Checked = true;
            UpdateText();
            return node;
        }

        public void ExpandAll()
        {
            m_tree.ExpandAll();
        }

        /// <summary> Sets the text from the checked nodes. </summary>
        public void UpdateText()
        {
            List<string> names = new List<string>();
            foreach (TreeListNode node in AllNodes(m_tree.Nodes))
            {
                if (!node.Checked || node.HasChildren)
                    continue;
                string name = node.GetDisplayText(0);
                if (!FilterDuplicates || !names.Contains(name))
                    names.Add(name);
            }
            Text = SummaryTextStyle == ESummaryText.CheckedCount || SummaryTextStyle == ESummaryText.Count ? names.Count.ToString() : string.Join(", ", names);
        }

        private static IEnumerable<TreeListNode> AllNodes(TreeListNodes nodes)
        {
            foreach (TreeListNode node in nodes)
            {
                yield return node;
                foreach (TreeListNode child in AllNodes(node.Nodes))
                    yield return child;
            }
        }
    }

    /// <summary> A drop-down list with a white background, also when it is read-only. </summary>
    public class WhiteComboBox : ComboBoxEdit
    {
        public WhiteComboBox()
        {
            BackColor = System.Drawing.Color.White;
        }
    }
}
