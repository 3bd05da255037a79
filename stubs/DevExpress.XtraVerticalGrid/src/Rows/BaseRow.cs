// Stand-in for DevExpress.XtraVerticalGrid.Rows.BaseRow of the DevExpress vertical grid: one
// property row, shown as a tree node "Caption: value"; child rows come from the value's type
// converter when the row is first expanded.
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraVerticalGrid.Rows
{
    public class BaseRow
    {
        private readonly PropertyDescriptor _descriptor;
        private readonly object _component;
        private List<BaseRow> _childRows;

        internal BaseRow(PropertyDescriptor descriptor, object component)
        {
            _descriptor = descriptor;
            _component = component;
            Properties = new RowProperties { Caption = descriptor.DisplayName };
            // The value is read once, when the row is made, so this stub's row text does not
            // follow later changes to the property, unlike DevExpress, whose rows show the current
            // value.
            Value = descriptor.GetValue(component);
            Node = new TreeNode(Properties.Caption + ": " + ValueText) { Tag = this };
            if (Value != null && TypeDescriptor.GetConverter(Value).GetPropertiesSupported())
                Node.Nodes.Add(new TreeNode());
        }

        public RowProperties Properties { get; private set; }

        internal object Value { get; private set; }

        internal TreeNode Node { get; private set; }

        internal string ValueText
        {
            get { return Value == null ? "" : TypeDescriptor.GetConverter(Value).ConvertToString(Value); }
        }

        /// <summary>The rows made so far; expanding a row makes its children.</summary>
        internal IList<BaseRow> ChildRows
        {
            get { return (IList<BaseRow>)_childRows ?? new BaseRow[0]; }
        }

        public bool Expanded
        {
            get { return Node.IsExpanded; }
            set
            {
                if (value)
                {
                    CreateChildRows();
                    Node.Expand();
                }
                else
                    Node.Collapse();
            }
        }

        internal void CreateChildRows()
        {
            if (_childRows != null)
                return;
            _childRows = new List<BaseRow>();
            Node.Nodes.Clear();
            if (Value == null)
                return;
            TypeConverter converter = TypeDescriptor.GetConverter(Value);
            if (!converter.GetPropertiesSupported())
                return;
            foreach (PropertyDescriptor pd in converter.GetProperties(Value))
            {
                var row = new BaseRow(pd, Value);
                _childRows.Add(row);
                Node.Nodes.Add(row.Node);
            }
        }
    }

    public class RowProperties
    {
        public string Caption { get; set; }
    }
}
