/*
 * Supplies the endpoint address, the bindings and the channel factory used to talk to the job
 * handler host, along with the host's executable path and process names. The choice of address and
 * the choice of binding both switch on IsMono: TCP under Mono and named pipes otherwise. This way
 * the binding and the address picked on one runtime agree with each other.
 */
using System;
using System.ServiceModel;
using System.Reflection;
using System.IO;
using Connectivity.JobHandlers.Services.Utils;

namespace Connectivity.JobHandlers.Services.Request
{
    public class ServiceRequestUtilities
    {
        public static string JHEndpointAddress = @"net.pipe://localhost/JALRANIXJobHandlersServices";

        /// <summary>
        /// Mono's WCF has no named-pipe transport; under Mono the same contract is served over TCP
        /// on this machine at this address.
        /// </summary>
        public static string JHTcpEndpointAddress = @"net.tcp://localhost:8765/JALRANIXJobHandlersServices";

        internal static bool IsMono
        {
            // The Mono runtime defines the Mono.Runtime type, so finding that type by name detects
            // Mono.
            get { return Type.GetType("Mono.Runtime") != null; }
        }

        /// <summary>The address the host serves and the clients call.</summary>
        internal static string ServiceAddress
        {
            get { return IsMono ? JHTcpEndpointAddress : JHEndpointAddress; }
        }

        internal static IJobHandlersServices GetJobHandlersServicesClient(System.ServiceModel.Channels.Binding netNamePipeBinding)
        {
            // A new factory is built on each call; the binding passed in must use the same
            // transport as ServiceAddress, which the binding helpers in this class provide.
            var myChannelFactory = new ChannelFactory<IJobHandlersServices>(netNamePipeBinding);

            var address = new EndpointAddress(ServiceAddress);
            return myChannelFactory.CreateChannel(address);
        }

        public static string GetHostExeFullName()
        {
            // CodeBase is a file URI, so the path is unescaped first, turning %20 into a space,
            // for example, before the directory is taken.
            UriBuilder uri = new UriBuilder(Assembly.GetExecutingAssembly().CodeBase);
            string assemblyDir = Path.GetDirectoryName(Uri.UnescapeDataString(uri.Path));

            return Path.Combine(assemblyDir, "Connectivity.JobProcessor.Delegate.Host.exe");
        }

        public static string GetHostProcessName()
        {
            return "Connectivity.JobProcessor.Delegate.Host";
        }

        public static string GetDebugHostProcessName()
        {
            return "Connectivity.JobProcessor.Delegate.Host.vshost";
        }

        internal static System.ServiceModel.Channels.Binding GetDefaultNetNamedPipeBinding()
        {
            int timeoutumInMinutes = ConfigHelper.RequestSendTimeout();
            // The config values are whole minutes; for example, 5 gives a 00:05:00 timeout.
            var sendTimeout = new TimeSpan(0, timeoutumInMinutes, 0);
            int requestTimeoutumInMinutes = ConfigHelper.RequestReceiveTimeout();
            var requestTimeout = new TimeSpan(0, requestTimeoutumInMinutes, 0);

            if (IsMono)
            {
                return new NetTcpBinding
                {
                    SendTimeout = sendTimeout,
                    ReceiveTimeout = requestTimeout,
                    MaxReceivedMessageSize = int.MaxValue
                };
            }
            // Messages up to int.MaxValue bytes are accepted, the same limit as the TCP binding
            // above.
            var netNamePipeBinding = new NetNamedPipeBinding
            {
                SendTimeout = sendTimeout,
                ReceiveTimeout = requestTimeout,
                MaxReceivedMessageSize = int.MaxValue
            };
            return netNamePipeBinding;
        }

        internal static System.ServiceModel.Channels.Binding GetPingNamedPipeBinding()
        {
            // Pings use the default timeouts and message size; only the transport follows IsMono.
            if (IsMono)
            {
                return new NetTcpBinding();
            }
            return new NetNamedPipeBinding();
        }
    }
}
