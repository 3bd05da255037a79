using System.Windows.Forms;

namespace Autodesk.DataManagement.Client.Framework.Forms.Controls.Utils
{
    /// <summary> Draws a tool strip as the client does, without the line along its bottom edge. </summary>
    public class ThemedToolStripRendererWithoutBorder : ToolStripProfessionalRenderer
    {
        protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
        {
        }
    }
}
