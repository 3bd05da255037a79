// Stand-in for DevExpress.XtraBars' bar control layout (ViewInfo): the bounds of the control that
// shows a bar and its rows of links, and the bar's "barControl" field that callers read by
// reflection.
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraBars.Controls
{
    public partial class CustomBarControl
    {
        public CustomBarControl()
        {
        }

        internal CustomBarControl(Bar bar)
        {
            Bar = bar;
        }

        internal Bar Bar { get; private set; }

        public BarControlViewInfo ViewInfo
        {
            get { return new BarControlViewInfo(this); }
        }
    }

    /// <summary> The layout of a bar control: its bounds (its tool strip's, when shown) and rows. </summary>
    public class BarControlViewInfo
    {
        internal BarControlViewInfo(CustomBarControl control)
        {
            ToolStrip strip = control.Bar != null ? control.Bar.ToolStrip : null;
            Bounds = strip != null ? strip.Bounds : control.Bounds;
            Rows = new List<Rectangle> { Bounds };
        }

        public Rectangle Bounds { get; private set; }

        /// <summary> The rows the links are laid out in (one: the tool strip wraps no links). </summary>
        public List<Rectangle> Rows { get; private set; }
    }
}

namespace DevExpress.XtraBars
{
    public partial class Bar
    {
        private DevExpress.XtraBars.Controls.CustomBarControl barControl;
    }
}
