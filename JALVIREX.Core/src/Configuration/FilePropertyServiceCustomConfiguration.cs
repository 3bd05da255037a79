/*
 * Holds the custom configuration a file property service receives: the path of the provider's
 * custom configuration file and its block property settings. One constructor stores both values as
 * given. The other builds the block settings from a FilePropertiesCustomCfg and fills missing
 * parts with defaults.
 */
using JALVIREX.AddInFramework.FileOperationProviders.HostViews.FileProperties;
using JALVIREX.Core.Configuration.Currencies;
using BlockPropertyCfg = JALVIREX.AddInFramework.FileOperationProviders.HostViews.FileProperties.BlockPropertyCfg;

namespace JALVIREX.Core.Configuration
{
    internal class FilePropertyServiceCustomConfiguration : IFilePropertyServiceCustomConfiguration
    {
        /// <summary>
        /// Creates a new instance of <see cref="FilePropertyServiceCustomConfiguration"/>.
        /// </summary>
        public FilePropertyServiceCustomConfiguration(string providerCustomCfgFilePath, BlockPropertyCfg blockPropertyCfg)
        {
            this.ProviderCustomConfigurationFilePath = providerCustomCfgFilePath;

            this.BlockPropertyConfiguration = blockPropertyCfg;
        }

        public FilePropertyServiceCustomConfiguration(string providerCustomCfgFilePath, FilePropertiesCustomCfg customCfg)
        {
            // On a null customCfg only a warning is logged and the constructor returns, so both
            // properties stay null.
            if (customCfg == null)
            {
                JALVIREX.Logger.JalvirexRollingLog.Instance.LogWarning("FilePropertyServiceCustomConfiguration is invoked with null customCfg");
                return;
            }

            this.ProviderCustomConfigurationFilePath = providerCustomCfgFilePath;
            // A missing BlockPropertyCfg gives a default-constructed one. Otherwise a null
            // SupportsBlockProperty becomes false and a null BlockFilterNames is passed on as
            // null.
            this.BlockPropertyConfiguration = (customCfg.BlockPropertyCfg == null) ?
                                                new BlockPropertyCfg() :
                                                new BlockPropertyCfg(customCfg.BlockPropertyCfg.SupportsBlockProperty != null ? customCfg.BlockPropertyCfg.SupportsBlockProperty.Value : false,
                                                                        customCfg.BlockPropertyCfg.BlockFilterNames != null ? customCfg.BlockPropertyCfg.BlockFilterNames.Value : null);
        }

        public BlockPropertyCfg BlockPropertyConfiguration { get; set; }

        public string ProviderCustomConfigurationFilePath { get; private set; }
    }
}
