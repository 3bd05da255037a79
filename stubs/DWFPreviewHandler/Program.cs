// Stand-in for the DWF viewer's helper process: serves PreviewService at the address its process id
// names until the process that pinged it has ended.
using System;
using System.Diagnostics;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.Threading;

namespace DWFPreviewHandler
{
    public static class Program
    {
        public static void Main()
        {
            int id = Process.GetCurrentProcess().Id;
            bool mono = Type.GetType("Mono.Runtime") != null;
            Binding binding = mono ? (Binding)new NetTcpBinding() : new NetNamedPipeBinding();
            string address = mono ? "net.tcp://localhost:" + (9000 + id % 1000) + "/JALRANIXDwfPreviewHost" + id : "net.pipe://localhost/JALRANIXDwfPreviewHost" + id;
            using (ServiceHost host = new ServiceHost(new PreviewService()))
            {
                host.AddServiceEndpoint(typeof(IDesignReviewPlotService), binding, address);
                // The handler opens a session per call and closes none; Mono's default throttle would
                // hold back every call after the first few sessions.
                host.Description.Behaviors.Add(new ServiceThrottlingBehavior { MaxConcurrentSessions = int.MaxValue, MaxConcurrentCalls = int.MaxValue, MaxConcurrentInstances = int.MaxValue });
                host.Open();
                // Up to a minute to be pinged, then as long as the owner runs.
                for (int waited = 0; PreviewService.OwnerId == 0 ? waited < 600 : OwnerRuns(); waited++)
                    Thread.Sleep(100);
            }
        }

        private static bool OwnerRuns()
        {
            try
            {
                return !Process.GetProcessById(PreviewService.OwnerId).HasExited;
            }
            catch (ArgumentException)
            {
                return false;
            }
        }
    }
}
