using System;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderViews
{
    /// <summary>
    /// A process-wide singleton that holds the provider configuration and configuration service set
    /// during Initialize. Both stay null until then.
    /// </summary>
    public class ProviderContext
    {
        /// <summary>
        /// By default, Lazy creates the instance once even when several threads ask for it at the
        /// same time.
        /// </summary>
        private static readonly Lazy<ProviderContext> _lazy = new Lazy<ProviderContext>(() => new ProviderContext());

        private ProviderContext()
        {
        }

        /// <summary>
        /// Gets the instance of the context.
        /// </summary>
        /// <value>The instance.</value>
        public static ProviderContext Instance { get { return _lazy.Value; } }

        /// <summary>
        /// Gets the configuration service.
        /// </summary>
        /// <value>The configuration service.</value>
        public ConfigurationService ConfigurationService { get; private set; }

        /// <summary>
        /// Gets the file operation provider configuration.
        /// </summary>
        /// <value>The file operation provider configuration.</value>
        internal IFileOperationProviderConfiguration FileOperationProviderConfiguration { get; private set; }

        /// <summary>
        /// Sets the type of the configuration service.
        /// </summary>
        /// <param name="configurationService">The configuration service.</param>
        /// <exception cref="ArgumentNullException">configurationService</exception>
        internal void SetConfigurationService(ConfigurationService configurationService)
        {
            // Null is rejected, so once set, ConfigurationService is never null. A second call
            // replaces the earlier value.
            if (configurationService == null)
                throw new ArgumentNullException("ConfigurationService");

            ConfigurationService = configurationService;
        }

        /// <summary>
        /// Sets the type of the file operation provider configuration.
        /// </summary>
        /// <param name="fileOperationProviderConfiguration">The file operation provider configuration.</param>
        /// <exception cref="ArgumentNullException">FileOperationProviderConfiguration</exception>
        internal void SetFileOperationProviderConfiguration(IFileOperationProviderConfiguration fileOperationProviderConfiguration)
        {
            // ConfigurationService reads this value, so it must be set first. Null is rejected,
            // and a later call overwrites the earlier value.
            if (fileOperationProviderConfiguration == null)
                throw new ArgumentNullException("FileOperationProviderConfiguration");
            FileOperationProviderConfiguration = fileOperationProviderConfiguration;
        }
    }
}
