using System.Diagnostics;
using Connectivity.JobHandlers.Services.Request;

namespace Connectivity.JobHandlers
{
    /// <summary>
    /// The job processor's side of the job-handler host: starts the host program beside this
    /// assembly when it doesn't run, then sends the request to it.
    /// </summary>
    public sealed class ServiceRequestManager
    {
        private static readonly ServiceRequestManager s_instance = new ServiceRequestManager();
        private Process m_host;

        public static ServiceRequestManager Instance
        {
            get { return s_instance; }
        }

        public void Execute(IServiceRequest request)
        {
            StartHost();
            request.Execute();
        }

        /// <summary>
        /// Ends the host this process started and waits until it is gone, so that its address is
        /// free for the next start.
        /// </summary>
        public void StopHost()
        {
            if (m_host == null || m_host.HasExited)
            {
                return;
            }
            m_host.StandardInput.Close();
            m_host.WaitForExit(30000);
        }

        private void StartHost()
        {
            if (m_host != null && !m_host.HasExited)
            {
                return;
            }
            string hostExe = ServiceRequestUtilities.GetHostExeFullName();
            ProcessStartInfo startInfo = new ProcessStartInfo(hostExe, "/parent");
            if (ServiceRequestUtilities.IsMono)
            {
                startInfo = new ProcessStartInfo("mono", "\"" + hostExe + "\" " + startInfo.Arguments);
            }
            startInfo.UseShellExecute = false;
            // The host serves until this end of its standard input closes, i.e. until this process exits.
            startInfo.RedirectStandardInput = true;
            m_host = Process.Start(startInfo);
        }
    }
}
