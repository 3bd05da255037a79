using JALVIREX.Service.Contracts;
using System.Threading.Tasks;

namespace JALVIREX.Administration.SettingsConsole.Services
{
    /// <summary>
    ///  Client Proxy wrapper for the FileConfigurationService (decorator pattern)
    /// </summary>
    /// <remarks>
    ///  Reduces the number of service proxy instances created by using the client proxy only during 
    ///  method invocations.
    /// </remarks>
    internal class ConfigurationServiceClient : ServiceClientBase
    {
        /// <summary>
        ///  Gets the configuration objects for all Providers
        /// </summary>
        /// <returns></returns>
        public async Task<ProviderConfig[]> GetAllProvidersAsync()
        {
            // Each call opens its own proxy and disposes it once the awaited result arrives, so no
            // channel outlives one request.
            return await ExecuteMethodAndReturnAsync(async jalvirexServiceProxy => await jalvirexServiceProxy.ConfigurationService.GetAllProvidersAsync());
        }

        /// <summary>
        ///   Gets Full path to the Log file.
        /// </summary>
        ///<returns></returns>
        public string GetServerLogPath()
        {
            // Runs synchronously and blocks the caller until the service answers; errors arrive as
            // plain Exception built by the base class.
            return ExecuteMethodAndReturn(jalvirexServiceProxy => jalvirexServiceProxy.ConfigurationService.GetServerLogPath());
        }

        /// <summary>
        ///   Gets Full path to the Configuration file.
        /// </summary>
        ///<returns></returns>
        public string GetServerConfigurationFile()
        {
            return ExecuteMethodAndReturn(jalvirexServiceProxy => jalvirexServiceProxy.ConfigurationService.GetServerConfigurationFile());
        }

        /// <summary>
        /// Gets the Configuration version
        /// </summary>
        /// <returns></returns>
        public string GetJalvirexVersion()
        {
            return ExecuteMethodAndReturn(jalvirexServiceProxy => jalvirexServiceProxy.ConfigurationService.GetJalvirexVersion());
        }

        /// <summary>
        /// Updates the configuration of one provider (used by the client)
        /// </summary>
        /// <param name="providerConfig"></param>
        /// <returns></returns>
        public bool UpdateProvider(ProviderConfig providerConfig)
        {
            // Returns the service's verdict; a false result is what callers use to decide whether
            // to roll back local edits.
            return ExecuteMethodAndReturn(jalvirexServiceProxy => jalvirexServiceProxy.ConfigurationService.UpdateProvider(providerConfig));
        }

        /// <summary>
        /// Updates the configuration of one provider (used by the client)
        /// </summary>
        /// <param name="providerConfig"></param>
        /// <returns></returns>
        public async Task<bool> UpdateProviderAsync(ProviderConfig providerConfig)
        {
            // Async twin of UpdateProvider; the proxy stays open until the awaited call completes,
            // because the using block wraps the await.
            return await ExecuteMethodAndReturnAsync(async jalvirexServiceProxy => await jalvirexServiceProxy.ConfigurationService.UpdateProviderAsync(providerConfig));
        }
    }
}
