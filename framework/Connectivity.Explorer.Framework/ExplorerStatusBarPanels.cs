using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace Connectivity.Explorer.Framework
{
    /// <summary> The buttons plug-ins place on the explorer window's status bar (the batch plot's monitor button). </summary>
    public class ExplorerStatusBarPanels
    {
        public ButtonPanel PlotButton_ { get; } = new ButtonPanel();

        /// <summary> The panel telling about the main view (its object count and selection). </summary>
        public ToolStripItem View { get; set; } = new ToolStripStatusLabel();
    }

    /// <summary> The status bar's panels, one set per status bar. </summary>
    public static class ExplorerStatusBarExtensions
    {
        private static readonly ConditionalWeakTable<StatusStrip, ExplorerStatusBarPanels> s_panels = new ConditionalWeakTable<StatusStrip, ExplorerStatusBarPanels>();

        extension(StatusStrip statusBar)
        {
            public ExplorerStatusBarPanels Panels
            {
                get { return s_panels.GetValue(statusBar, s => new ExplorerStatusBarPanels { View = s.Items.Count > 0 ? s.Items[0] : new ToolStripStatusLabel() }); }
            }
        }
    }
}
