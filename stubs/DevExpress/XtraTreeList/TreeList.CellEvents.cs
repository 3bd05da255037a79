// Stand-in for DevExpress.XtraTreeList's cell-edit and column events: the tree list raises
// CellValueChanged when an in-place editor commits a value and ColumnChanged when a column's
// layout changes; this stand-in has no in-place editors or column layout, so nothing raises them.
using System;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    public partial class CellValueChangedEventArgs : EventArgs
    {
        public CellValueChangedEventArgs(TreeListNode node, TreeListColumn column, object value)
        {
            Node = node;
            Column = column;
            Value = value;
        }

        public TreeListNode Node { get; private set; }

        public TreeListColumn Column { get; private set; }

        public object Value { get; private set; }
    }

    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);

    public partial class ColumnChangedEventArgs : EventArgs
    {
        public ColumnChangedEventArgs(TreeListColumn column)
        {
            Column = column;
        }

        public TreeListColumn Column { get; private set; }
    }

    public delegate void ColumnChangedEventHandler(object sender, ColumnChangedEventArgs e);

    public partial class TreeList
    {
        public event CellValueChangedEventHandler CellValueChanged;

        public event ColumnChangedEventHandler ColumnChanged;
    }
}
