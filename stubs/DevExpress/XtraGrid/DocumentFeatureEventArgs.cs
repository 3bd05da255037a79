// Stand-in for the DevExpress grid and tree list event arguments that the document features'
// dialogs (033) handle: display text, header drawing, cell editors, node comparison and
// node display values. Plain data holders, no DevExpress code.
using System;
using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraGrid.Views.Base
{
    /// <summary> The arguments of a grid cell's display text. </summary>
    public class CustomColumnDisplayTextEventArgs : EventArgs
    {
        public CustomColumnDisplayTextEventArgs(GridColumn column, object value, int listSourceRowIndex, string displayText)
        {
            Column = column;
            Value = value;
            ListSourceRowIndex = listSourceRowIndex;
            DisplayText = displayText;
        }

        public GridColumn Column { get; private set; }
        public object Value { get; private set; }
        public int ListSourceRowIndex { get; private set; }
        public string DisplayText { get; set; }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    /// <summary> The arguments of a grid column header's custom drawing. </summary>
    public class ColumnHeaderCustomDrawEventArgs : DevExpress.XtraGrid.Views.Base.CustomDrawEventArgs
    {
        public ColumnHeaderCustomDrawEventArgs(Graphics graphics, Rectangle bounds, AppearanceObject appearance, GridColumn column)
            : base(graphics, bounds, appearance)
        {
            Column = column;
        }

        public GridColumn Column { get; private set; }

        /// <summary> Draws the plain header, for a handler that draws over it. </summary>
        public DevExpress.Utils.Drawing.HeaderObjectPainter Painter
        {
            get { return DevExpress.Utils.Drawing.HeaderObjectPainter.Default; }
        }

        public DevExpress.Utils.Drawing.ObjectInfoArgs Info
        {
            get { return new DevExpress.Utils.Drawing.ObjectInfoArgs(Graphics, Bounds); }
        }
    }

    /// <summary> The arguments that choose a grid cell's editor. </summary>
    public class CustomRowCellEditEventArgs : EventArgs
    {
        public CustomRowCellEditEventArgs(int rowHandle, GridColumn column, object cellValue, RepositoryItem repositoryItem)
        {
            RowHandle = rowHandle;
            Column = column;
            CellValue = cellValue;
            RepositoryItem = repositoryItem;
        }

        public int RowHandle { get; private set; }
        public GridColumn Column { get; private set; }
        public object CellValue { get; private set; }
        public RepositoryItem RepositoryItem { get; set; }
    }
}

namespace DevExpress.XtraTreeList
{
    /// <summary> The arguments of a tree list column header's custom drawing. </summary>
    public class CustomDrawColumnHeaderEventArgs : EventArgs
    {
        public CustomDrawColumnHeaderEventArgs(Graphics graphics, Rectangle bounds, TreeListColumn column)
        {
            Graphics = graphics;
            Bounds = bounds;
            Column = column;
        }

        public Graphics Graphics { get; private set; }
        public Rectangle Bounds { get; private set; }
        public TreeListColumn Column { get; private set; }
        public bool Handled { get; set; }

        /// <summary> Draws the plain header, for a handler that draws over it. </summary>
        public DevExpress.Utils.Drawing.HeaderObjectPainter Painter
        {
            get { return DevExpress.Utils.Drawing.HeaderObjectPainter.Default; }
        }

        public DevExpress.Utils.Drawing.ObjectInfoArgs ObjectArgs
        {
            get { return new DevExpress.Utils.Drawing.ObjectInfoArgs(Graphics, Bounds); }
        }
    }

    /// <summary> The arguments of comparing two nodes' values when sorting. </summary>
    public class CompareNodeValuesEventArgs : EventArgs
    {
        public CompareNodeValuesEventArgs(TreeListNode node1, TreeListNode node2, object nodeValue1, object nodeValue2, TreeListColumn column)
        {
            Node1 = node1;
            Node2 = node2;
            NodeValue1 = nodeValue1;
            NodeValue2 = nodeValue2;
            Column = column;
        }

        public TreeListNode Node1 { get; private set; }
        public TreeListNode Node2 { get; private set; }
        public object NodeValue1 { get; private set; }
        public object NodeValue2 { get; private set; }
        public TreeListColumn Column { get; private set; }
        public int Result { get; set; }
    }

    /// <summary> The arguments of a node's display value in a column. </summary>
    public class GetNodeDisplayValueEventArgs : EventArgs
    {
        public GetNodeDisplayValueEventArgs(TreeListNode node, TreeListColumn column, object value)
        {
            Node = node;
            Column = column;
            Value = value;
        }

        public TreeListNode Node { get; private set; }
        public TreeListColumn Column { get; private set; }
        public object Value { get; set; }
    }
}
