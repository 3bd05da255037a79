using System.Drawing;
using DevExpress.XtraBars;

namespace Connectivity.Explorer.Framework
{
    /// <summary> A button on the explorer window's status bar: an image that raises Click. </summary>
    public class ButtonPanel
    {
        public bool Visible { get; set; }

        public Image Glyph { get; set; }

        public event ItemClickEventHandler Click;

        public void PerformClick(object link)
        {
            if (Click != null)
                Click(this, new ItemClickEventArgs(null, link));
        }
    }
}
