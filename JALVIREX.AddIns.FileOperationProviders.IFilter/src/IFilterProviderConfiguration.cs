namespace JALVIREX.AddIns.FileOperationProviders.IFilter
{
    using System;
    using System.AddIn;

    using Autodesk.Common.ExtensionMethods;

    using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;
    using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties;
    using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References;

    using JALVIREX.Addins.FileServices.IFilter;

    /// <summary>
    /// Configures the IFilter provider.
    /// </summary>
    [AddIn(Identity.DisplayName, Version = Identity.Version, Description = Identity.DescriptionProviderCfg, Publisher = Identity.Publisher)]
    public class IFilterProviderConfiguration : ProviderConfigurationBase, IFileOperationProviderConfiguration
    {
        /// <summary>
        /// The icon value for provider icon (array of bytes in .ico format)
        /// </summary>
        private static readonly byte[] _icon;

        /// <summary>
        /// The provider configuration.
        /// </summary>
        internal static readonly ProviderConfiguration Configuration = new ProviderConfiguration();

        /// <summary>
        /// Initializes static members of the <see cref="IFilterProviderConfiguration"/> class.
        /// </summary>
        static IFilterProviderConfiguration()
        {
            try
            {
                // A failure to load the icon is swallowed, leaving _icon null so type
                // initialization still succeeds and Icon returns null.
                _icon = Resource.file.ToByteArray();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Gets the provider display name.
        /// </summary>
        public override string DisplayName
        {
            get { return Identity.DisplayName; }
        }

        /// <summary>
        /// Gets the provider icon. 
        /// </summary>
        public override byte[] Icon
        {
            // May be null if the icon resource failed to convert.
            get { return _icon; }
        }

        /// <summary>
        /// Gets the unique identifier per provider configuration.
        /// </summary>
        public override Guid UniqueId
        {
            // Must match the ProviderIdString used in the AddIn qualification data, since both
            // come from Identity.
            get { return Identity.ProviderId; }
        }

        /// <summary>
        /// Gets the file reference service configuration.
        /// </summary>
        public override IFileReferenceServiceConfiguration FileReferenceServiceConfiguration
        {
            // No reference service configuration, matching the null FileReferenceService on the
            // provider.
            get { return null; }
        }

        /// <summary>
        /// Gets the file properties configuration.
        /// </summary>
        public override IFilePropertyServiceConfiguration FilePropertyServiceConfiguration
        {
            // A new instance per access; each one reads the same static Configuration.
            get { return new FilePropertiesServiceConfig(); }
        }

        /// <summary>
        /// Gets complete configuration for this provider.
        /// </summary>
        /// <returns>Provider configuration.</returns>
        protected override ProviderConfiguration GetProviderConfiguration()
        {
            // A single static instance shared by every configuration object and by
            // FilePropertiesServiceConfig.
            return Configuration;
        }
    }
}
