/*
 * Describes a provider configuration add-in: identity, display name and the two service
 * configurations are left abstract, the about-box values default to null, and the loading settings
 * are read from the Provider section of what GetProviderConfiguration returns. That method is
 * called anew on each setting read, so a null result throws ConfigurationNotFoundException at that
 * read, not when the object is created.
 */
using System;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References;
using JALVIREX.SDK.Common;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderViews
{
    /// <summary>
    /// Base of a provider's configuration add-in: the settings come from the provider's
    /// <see cref="ProviderConfiguration"/> (its .dll.config); identity and services from the derived class.
    /// </summary>
    public abstract class ProviderConfigurationBase : IFileOperationProviderConfiguration
    {
        protected abstract ProviderConfiguration GetProviderConfiguration();

        public abstract Guid UniqueId { get; }

        public abstract string DisplayName { get; }

        public virtual byte[] Icon => null;

        /// <summary>
        /// GetType() yields the runtime type, so this reports the assembly version of the derived
        /// provider class, not of this base library.
        /// </summary>
        public virtual string Version => GetType().Assembly.GetName().Version.ToString();

        public virtual byte[] BrandLogo => null;

        public virtual string ReleaseInfo => null;

        public virtual string Copyright => null;

        public virtual string LicenseInfoSource => null;

        public virtual string Credits => null;

        public virtual EnabledStatusCfg Enabled => Config.Provider.Enabled;

        public virtual IntegerCfg Instances => Config.Provider.Instances;

        public virtual ProcessesTypeCfg Processes => Config.Provider.Processes;

        public virtual BoolCfg LoadOnDemand => Config.Provider.LoadOnDemand;

        public virtual IntegerCfg UnloadAfterMinutesOfInactivity => Config.Provider.UnloadAfterMinutesOfInactivity;

        public virtual BoolCfg ShowAboutInfo => Config.Provider.ShowAboutInfo;

        public abstract IFileReferenceServiceConfiguration FileReferenceServiceConfiguration { get; }

        public abstract IFilePropertyServiceConfiguration FilePropertyServiceConfiguration { get; }

        /// <summary>
        /// Null unless overridden; there is no protected hook here as in the property-service base,
        /// so a derived class overrides this method itself.
        /// </summary>
        public virtual ProviderProperty[] Properties()
        {
            return null;
        }

        private ProviderConfiguration Config
        {
            get
            {
                var config = GetProviderConfiguration();
                if (config == null)
                    throw new ConfigurationNotFoundException(Resource.FOPConfigNotFoundException);
                return config;
            }
        }
    }
}
