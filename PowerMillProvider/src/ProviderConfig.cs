/*
 * Provider configuration that exposes the display name, id and version from Identity, a logo
 * loaded once from resources, and one static ProviderConfiguration. Both this class and
 * FileReferenceServiceConfig read that shared configuration. The reference service configuration
 * is created anew on each access, while the property service configuration is null.
 */
using System;
using System.AddIn;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties;
using Autodesk.Common.ExtensionMethods;

namespace PowerMillProvider
{
    [AddIn("PowerMillProvider", Version = Identity.Version, Description = Identity.Description_ProviderCfg, Publisher = Identity.Publisher)]
    public class ProviderConfig : ProviderConfigurationBase, IFileOperationProviderConfiguration
    {
        private static readonly byte[] brandLogo;

        static ProviderConfig()
        {
            // If reading the resource fails, the exception is swallowed, leaving brandLogo null.
            // BrandLogo then returns null instead of type initialization failing.
            try { brandLogo = Resource.file.ToByteArray(); }
            catch { }
        }
        public override String DisplayName { get { return Identity.DisplayName; } }

        public override byte[] BrandLogo { get { return brandLogo; } }

        /// <summary>
        /// Static and readonly, so every ProviderConfig and FileReferenceServiceConfig instance
        /// shares this one configuration object.
        /// </summary>
        internal static readonly ProviderConfiguration Configuration = new ProviderConfiguration();

        public override Guid UniqueId { get { return Identity.ProviderId; } }
        public override String Version { get { return Identity.Version; } }

        protected override ProviderConfiguration GetProviderConfiguration()
        {
            return ProviderConfig.Configuration;
        }

        public override IFileReferenceServiceConfiguration FileReferenceServiceConfiguration
        {
            get { return new FileReferenceServiceConfig(); }
        }

        public override IFilePropertyServiceConfiguration FilePropertyServiceConfiguration
        {
            get { return null; }
        }
    }
}
