// Stand-in for DevExpress.XtraVerticalGrid.PropertyGridControl of the DevExpress vertical grid:
// shows the properties of SelectedObject (through TypeDescriptor, so custom descriptors and
// expandable converters apply) as a tree of rows, with a find box that keeps the top-level rows
// whose caption holds its text.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraVerticalGrid.Rows;

namespace DevExpress.XtraVerticalGrid
{
    public class PropertyGridControl : UserControl, ISupportInitialize
    {
        private readonly TreeView _tree = new TreeView();
        private readonly TextBox _findBox = new TextBox();
        private readonly List<BaseRow> _rows = new List<BaseRow>();
        private object _selectedObject;

        public PropertyGridControl()
        {
            OptionsFind = new VGridOptionsFind();
            OptionsSelectionAndFocus = new VGridOptionsSelectionAndFocus();
            OptionsView = new VGridOptionsView();
            RowsIterator = new VGridRowsIterator(this);
            _tree.Dock = DockStyle.Fill;
            _tree.HideSelection = false;
            _tree.BeforeExpand += (s, e) => ((BaseRow)e.Node.Tag).CreateChildRows();
            _findBox.Dock = DockStyle.Top;
            _findBox.Visible = false;
            _findBox.TextChanged += (s, e) => ShowRows();
            OptionsFind.Changed += (s, e) => _findBox.Visible = OptionsFind.Visibility == FindPanelVisibility.Always;
            Controls.Add(_tree);
            Controls.Add(_findBox);
        }

        public VGridOptionsFind OptionsFind { get; private set; }

        public VGridOptionsSelectionAndFocus OptionsSelectionAndFocus { get; private set; }

        public VGridOptionsView OptionsView { get; private set; }

        /// <summary>
        /// RecordWidth and RowHeaderWidth are only stored in this stub and change nothing on
        /// screen, whereas DevExpress uses them to size the value and header columns.
        /// </summary>
        public int RecordWidth { get; set; }

        public int RowHeaderWidth { get; set; }

        public VGridRowsIterator RowsIterator { get; private set; }

        internal IEnumerable<BaseRow> Rows => _rows;

        /// <summary>Setting it remakes the top-level rows, one per property.</summary>
        public object SelectedObject
        {
            get { return _selectedObject; }
            set
            {
                _selectedObject = value;
                _rows.Clear();
                if (value != null)
                {
                    foreach (PropertyDescriptor pd in TypeDescriptor.GetProperties(value))
                        _rows.Add(new BaseRow(pd, value));
                }
                ShowRows();
            }
        }

        public BaseRow FocusedRow
        {
            get { return _tree.SelectedNode == null ? null : (BaseRow)_tree.SelectedNode.Tag; }
            set { _tree.SelectedNode = value == null ? null : value.Node; }
        }

        private void ShowRows()
        {
            _tree.BeginUpdate();
            _tree.Nodes.Clear();
            foreach (BaseRow row in _rows)
            {
                if (_findBox.Text.Length == 0 || row.Properties.Caption.IndexOf(_findBox.Text, StringComparison.OrdinalIgnoreCase) >= 0)
                    _tree.Nodes.Add(row.Node);
            }
            _tree.EndUpdate();
        }

        /// <summary>
        /// Empty in this stub; DevExpress uses BeginInit and EndInit to hold back layout updates
        /// while a form sets the grid up.
        /// </summary>
        public void BeginInit() { }

        public void EndInit() { }
    }
}
