using System.Windows.Forms;
using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.Document
{
    /// <summary> The "View" tab of a file in the main window's detail pane: the viewer of the selected file. </summary>
    public class FileViewTabControl : TabPageControl
    {
        private readonly FileViewMarkupControl m_viewer = new FileViewMarkupControl();

        public FileViewTabControl()
        {
            Text = "View";
            m_viewer.Dock = DockStyle.Fill;
            Controls.Add(m_viewer);
        }

        public FileViewMarkupControl Viewer
        {
            get { return m_viewer; }
        }

        public void ViewFile(IExplorerObject explorerObj)
        {
            m_viewer.ViewFile(explorerObj);
        }
    }
}
