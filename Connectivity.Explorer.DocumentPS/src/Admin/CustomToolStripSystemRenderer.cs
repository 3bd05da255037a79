using System.Windows.Forms;

namespace Connectivity.Explorer.DocumentPS.Admin
{
    /// <summary> The system look for the admin panels' tool strips, without the line along the strip's edge. </summary>
    internal class CustomToolStripSystemRenderer : ToolStripSystemRenderer
    {
        protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
        {
        }
    }
}
