using System;
using System.ServiceProcess;

namespace JALVIREX.Client.SDK.WindowsService
{
    /// <summary>
    /// Watches one installed Windows service through the service control manager.
    /// </summary>
    public class WindowsServiceMonitor
    {
        private readonly string m_serviceName;

        private WindowsServiceMonitor(string serviceName)
        {
            m_serviceName = serviceName;
        }

        public static WindowsServiceMonitor Create(string serviceName)
        {
            return new WindowsServiceMonitor(serviceName);
        }

        /// <summary>
        /// Waits up to the given milliseconds for the service to run; false when it is not
        /// installed or does not reach the running state in time.
        /// </summary>
        public bool IsRunning(int timeoutMilliseconds)
        {
            try
            {
                using (var controller = new ServiceController(m_serviceName))
                {
                    controller.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromMilliseconds(timeoutMilliseconds));
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
