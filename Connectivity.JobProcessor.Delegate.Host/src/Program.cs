using System;
using System.Configuration;
using System.Reflection;
using System.ServiceModel;
using Connectivity.JobHandlers.Services.Request;
using Connectivity.Request.Runtime;
using Connectivity.JobHandlers.Services.Utils;

namespace Connectivity.JobHandlers.Services
{
    /// <summary>
    /// The job-handler host: starts the request libraries its config names and serves
    /// IJobHandlersServices; started with /parent by the job processor, it runs until the job
    /// processor exits, else until it is stopped.
    /// </summary>
    internal static class Program
    {
        private static void Main(string[] args)
        {
            foreach (string library in (ConfigurationManager.AppSettings["RequestLibraries"] ?? string.Empty).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                RequestRuntime.Start(Assembly.Load(library));
            ServiceHost host = new ServiceHost(typeof(JobHandlersServices));
            System.ServiceModel.Channels.Binding binding = ServiceRequestUtilities.GetDefaultNetNamedPipeBinding();
            binding.SendTimeout = TimeSpan.FromMinutes(ConfigHelper.HostServiceSendTimeout());
            binding.ReceiveTimeout = TimeSpan.FromMinutes(ConfigHelper.HostServiceReceiveTimeout());
            host.AddServiceEndpoint(typeof(IJobHandlersServices), binding, ServiceRequestUtilities.ServiceAddress);
            if (ServiceRequestUtilities.IsMono)
            {
                // Mono's TCP listener drops a connection accepted while an earlier session's socket is
                // closing (the ping's, just before each request); one session at a time makes it
                // accept the next only once the last is closed. The job processor sends one call at a time.
                host.Description.Behaviors.Add(new System.ServiceModel.Description.ServiceThrottlingBehavior { MaxConcurrentSessions = 1 });
            }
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
