// Stand-in for DevExpress.XtraTreeList.TreeList's cells: when a node shows more than its text
// column, each visible column (by VisibleIndex, side by side as CalcHitInfo lays them out) is drawn
// with its caption in a header above the rows and each node's value (text or image) in its row.
// The backing TreeNode keeps its text.
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    public partial class TreeList
    {
        private readonly Panel m_header = new Panel { Dock = DockStyle.Top, Visible = false };

        /// <summary>The visible columns by VisibleIndex.</summary>
        private List<TreeListColumn> LaidOutColumns()
        {
            return Columns.Where(c => c.Visible && c.VisibleIndex >= 0).OrderBy(c => c.VisibleIndex).ToList();
        }

        /// <summary>The columns drawn cell by cell: none when the node's text column alone is visible.</summary>
        private List<TreeListColumn> ShownColumns()
        {
            List<TreeListColumn> shown = LaidOutColumns();
            return shown.Count == 1 && Columns.IndexOf(shown[0]) == TextColumnIndex ? new List<TreeListColumn>() : shown;
        }

        /// <summary>Each column's cell, side by side from the left edge as wide as its Width; the last one reaches the view's right edge.</summary>
        private IEnumerable<KeyValuePair<TreeListColumn, Rectangle>> Cells(List<TreeListColumn> columns, int top, int height)
        {
            int left = 0;
            for (int i = 0; i < columns.Count; i++)
            {
                int width = i == columns.Count - 1 ? System.Math.Max(columns[i].Width, m_view.ClientSize.Width - left) : columns[i].Width;
                yield return new KeyValuePair<TreeListColumn, Rectangle>(columns[i], new Rectangle(left, top, width, height));
                left += width;
            }
        }

        /// <summary>The visible column whose cells hold the x coordinate; null right of them.</summary>
        private TreeListColumn ColumnAt(int x)
        {
            return Cells(LaidOutColumns(), 0, 0).Where(c => c.Value.Left <= x && x < c.Value.Right).Select(c => c.Key).FirstOrDefault();
        }

        /// <summary>A mouse event on the rows, in the tree list's coordinates (the header lies above the rows).</summary>
        private MouseEventArgs ToListPoint(MouseEventArgs e)
        {
            return new MouseEventArgs(e.Button, e.Clicks, e.X + m_view.Left, e.Y + m_view.Top, e.Delta);
        }

        /// <summary>Draws a cell's image, else its text (an image combo box's text is its image index: not drawn).</summary>
        private static void DrawCell(Graphics graphics, TreeListColumn column, object value, Font font, Rectangle cell, Color color)
        {
            Image image = value as Image;
            if (image != null)
                graphics.DrawImage(image, cell.X, cell.Y, System.Math.Min(cell.Height, image.Width), System.Math.Min(cell.Height, image.Height));
            else if (!(column.ColumnEdit is DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox))
                TextRenderer.DrawText(graphics, System.Convert.ToString(value), font, cell, color, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
        }

        private void OnViewDrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            TreeListNode node = e.Node.Tag as TreeListNode;
            List<TreeListColumn> columns = ShownColumns();
            bool selected = (e.State & TreeNodeStates.Selected) != 0;
            if (selected)
                e.Graphics.FillRectangle(SystemBrushes.Highlight, e.Bounds.X, e.Bounds.Y, (columns.Count == 0 ? e.Bounds.Right : m_view.ClientSize.Width) - e.Bounds.X, e.Bounds.Height);
            Color color = selected ? SystemColors.HighlightText : e.Node.ForeColor.IsEmpty ? m_view.ForeColor : e.Node.ForeColor;
            // Mono's tree view does not draw a node itself when asked to (DrawDefault).
            if (node == null || columns.Count == 0)
            {
                TextRenderer.DrawText(e.Graphics, e.Node.Text, m_view.Font, e.Bounds, color, TextFormatFlags.VerticalCenter | TextFormatFlags.NoPrefix);
                return;
            }
            foreach (KeyValuePair<TreeListColumn, Rectangle> cell in Cells(columns, e.Bounds.Y, e.Bounds.Height))
            {
                // The first column holds the tree: its text starts after the node's indent.
                Rectangle bounds = cell.Key == columns[0] ? Rectangle.FromLTRB(e.Bounds.X, cell.Value.Top, cell.Value.Right, cell.Value.Bottom) : cell.Value;
                DrawCell(e.Graphics, cell.Key, node.GetValue(cell.Key), m_view.Font, bounds, color);
            }
        }

        private void OnHeaderPaint(object sender, PaintEventArgs e)
        {
            foreach (KeyValuePair<TreeListColumn, Rectangle> cell in Cells(ShownColumns(), 0, m_header.Height - 1))
            {
                ControlPaint.DrawBorder3D(e.Graphics, cell.Value, Border3DStyle.RaisedInner);
                DrawCell(e.Graphics, cell.Key, " " + cell.Key.Caption, Font, cell.Value, ForeColor);
            }
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            m_header.Height = Font.Height + 6;
            bool cells = ShownColumns().Count > 0;
            m_header.Visible = OptionsView.ShowColumns && cells;
            m_view.DrawMode = cells ? TreeViewDrawMode.OwnerDrawText : TreeViewDrawMode.Normal;
            base.OnLayout(e);
        }
    }
}
