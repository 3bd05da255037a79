// Stand-in for DevExpress WinForms controls (XtraWizard, XtraGrid, XtraTreeList): the wizard of the
// Revit add-in's folder mappings, the members its options dialog (019) uses, and the tree of
// records, node checking and node operations of its group picker; the row style event of its sheets
// dialog (never raised) and the click in a check-box cell of a grid.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraWizard
{
    public enum Direction
    {
        Backward,
        Forward,
    }

    public class WizardPageValidatingEventArgs : EventArgs
    {
        public WizardPageValidatingEventArgs(Direction direction)
        {
            Direction = direction;
        }

        public Direction Direction { get; private set; }
        public bool Valid { get; set; } = true;
        public string ErrorText { get; set; }
    }

    public delegate void WizardPageValidatingEventHandler(object sender, WizardPageValidatingEventArgs e);

    /// <summary> A page of the wizard: a panel shown above the wizard's buttons while it is the current page. </summary>
    public class BaseWizardPage : Panel
    {
        private bool m_allowNext = true;

        public BaseWizardPage()
        {
            Dock = DockStyle.Fill;
        }

        public bool AllowBack { get; set; } = true;

        public bool AllowNext
        {
            get { return m_allowNext; }
            set { m_allowNext = value; (Parent as WizardControl)?.UpdateButtons(); }
        }

        public event WizardPageValidatingEventHandler PageValidating;

        /// <summary> Raises PageValidating; an invalid page with an error text shows it. </summary>
        internal bool ValidatePage(Direction direction)
        {
            var e = new WizardPageValidatingEventArgs(direction);
            PageValidating?.Invoke(this, e);
            if (!e.Valid && !string.IsNullOrEmpty(e.ErrorText))
                MessageBox.Show(FindForm(), e.ErrorText, Text);
            return e.Valid;
        }
    }

    public class WizardPage : BaseWizardPage
    {
    }

    public class WelcomeWizardPage : BaseWizardPage
    {
    }

    public class CompletionWizardPage : BaseWizardPage
    {
    }

    /// <summary>
    /// Shows its pages one at a time with Back, Next (Finish on the last page) and Cancel; a page
    /// is left only when its PageValidating allows it. Finish and Cancel close the form with OK or
    /// Cancel.
    /// </summary>
    public class WizardControl : Control, ISupportInitialize
    {
        private readonly FlowLayoutPanel m_buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
        private readonly Button m_back = new Button { Name = "BackButton", Text = "< Back" };
        private readonly Button m_next = new Button { Name = "NextButton" };
        private readonly Button m_cancel = new Button { Name = "CancelButton", Text = "Cancel" };
        private int m_current;

        public WizardControl()
        {
            m_buttons.Controls.AddRange(new Control[] { m_cancel, m_next, m_back });
            Controls.Add(m_buttons);
            m_back.Click += (s, e) => Step(-1);
            m_next.Click += (s, e) => Step(1);
            m_cancel.Click += (s, e) => Close(DialogResult.Cancel);
        }

        public List<BaseWizardPage> Pages { get; } = new List<BaseWizardPage>();
        public ImageLayout ImageLayout { get; set; }
        public bool ShowHeaderImage { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            ShowPage(0);
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            // The buttons dock first, so a page fills what they leave.
            m_buttons.SendToBack();
        }

        internal void UpdateButtons()
        {
            if (Pages.Count == 0)
                return;
            m_back.Enabled = m_current > 0 && Pages[m_current].AllowBack;
            m_next.Enabled = Pages[m_current].AllowNext;
            m_next.Text = m_current == Pages.Count - 1 ? "Finish" : "Next >";
        }

        private void Step(int step)
        {
            if (!Pages[m_current].ValidatePage(step > 0 ? Direction.Forward : Direction.Backward))
                return;
            if (m_current + step == Pages.Count)
                Close(DialogResult.OK);
            else
                ShowPage(m_current + step);
        }

        private void ShowPage(int index)
        {
            m_current = index;
            for (int i = 0; i < Pages.Count; i++)
                Pages[i].Visible = i == index;
            UpdateButtons();
        }

        private void Close(DialogResult result)
        {
            Form form = FindForm();
            if (form != null)
                form.DialogResult = result;
        }
    }
}

namespace DevExpress.XtraGrid
{
    public partial class GridControl
    {
        /// <summary>
        /// A click in a cell of a column edited with a check editor toggles it, as the editor does:
        /// the row is focused, the item's CheckedChanged raised (the sender is the editor) and the
        /// value posted to the row. A click in a button column focuses the row and raises the button's ButtonClick.
        /// </summary>
        private void OnCheckCellClick(int rowIndex, int columnIndex)
        {
            var view = MainView as DevExpress.XtraGrid.Views.Grid.GridView;
            if (view == null || rowIndex < 0 || columnIndex < 0)
                return;
            var buttonColumn = Grid.Columns[columnIndex].Tag as DevExpress.XtraGrid.Columns.GridColumn;
            if (buttonColumn != null)
            {
                var buttons = (DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit)buttonColumn.ColumnEdit;
                view.FocusedRowHandle = rowIndex;
                buttons.RaiseButtonClick(view, buttons.Buttons[0]);
                return;
            }
            var column = view.Columns[Grid.Columns[columnIndex].Name];
            var checkItem = column?.ColumnEdit as DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit;
            if (checkItem == null && column != null)
                OnComboCellClick(view, column, rowIndex, columnIndex);
            if (checkItem == null)
                return;
            view.FocusedRowHandle = rowIndex;
            var editor = new DevExpress.XtraEditors.CheckEdit { Checked = !true.Equals(Grid.Rows[rowIndex].Cells[columnIndex].Value) };
            checkItem.RaiseCheckedChanged(editor);
            view.SetRowCellValue(rowIndex, column, editor.Checked);
        }

        /// <summary> Whether a column is edited in place: the view and the column allow it, no editor is set and its field is a settable string. </summary>
        private bool EditsInPlace(DevExpress.XtraGrid.Views.Grid.GridView view, DataGridViewColumn shown)
        {
            var column = shown.GetType() == typeof(DataGridViewTextBoxColumn) ? view.Columns[shown.Name] : null;
            PropertyDescriptor field = column == null ? null : ListBindingHelper.GetListItemProperties(m_dataSource).Find(column.FieldName, false);
            return field != null && view.OptionsBehavior.Editable && column.OptionsColumn.AllowEdit && !column.OptionsColumn.ReadOnly && column.ColumnEdit == null
                && !field.IsReadOnly && field.PropertyType == typeof(string);
        }

        /// <summary> A value typed in a cell goes to the view's ValidatingEditor handlers: a refused one shows their error and the cell keeps its value, an accepted one is written to the row's object. </summary>
        private void OnCellValidating(DataGridViewCellValidatingEventArgs e)
        {
            var view = MainView as DevExpress.XtraGrid.Views.Grid.GridView;
            string error;
            if (view == null || !Grid.IsCurrentCellInEditMode)
                return;
            if (!view.ValidateEditorValue(e.FormattedValue, out error))
            {
                DataGridViewCell cell = Grid.Rows[e.RowIndex].Cells[e.ColumnIndex];
                object kept = cell.Value;
                MessageBox.Show(FindForm(), error);
                BeginInvoke((MethodInvoker)(() => cell.Value = kept));
                return;
            }
            object row = Grid.Rows[e.RowIndex].Tag;
            TypeDescriptor.GetProperties(row)[Grid.Columns[e.ColumnIndex].Name].SetValue(row, e.FormattedValue);
        }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    public partial class RepositoryItemCheckEdit
    {
        internal void RaiseCheckedChanged(DevExpress.XtraEditors.CheckEdit editor)
        {
            CheckedChanged?.Invoke(editor, EventArgs.Empty);
        }
    }
}

namespace DevExpress.XtraGrid.Views.Card
{
    /// <summary> Marker: the namespace the options dialog imports (no type of it is used). </summary>
    internal static class CardViewMarker
    {
    }
}

namespace DevExpress.Utils.Menu
{
    public partial class DXMenuItem
    {
        public bool Enabled { get; set; } = true;
    }
}

namespace DevExpress.XtraGrid.Menu
{
    public partial class GridViewMenu
    {
        public event EventHandler CloseUp;

        /// <summary> Fills Items; a derived menu builds its own. </summary>
        protected virtual void CreateItems()
        {
        }

        public void Init(DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo hitInfo)
        {
            CreateItems();
        }

        /// <summary> Opens the items as a context menu at the point of the view's grid; closing it raises CloseUp. </summary>
        public void Show(Point point)
        {
            var menu = new ContextMenuStrip();
            foreach (DevExpress.Utils.Menu.DXMenuItem item in Items)
            {
                if (item.BeginGroup)
                    menu.Items.Add(new ToolStripSeparator());
                menu.Items.Add(new ToolStripMenuItem(item.Caption, null, item.Click) { Enabled = item.Enabled });
            }
            menu.Closed += (s, e) => CloseUp?.Invoke(this, EventArgs.Empty);
            menu.Show(View.GridControl, point);
        }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public enum NewItemRowPosition
    {
        None,
        Top,
        Bottom,
    }

    public partial class GridOptionsBehavior
    {
        public DevExpress.Utils.DefaultBoolean AllowDeleteRows { get; set; }
        public DevExpress.Utils.DefaultBoolean AllowFixedGroups { get; set; }
    }

    public partial class GridOptionsView
    {
        public NewItemRowPosition NewItemRowPosition { get; set; }
        public bool ShowGroupExpandCollapseButtons { get; set; } = true;
    }

    public partial class GridView
    {
        public void RefreshRow(int rowHandle)
        {
            RefreshData();
        }

        public object GetFocusedRowCellValue(DevExpress.XtraGrid.Columns.GridColumn column)
        {
            return GetRowCellValue(FocusedRowHandle, column);
        }

        public event RowStyleEventHandler RowStyle;
    }

    public class RowStyleEventArgs : EventArgs
    {
        public int RowHandle { get; set; }
        public DevExpress.Utils.AppearanceObject Appearance { get; set; }
    }

    public delegate void RowStyleEventHandler(object sender, RowStyleEventArgs e);
}

namespace DevExpress.XtraGrid.Columns
{
    public partial class GridColumn
    {
        public int MaxWidth { get; set; }
    }
}

namespace DevExpress.XtraTreeList
{
    public partial class TreeList
    {
        /// <summary>
        /// Builds the nodes from a list of records, each under the record whose KeyFieldName value
        /// is its ParentFieldName value (a root when none is); a node's tag is its record.
        /// </summary>
        private void BindRecords(System.Collections.IList records)
        {
            if (OptionsView.ShowCheckBoxes && !m_view.CheckBoxes)
            {
                m_view.CheckBoxes = true;
                // A click on a check box checks the node as the tree list does.
                m_view.AfterCheck += (s, e) =>
                {
                    if (e.Action != TreeViewAction.Unknown)
                        SetNodeCheckState((Nodes.TreeListNode)e.Node.Tag, e.Node.Checked ? CheckState.Checked : CheckState.Unchecked);
                };
            }
            ClearNodes();
            var nodes = new Dictionary<object, Nodes.TreeListNode>();
            var pending = new List<object>(records.Cast<object>());
            while (pending.Count > 0)
            {
                object record = pending.FirstOrDefault(r => !pending.Any(p => Equals(Field(p, KeyFieldName), Field(r, ParentFieldName)))) ?? pending[0];
                Nodes.TreeListNode parent;
                nodes.TryGetValue(Field(record, ParentFieldName) ?? new object(), out parent);
                Nodes.TreeListNode node = AppendNode(Columns.Cast<Columns.TreeListColumn>().Select(c => Field(record, c.FieldName)).ToArray(), parent);
                node.Tag = record;
                node.Id = records.IndexOf(record);
                nodes[Field(record, KeyFieldName) ?? record] = node;
                pending.Remove(record);
            }
        }

        private static object Field(object record, string name)
        {
            PropertyDescriptor property = string.IsNullOrEmpty(name) ? null : TypeDescriptor.GetProperties(record)[name];
            return property == null ? null : property.GetValue(record);
        }

        public object GetDataRecordByNode(Nodes.TreeListNode node)
        {
            return node.Tag;
        }
    }

    public partial class TreeListNodesIterator
    {
        /// <summary> Runs the operation on each node, depth first, until it says to stop. </summary>
        public void DoOperation(Nodes.Operations.TreeListOperation operation)
        {
            foreach (Nodes.TreeListNode node in m_treeList.AllNodes())
            {
                if (!operation.CanContinueIteration(node))
                    return;
                operation.Execute(node);
            }
        }
    }
}

namespace DevExpress.XtraTreeList
{
    public partial class TreeListOptionsView
    {
        public bool ShowCheckBoxes { get; set; }
    }
}

namespace DevExpress.XtraTreeList.Nodes
{
    public partial class TreeListNode
    {
        public void CheckAll()
        {
            SetCheckedAll(true);
        }

        public void UncheckAll()
        {
            SetCheckedAll(false);
        }

        private void SetCheckedAll(bool check)
        {
            Checked = check;
            foreach (TreeListNode child in Nodes)
                child.SetCheckedAll(check);
        }
    }
}

namespace DevExpress.XtraTreeList.Nodes.Operations
{
    public abstract class TreeListOperation
    {
        public abstract void Execute(TreeListNode node);

        public virtual bool CanContinueIteration(TreeListNode node)
        {
            return true;
        }
    }
}

namespace DevExpress.XtraTreeList.Menu
{
    public class TreeListMenu : DevExpress.Utils.Menu.DXPopupMenu
    {
        public TreeListMenu(TreeList treeList)
        {
        }
    }
}
