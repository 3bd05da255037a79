using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;

namespace JALVIREX.Service.Config
{
    /// <summary>
    /// This singleton class instantiates the service configuration data and provides interface for
    /// the client application to create service configuration, and proxies. Client applications strictly
    /// use this manager to create configurations rather than constructing the ServicesConfiguration directly.
    /// This allows to configure client bindings in a unified manner.
    /// </summary>
    public class WcfClientConfigManager : WcfConfigManagerBase
    {
        /// <summary>
        /// Lazy uses its default thread-safe mode, so the first read of Instance builds the only
        /// instance even when several threads race for it.
        /// </summary>
        private static readonly Lazy<WcfClientConfigManager> _lazy = new Lazy<WcfClientConfigManager>(() => new WcfClientConfigManager());

        /// <summary>
        /// Constructor is private to guarantee that the class only one instance existin the application.
        /// </summary>
        private WcfClientConfigManager()
        {
        }

        /// <summary>
        /// Property instance access to the WcfClientConfigManager singleton.
        /// </summary>
        public static WcfClientConfigManager Instance { get { return _lazy.Value; } }

        /// <summary>
        /// Returns the correct binding based on the service configuration.
        /// </summary>
        /// <returns></returns>
        public Binding GetBinding()
        {
            Binding binding = null;

            // NamedPipes is the only ServiceScheme value and the base class default.
            if (ServiceScheme == ServiceScheme.NamedPipes)
            {
                // All size limits are raised to int.MaxValue so large messages are not rejected by
                // the WCF defaults. MaxBufferSize is kept equal to MaxReceivedMessageSize, as
                // buffered transfer requires.
                binding = new NetNamedPipeBinding()
                {
                    ReaderQuotas = { MaxStringContentLength = Int32.MaxValue, }
                ,
                    MaxReceivedMessageSize = int.MaxValue,
                    MaxBufferSize = int.MaxValue,
                    MaxBufferPoolSize = int.MaxValue
                };
            }
            else if (ServiceScheme == ServiceScheme.NetTcp)
            {
                binding = new NetTcpBinding(SecurityMode.None)
                {
                    ReaderQuotas = { MaxStringContentLength = Int32.MaxValue, },
                    MaxReceivedMessageSize = int.MaxValue,
                    MaxBufferSize = int.MaxValue,
                    MaxBufferPoolSize = int.MaxValue
                };
            }

            // The new ClientVM client assembly is still referencing the Fpd.Jalvirex.Proxy.Interface, which is
            // ignoring the XmlNamespace value being passed with each call.  Instead it defaults to the legacy Namespace
            // value which causes a SocketAddress error during the connection/handshake process.  I am hard coding the Namespace value here until the
            // JalvirexClient code gets updated
            binding.Namespace = @"http://schemas.vendor.example/ws/2014/02/11/JALVIREX";

            //Need to set the following values to max timespan since Metrology service keeps connection open during
            // process, so when user attempts to exit by closing window, this raises a WCF ChannelFactory timeout error.
            binding.SendTimeout = TimeSpan.MaxValue;
            binding.ReceiveTimeout = TimeSpan.MaxValue;
            binding.OpenTimeout = TimeSpan.MaxValue;
            binding.CloseTimeout = TimeSpan.MaxValue;

            // Every call returns a new binding, so a caller can change its copy without affecting
            // others.
            return binding;
        }

    }
}
