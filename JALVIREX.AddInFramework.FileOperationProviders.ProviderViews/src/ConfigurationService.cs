using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References;
using System;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderViews
{
    /// <summary>
    /// Provides a service for getting file reference configuration settings.
    /// </summary>
    public class ConfigurationService
    {
        private IConfigurationService m_ConfigurationService;

        /// <summary>
        /// Create an instance of the <see cref="ConfigurationService"/>
        /// </summary>
        /// <param name="configurationService">Target configuration service.</param>
        /// <exception cref="ArgumentNullException"> Thrown when read-only argument reference param value is null.</exception>
        public ConfigurationService(IConfigurationService configurationService)
        {
            // The wrapped host service is required, because every lookup is forwarded to it.
            if (configurationService == null)
            {
                throw new ArgumentNullException("ConfigurationService");
            }
            this.m_ConfigurationService = configurationService;
        }

        /// <summary>
        /// Gets the file reference service configuration.
        /// </summary>
        /// <returns>The file reference service configuration.</returns>
        public IFileReferenceServiceConfiguration GetFileRefServiceConfiguration()
        {
            // This requires ProviderContext to hold the provider configuration already, which
            // FileOperationProviderBase.Initialize sets up. The provider's UniqueId selects its
            // settings on the host side.
            Guid guid = ProviderContext.Instance.FileOperationProviderConfiguration.UniqueId;
            return this.m_ConfigurationService.GetFileRefServiceConfiguration(guid);
        }

        /// <summary>
        /// Gets the file reference service default configuration.
        /// </summary>
        /// <returns>The file reference service default configuration.</returns>
        public IFileReferenceServiceConfiguration GetFileRefServiceDefaultConfiguration()
        {
            // This returns the default from the provider's own configuration, not from the host.
            // It may differ from GetFileRefServiceConfiguration.
            return ProviderContext.Instance.FileOperationProviderConfiguration.FileReferenceServiceConfiguration;
        }
    }
}
