using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FilePropertyUtils;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.Log;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References;
using System;
using System.Globalization;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderViews
{
    /// <summary>
    /// Implements the <see cref="IFileOperationProvider"/> interface and
    /// provides a base for developing File Operation Providers.
    /// </summary>
	public abstract class FileOperationProviderBase : IFileOperationProvider
	{
        /// <summary>
        /// Initializes the File Operation Provider, must be called during the Initialize method call in a derived class.
        /// </summary>
        /// <exception cref="ArgumentNullException"> Thrown when If the required serialized data object for type IInitializationContext is null.</exception>
        /// <param name="initContext">An <see cref="IInitializationContext"/> object that provides initialization data to the provider.</param>
        public virtual void Initialize(IInitializationContext initContext)
        {
            // Fail here, before any shared state is touched, so a null context leaves the
            // singleton context and the logger unchanged.
            if (initContext == null)
                throw new ArgumentNullException(nameof(initContext));

            // The derived class supplies the configuration. A null result stops initialization,
            // because everything after this point depends on it.
            var configuration = GetProviderConfiguration();

            if (configuration == null)
                throw new ConfigurationNotFoundException(Resource.FOPConfigNotFoundException);

            // The file property service is set up only when the configuration declares one. Its
            // custom settings come from the file path the host passes in the context.
            if (configuration.FilePropertyServiceConfiguration != null)
            {
                var filePropCustomConfig = new FilePropertyServiceCustomConfiguration(initContext.CustomConfiguration.ProviderCustomConfigurationFilePath);
                FilePropertyService.Initialize(filePropCustomConfig);
            }

            // This must run before the configuration service is set and used. ConfigurationService
            // reads ProviderContext.Instance.FileOperationProviderConfiguration on every call.
            ProviderContext.Instance.SetFileOperationProviderConfiguration(configuration);
            ProviderContext.Instance.SetConfigurationService(new ConfigurationService(initContext.ConfigurationService));

            // Logging is optional. Without a host logger, initialization still succeeds and
            // nothing is written.
            if (initContext.Logger != null)
            {
                Logging.Logger = initContext.Logger;
                // For example, DisplayName "Step" and Version "1.0" give "Step Provider 1.0". This
                // name tags every later log entry.
                var providerName = $"{configuration.DisplayName} Provider {configuration.Version}";
                Logging.ProviderName = providerName;
                Logging.LogInfo(string.Format(CultureInfo.CurrentCulture, "Initializing {0}", providerName));
            }
        }

        /// <summary>
        /// Create an instance of the <see cref="FileOperationProviderBase"/> class.
        /// </summary>
        protected FileOperationProviderBase()
		{
		}

		/// <summary>
		/// Gets the File Operation Provider Configuration.
		/// </summary>
		/// <returns>File Operation Provider Configuration</returns>
		public abstract IFileOperationProviderConfiguration GetProviderConfiguration();

		/// <summary>
		/// Gets the file property service of the provider.
		/// </summary>
		/// <value>The file property service.</value>
		public abstract IFilePropertyService FilePropertyService
		{
			get;
		}

		/// <summary>
		/// Gets the file reference service of the provider.
		/// </summary>
		/// <value>The file reference service.</value>
		public abstract IFileReferenceService FileReferenceService
		{
			get;
		}
	}
}
