/*
 * Gives the add-in framework the provider's configuration. It reports display name, id and version
 * from Identity, the logo, the single static ProviderConfiguration, and a new reference-service
 * config on each request. The static constructor loads the logo bytes once; if that load throws,
 * the exception is swallowed and BrandLogo stays null.
 */
#pragma warning disable S3358
#region using

using System;
using System.AddIn;
using Autodesk.Common.ExtensionMethods;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References;

#endregion

namespace PowerInspectProvider
{
    [AddIn("PowerInspectProvider", Publisher = Identity.Publisher, Version = Identity.Version,
        Description = Identity.Description_ProviderCfg)]
    public class ProviderConfig : ProviderConfigurationBase, IFileOperationProviderConfiguration
    {
        private static readonly byte[] brandLogo;
        /// <summary>
        /// Shared with FileReferenceServiceConfig, which reads its ReferenceService member, so
        /// settings held here reach the reference service.
        /// </summary>
        internal static readonly ProviderConfiguration Configuration = new ProviderConfiguration();

        #region static ctor

        static ProviderConfig()
        {
            try
            {
                brandLogo = Resource.file.ToByteArray();
            }
            catch
            {
                // ignored
            }
        }
        #endregion

        #region ConfigurationHelperBase OVERRIDES

        public override string DisplayName => Identity.DisplayName;
        public override byte[] BrandLogo => brandLogo;
        public override Guid UniqueId => Identity.ProviderId;
        public override string Version => Identity.Version;

        protected override ProviderConfiguration GetProviderConfiguration()
        {
            return Configuration;
        }
        #endregion

        #region IFileOperationProviderConfiguration

        public override IFileReferenceServiceConfiguration FileReferenceServiceConfiguration => new FileReferenceServiceConfig();

        /// <summary>
        /// Null, which matches Provider.FilePropertyService: no file property service exists to
        /// configure.
        /// </summary>
        public override IFilePropertyServiceConfiguration FilePropertyServiceConfiguration => null;

        #endregion
    }
}
