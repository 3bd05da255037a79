// Stand-in for the DevExpress WinForms members that the workspace-sync screens call (tool tips,
// check and memo editors, grid/tree printing and node order). Own code, written from its callers.
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public delegate void ToolTipControllerBeforeShowEventHandler(object sender, ToolTipControllerShowEventArgs e);

    /// <summary> The tip about to be shown: the control and object it is for, and its text. </summary>
    public class ToolTipControllerShowEventArgs : EventArgs
    {
        public Control SelectedControl { get; set; }
        public object SelectedObject { get; set; }
        public string ToolTip { get; set; }
    }

    public partial class ToolTipController
    {
        public event ToolTipControllerBeforeShowEventHandler BeforeShow;
    }

    public partial class AppearanceObject
    {
        public Font GetFont()
        {
            return Font ?? Control.DefaultFont;
        }
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum EditValueChangedFiringMode { Default, Buffered }
}

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemMemoEdit : RepositoryItemTextEdit
    {
    }

    public partial class RepositoryItemTextEdit
    {
        public DevExpress.XtraEditors.Mask.MaskProperties Mask { get; } = new DevExpress.XtraEditors.Mask.MaskProperties();
    }

    public partial class RepositoryItemCheckEdit
    {
        public event DevExpress.XtraEditors.Controls.ChangingEventHandler EditValueChanging;
        public bool Enabled { get; set; } = true;
        public bool AllowGrayed { get; set; }
        public DevExpress.XtraEditors.Controls.EditValueChangedFiringMode EditValueChangedFiringMode { get; set; }
    }
}

namespace DevExpress.XtraGrid
{
    /// <summary> The tip of a grid: the object (a cell's tip info) it was made for. </summary>
    public class GridToolTipInfo
    {
        public object Object { get; set; }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public partial class GridView
    {
        /// <summary> True while the user drags a column or row edge. </summary>
        public bool IsSizingState { get; set; }

        /// <summary> Hands the open editor's value to the cell (the stand-in edits cells in place). </summary>
        public void PostEditor()
        {
        }

        public void ShowEditorByMouse(object mouseArgs)
        {
            ShowEditor();
        }
    }
}

namespace DevExpress.XtraTreeList.Data
{
    public enum UnboundColumnType { Bound, Integer, Decimal, DateTime, String, Boolean, Object }
}

namespace DevExpress.XtraTreeList
{
    using DevExpress.XtraTreeList.Nodes;

    public partial class TreeList
    {
        public TreeListAppearancePrint AppearancePrint { get; } = new TreeListAppearancePrint();

        /// <summary> Moves the node to the index among its siblings. </summary>
        public void SetNodeIndex(TreeListNode node, int index)
        {
            (node.ParentNode != null ? node.ParentNode.Nodes : Nodes).Move(node, index);
        }
    }

    /// <summary> The looks a printed tree uses. </summary>
    public class TreeListAppearancePrint
    {
        public DevExpress.Utils.AppearanceObject Lines { get; } = new DevExpress.Utils.AppearanceObject();
        public DevExpress.Utils.AppearanceObject Row { get; } = new DevExpress.Utils.AppearanceObject();
    }

    public partial class TreeListHitInfo
    {
        public Rectangle Bounds { get; internal set; }
    }

    public partial class TreeListOptionsBehavior
    {
        public bool ResizeNodes { get; set; } = true;
    }

    public partial class TreeListMultiSelection : ICollection
    {
        public bool IsSynchronized
        {
            get { return false; }
        }

        public object SyncRoot
        {
            get { return this; }
        }

        public void CopyTo(Array array, int index)
        {
            foreach (TreeListNode node in this)
                array.SetValue(node, index++);
        }
    }
}

namespace DevExpress.XtraTreeList.Nodes
{
    public partial class TreeListNodes
    {
        internal void Move(TreeListNode node, int index)
        {
            if (!m_nodes.Remove(node))
                return;
            m_nodes.Insert(index, node);
            m_treeNodes.Remove(node.TreeNode);
            m_treeNodes.Insert(index, node.TreeNode);
        }
    }
}
