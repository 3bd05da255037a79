using System;
using System.Windows.Forms;

namespace Connectivity.Common.Vault.Interfaces
{
    /// <summary> The duplicate-search dashboard plug-in as the explorer client sees it: the page's address and the panel showing it. </summary>
    public interface IDupSearchDashboardProxy
    {
        void SetApplicationHandle(IntPtr applicationHandle);

        void SetDupSearchDashboardUrl(string uri);

        UserControl GetDupSearchDashboardControl();

        event LogHandler OnLog;
    }

    public delegate void LogHandler(string operationName, string message, bool isError);
}
