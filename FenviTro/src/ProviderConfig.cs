/*
 * Describes the provider to the add-in framework. The display name, version and unique id come
 * from Identity, the logo comes from an embedded resource, and the reference-service settings come
 * from one static Configuration shared by every instance.
 */
using System;
using System.AddIn;
using Autodesk.Common.ExtensionMethods;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References;

namespace FenviTro
{
    [AddIn(Identity.ProviderName, Version = Identity.Version, Description = Identity.Description_ProviderCfg, Publisher = Identity.Publisher)]
    public class ProviderConfig : ProviderConfigurationBase, IFileOperationProviderConfiguration
    {
        // This sets the logo that will display on the "Installed Apps" tab
        private static readonly byte[] brandLogo = null;

        internal static readonly ProviderConfiguration Configuration = null;

        static ProviderConfig()
        {
            Configuration = new ProviderConfiguration();

            // A failure converting Resource.file is swallowed, so BrandLogo returns null instead
            // of the type failing to initialise.
            try
            {
                brandLogo = Resource.file.ToByteArray();
            }
            catch
            {
            }
        }

        public override string DisplayName => Identity.DisplayName;

        public override byte[] BrandLogo => brandLogo;

        public override Guid UniqueId => Identity.ProviderId;

        public override string Version => Identity.Version;

        protected override ProviderConfiguration GetProviderConfiguration() => Configuration;

        public override IFileReferenceServiceConfiguration FileReferenceServiceConfiguration => new FileReferenceServiceConfig();

        /// <summary>
        /// Null here matches Provider returning no FilePropertyService.
        /// </summary>
        public override IFilePropertyServiceConfiguration FilePropertyServiceConfiguration => null;
    }
}
