/*
 * Holds the logger, custom configuration and configuration service handed to add-in file operation
 * providers through IInitializationContext. All three are set by the constructor and exposed
 * read-only through the interface. Afterwards only the logger can be replaced, through SetLogger;
 * the other two keep their constructor values.
 */
using JALVIREX.AddInFramework.FileOperationProviders.HostViews;
using JALVIREX.Core.Caching;

namespace JALVIREX.Core.Common {
    class InitializationContext : JALVIREX.AddInFramework.FileOperationProviders.HostViews.IInitializationContext {
        #region Private memebers

        private JALVIREX.AddInFramework.FileOperationProviders.HostViews.ILogger m_Logger;

        #endregion
        #region IInitializationContext members

        public JALVIREX.AddInFramework.FileOperationProviders.HostViews.ILogger Logger {
            get { return m_Logger; }
            private set { m_Logger = value; }
        }

        public JALVIREX.AddInFramework.FileOperationProviders.HostViews.ICustomConfiguration CustomConfiguration {
            get;
            private set;
        }

        public JALVIREX.AddInFramework.FileOperationProviders.HostViews.IConfigurationService ConfigurationService
        {
            get; private set;
        }

        #endregion

        /// <summary>
        /// Leaves the logger, custom configuration and configuration service all null, so callers
        /// that use this constructor must supply a logger through SetLogger before anything reads
        /// Logger.
        /// </summary>
        public InitializationContext() : this(null, null, null) { }

        public InitializationContext(JALVIREX.AddInFramework.FileOperationProviders.HostViews.ILogger logger, JALVIREX.AddInFramework.FileOperationProviders.HostViews.ICustomConfiguration customCfg, JALVIREX.AddInFramework.FileOperationProviders.HostViews.IConfigurationService configurationService) {
            this.Logger = logger;
            CustomConfiguration = customCfg;
            ConfigurationService = configurationService;
        }

        /// <summary>
        /// Replaces the logger in place, so every holder of this context sees the new logger on its
        /// next read of Logger.
        /// </summary>
        public void SetLogger(AddInFramework.FileOperationProviders.HostViews.ILogger logger) {
            this.Logger = logger;
        }
    }
}
