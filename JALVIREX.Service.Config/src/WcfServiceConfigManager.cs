using System;

namespace JALVIREX.Service.Config
{
    /// <summary>
    /// This singleton class instantiates the service configuration data and provides interface for
    /// the service and host application to create service configuration, and host services. Service applications
    /// should not be constructing the ServicesConfiguration created directly, rather they should use this manager.  
    /// This allows for updating service configurations more easily if it needs to be.
    /// </summary>
    public class WcfServiceConfigManager : WcfConfigManagerBase
    {
        /// <summary>
        /// This is a separate singleton from WcfClientConfigManager. Both inherit the same endpoint
        /// and namespace logic, so the host and its clients build identical addresses.
        /// </summary>
        private static readonly Lazy<WcfServiceConfigManager> _lazy = new Lazy<WcfServiceConfigManager>(() => new WcfServiceConfigManager());

        /// <summary>
        /// Constructor is private to guarantee that the class only one instance existin the application.
        /// </summary>
        private WcfServiceConfigManager()
        {
        }

        /// <summary>
        /// Property instance access to the WcfServiceConfigManager singleton.
        /// </summary>
        public static WcfServiceConfigManager Instance { get { return _lazy.Value; } }
    }
}
