/*
 * Reports whether the JALVIREX Windows service is running, using a monitor created from its
 * service name.
 */
using JALVIREX.Client.SDK.WindowsService;

namespace JALVIREX.Testing.Common
{
    public class WindowsServiceMonitorUtil
    {
        public static bool CheckWindowsServiceStatus()
        {
          // Builds a fresh monitor on each call.
          return CreateJALVIREXWindowsService().IsRunning(10000);
        }

        public static WindowsServiceMonitor CreateJALVIREXWindowsService()
        {
            return WindowsServiceMonitor.Create("JALVIREXWindowsService");
        }
    }
}
