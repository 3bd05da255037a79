using System;
using System.ServiceModel;
using Connectivity.JobHandlers.Services.Request;
using Connectivity.JobHandlers.Services.Utils;

namespace Connectivity.JobHandlers.Services
{
    /// <summary>
    /// The job-handler host: serves IJobHandlersServices; started with /parent by the job
    /// processor, it runs until the job processor exits, else until it is stopped.
    /// </summary>
    internal static class Program
    {
        private static void Main(string[] args)
        {
            ServiceHost host = new ServiceHost(typeof(JobHandlersServices));
            System.ServiceModel.Channels.Binding binding = ServiceRequestUtilities.GetDefaultNetNamedPipeBinding();
            binding.SendTimeout = TimeSpan.FromMinutes(ConfigHelper.HostServiceSendTimeout());
            binding.ReceiveTimeout = TimeSpan.FromMinutes(ConfigHelper.HostServiceReceiveTimeout());
            host.AddServiceEndpoint(typeof(IJobHandlersServices), binding, ServiceRequestUtilities.ServiceAddress);
            host.Open();
            if (args.Length > 0 && args[0] == "/parent")
            {
                // The job processor holds the other end of standard input: it ends when the job
                // processor exits.
                Console.In.ReadToEnd();
            }
            else
            {
                System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
            }
            host.Abort();
            // The transport's listener threads would keep the process alive.
            Environment.Exit(0);
        }
    }
}
