using DevExpress.XtraBars;

namespace Connectivity.Explorer.Framework
{
    public partial class ExplorerForm
    {
        private BarManager m_barManager;

        /// <summary> The manager of the toolbars that the plug-ins add to the main window. </summary>
        public BarManager BarManager
        {
            get
            {
                if (m_barManager == null)
                    m_barManager = new BarManager { Form = this };
                return m_barManager;
            }
        }
    }
}
