using System.Windows.Forms;

namespace Connectivity.Explorer.Framework
{
    /// <summary>
    /// While a master view is active, shows on the main window's status bar how many objects its
    /// grid lists ("12 Change Orders").
    /// </summary>
    public class ObjectCountStatusBarManager
    {
        private readonly StatusStrip m_statusBar;
        private readonly GridDriver m_driver;
        private readonly GridPageController m_pager;
        private bool m_active;

        public ObjectCountStatusBarManager(StatusStrip statusBar, GridDriver driver, GridPageController pager)
        {
            m_statusBar = statusBar;
            m_driver = driver;
            m_pager = pager;
            m_pager.PageLoaded += (sender, e) => Update();
        }

        /// <summary> The name of the objects counted, as the status text shows it. </summary>
        public string ObjectTypeName { get; set; }

        public void Activate()
        {
            m_active = true;
            Update();
        }

        public void Deactivate()
        {
            m_active = false;
            SetText(string.Empty);
        }

        private void Update()
        {
            if (m_active)
                SetText(string.Format("{0} {1}", m_pager.TotalRowCount, ObjectTypeName));
        }

        private void SetText(string text)
        {
            if (m_statusBar != null && m_statusBar.Items.Count > 0)
                m_statusBar.Items[0].Text = text;
        }
    }
}
