/*
 * Supplies the provider's configuration to the host. Display name, version and unique id come from
 * Identity, and the brand logo is read from embedded resources. It also builds the reference and
 * property service configurations. The static Configuration object is returned by
 * GetProviderConfiguration, and both service config classes read their sections from it.
 */
using System;
using System.AddIn;
using System.AddIn.Pipeline;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References;
using Autodesk.Common.ExtensionMethods;
using Resource = global::AliasFOP.Resource;

namespace AliasFOP
{
    [AddIn(Identity.ProviderName, Version = Identity.Version, Description = Identity.Description_ProviderCfg, Publisher = Identity.Publisher)]
    public class ProviderConfig : ProviderConfigurationBase, IFileOperationProviderConfiguration
    {
        private static readonly byte[] brandLogo;
        internal static readonly ProviderConfiguration Configuration = new ProviderConfiguration();

        static ProviderConfig()
        {
            // Any failure while reading the logo resource is swallowed, leaving brandLogo null.
            // BrandLogo then returns null instead of the type initializer failing.
            try
            {
                brandLogo = Resource.file.ToByteArray();
            }
            catch { }
        }

        public override string DisplayName => Identity.DisplayName;

        public override byte[] BrandLogo => brandLogo;

        public override Guid UniqueId => Identity.ProviderId;

        public override string Version { get { return Identity.Version; } }

        protected override ProviderConfiguration GetProviderConfiguration()
        {
            return Configuration;
        }

        public override IFileReferenceServiceConfiguration FileReferenceServiceConfiguration => new FileReferenceServiceConfig();

        public override IFilePropertyServiceConfiguration FilePropertyServiceConfiguration => new FilePropertyServiceConfig();

    }
}
