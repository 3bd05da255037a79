/*
 * Draws a heading as its text at the left, centred vertically, followed by a horizontal line from
 * just past the text to the control's right edge.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Connectivity.Common
{
    /// <summary>A section heading of a dialog: its text followed by a line to the right edge.</summary>
    public partial class HeaderLabelControl : UserControl
    {
        public HeaderLabelControl()
        {
            // ResizeRedraw repaints on every size change, because the line's length and its
            // vertical middle depend on the client size.
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
            Height = 26;
        }

        protected override void OnTextChanged(System.EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Size textSize = TextRenderer.MeasureText(e.Graphics, Text ?? string.Empty, Font);
            int middle = ClientSize.Height / 2;
            TextRenderer.DrawText(e.Graphics, Text ?? string.Empty, Font, new Point(0, middle - textSize.Height / 2), ForeColor);
            int start = textSize.Width + 4;
            // The line is skipped when the text plus its 4-pixel gap reaches the right edge: text
            // 200 wide in a control 190 wide draws no line.
            if (start < ClientSize.Width)
                e.Graphics.DrawLine(SystemPens.ControlDark, start, middle, ClientSize.Width, middle);
        }
    }
}
