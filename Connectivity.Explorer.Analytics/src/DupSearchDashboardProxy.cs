using System;
using System.Windows.Forms;
using Connectivity.Common.Vault.Interfaces;

namespace Connectivity.Explorer.Analytics
{
    /// <summary>
    /// The object intends to display the duplicate search activity and other information in a dialog
    /// </summary>
    public class DupSearchDashboardProxy: IDupSearchDashboardProxy
    {
        private DupSearchDashboardActivityControl m_dupSearchDashboardControl;
        private Uri m_duplicateSearchDashboardBaseUri;

        internal string DupSearchDashboardUrl
        {
            get
            {
                return $"{m_duplicateSearchDashboardBaseUri.AbsoluteUri.TrimEnd('/')}?lang={System.Globalization.CultureInfo.CurrentUICulture.Name}";
            }
        }
        
        private IntPtr m_applicationHandle = IntPtr.Zero;
        /// <summary>
        /// Initializes a new instance of the <see cref="DupSearchDashboardProxy"/> class
        /// </summary>
        public DupSearchDashboardProxy()
        {
        }


        /// <summary>
        /// Stores the handle of the host application window.
        /// </summary>
        public void SetApplicationHandle(IntPtr applicationHandle)
        {
            m_applicationHandle = applicationHandle;
        }
        
        public void SetDupSearchDashboardUrl(string uri)
        {
            // Throws on a null or malformed string, leaving the previous base address unchanged.
            m_duplicateSearchDashboardBaseUri = new Uri(uri);
        }


        /// <summary>
        /// Returns the control that hosts the Duplicate Search Activity.
        /// </summary>
        /// <returns>User Control that should be displayed in the CAD implementation.</returns>
        public UserControl GetDupSearchDashboardControl()
        {
            // The dashboard control is created lazily so that it is only allocated
            // when the user actually wants to view the dashboard.

            if (m_dupSearchDashboardControl == null)
            {
                m_dupSearchDashboardControl = new DupSearchDashboardActivityControl(this);
            }

            // Later calls return the same control instance.
            return m_dupSearchDashboardControl;
        }


        internal void Log(string operationName, string msg, bool isError = false)
        {
            // Does nothing when no handler is attached.
            OnLog?.Invoke(operationName, msg, isError);
        }

        public event LogHandler OnLog;
    }
}
