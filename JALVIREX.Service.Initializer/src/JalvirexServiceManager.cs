/*
 * Owns, once per process, the WCF host that serves IFileOperationsService. StartJalvirexService
 * first starts the core if it is not running yet. Under a lock it then checks for an existing
 * host, and builds one from the service configuration of the current instance id. It then opens
 * the host outside the lock, and clears it again if opening fails. StopJalvirexService takes the
 * host out under the same lock, then stops it and disposes it. m_host is the only shared state,
 * and every read or write of it happens under m_lock.
 */
using System;
using System.Threading.Tasks;
using Autodesk.Common.ServiceModel;
using JALVIREX.Common.Utils;
using JALVIREX.Core;
using JALVIREX.Logger;
using JALVIREX.Service.Config;
using JALVIREX.Service.Contracts;

namespace JALVIREX.Service.Initializer
{
    /// <summary>
    /// Starts and stops the file-operation service in this process: the core (once) and the WCF
    /// host of <see cref="IFileOperationsService"/> at the endpoint of the current instance id.
    /// </summary>
    public sealed class JalvirexServiceManager
    {
        private static readonly Lazy<JalvirexServiceManager> _lazy = new Lazy<JalvirexServiceManager>(() => new JalvirexServiceManager());
        private readonly object m_lock = new object();
        /// <summary>
        /// Null while no host exists; it is set as soon as a host is created, before the host
        /// finishes opening.
        /// </summary>
        private WcfServiceHost m_host;

        private JalvirexServiceManager()
        {
        }

        public static JalvirexServiceManager Instance => _lazy.Value;

        /// <summary>Whether the service host is open.</summary>
        public bool IsServiceStarted
        {
            // Because m_host is set before StartAsync completes, this returns true while a start
            // is still in progress.
            get { lock (m_lock) { return m_host != null; } }
        }

        public async Task StartJalvirexService(CoreInitSettings coreInitSettings)
        {
            if (coreInitSettings == null)
            {
                throw new ArgumentNullException(nameof(coreInitSettings));
            }

            // The core is started only when it is not running yet, so a restart of the host after
            // a stop reuses the running core.
            if (!FileOperationManager.IsInitialized)
            {
                var settings = new InitializationSettings(coreInitSettings.ProviderPipelineFolder, coreInitSettings.ProviderFolderPaths, coreInitSettings.ForceInitialLoadOfAllProviders,
                    coreInitSettings.RollingLogConfig, coreInitSettings.CoreConfigurationFileLocation);
                await JalvirexCoreInitializer.Instance.InitializeFileOperationSystem(settings, coreInitSettings.InitializationStatusCallback);
            }

            WcfServiceHost host;
            lock (m_lock)
            {
                // A second start, even one racing a start still in progress, fails here because
                // m_host is set before the host opens.
                if (m_host != null)
                {
                    throw new AlreadyInitializedException(Resource.ServiceAlreadyStartedEx);
                }
                var instanceId = ApplicationState.Instance.JALVIREXInstanceId;
                // A null, empty or whitespace-only instance id is all mapped to the empty string
                // for the configuration lookup.
                var config = WcfServiceConfigManager.Instance.GetServiceConfiguration(string.IsNullOrWhiteSpace(instanceId) ? string.Empty : instanceId);
                var bindingDetails = WcfServiceConfigManager.Instance.GetWcfServiceBindingDetails(config);
                host = new CommonServices(bindingDetails).CreateHost<IFileOperationsService>(new FileOperationsService(), null, false);
                // Set inside the lock but opened outside it, since C# does not allow await inside
                // a lock block.
                m_host = host;
            }

            try
            {
                await host.StartAsync();
                JalvirexRollingLog.Instance.LogInformation("File operations service started.");
            }
            catch
            {
                // The slot is cleared before the host is disposed, so IsServiceStarted stops
                // reporting true and a later start can retry; the original exception is then
                // rethrown.
                lock (m_lock)
                {
                    m_host = null;
                }
                host.Dispose();
                throw;
            }
        }

        public async Task StopJalvirexService()
        {
            WcfServiceHost host;
            lock (m_lock)
            {
                // Taking and clearing the host in one locked step means only one of two concurrent
                // stops gets the host; stopping with no host does nothing.
                host = m_host;
                m_host = null;
            }
            if (host != null)
            {
                await host.StopAsync();
                host.Dispose();
                JalvirexRollingLog.Instance.LogInformation("File operations service stopped.");
            }
        }
    }
}
