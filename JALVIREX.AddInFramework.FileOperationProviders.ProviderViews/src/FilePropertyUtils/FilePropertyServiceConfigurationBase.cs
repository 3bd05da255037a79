/*
 * Supplies the property service's settings from the object GetFilePropertyServiceConfiguration
 * returns, while the property list comes from GetProviderProperties, which returns null unless
 * overridden. Every setting getter fetches that object again through Config, so a derived class
 * decides whether it is cached, and a missing configuration surfaces as
 * ConfigurationNotFoundException on the first setting read rather than at construction.
 */
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties;
using JALVIREX.SDK.Common;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FilePropertyUtils
{
    /// <summary>
    /// Base of a provider's property-service configuration: the settings come from the
    /// FilePropertyService.* keys of the provider's configuration, the properties from the derived class.
    /// </summary>
    public abstract class FilePropertyServiceConfigurationBase : IFilePropertyServiceConfiguration
    {
        protected abstract FilePropertyServiceConfig GetFilePropertyServiceConfiguration();

        protected virtual ProviderProperty[] GetProviderProperties()
        {
            return null;
        }

        public virtual BoolCfg SupportCustomConfiguration => Config.SupportCustomConfiguration;

        public virtual EnabledStatusCfg Enabled => Config.Enabled;

        public virtual BoolCfg CacheEnabled => Config.CacheEnabled;

        public virtual BoolCfg ThreadSafe => Config.ThreadSafe;

        public virtual StringsCfg SupportedExtensions => Config.SupportedExtensions;

        public virtual StringsCfg UnsupportedExtensions => Config.UnsupportedExtensions;

        public virtual IntegerCfg Priority => Config.Priority;

        public virtual ProviderProperty[] Properties()
        {
            return GetProviderProperties();
        }

        /// <summary>
        /// Null is an error here; no default settings stand in for an absent configuration.
        /// </summary>
        private FilePropertyServiceConfig Config
        {
            get
            {
                var config = GetFilePropertyServiceConfiguration();
                if (config == null)
                    throw new ConfigurationNotFoundException(Resource.FOPConfigNotFoundException);
                return config;
            }
        }
    }
}
