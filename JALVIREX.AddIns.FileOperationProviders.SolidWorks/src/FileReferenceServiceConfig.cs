/*
 * Supplies the reference service's configuration from the reference-service section of the shared
 * static provider configuration, and declares no provider-specific properties.
 */
namespace JALVIREX.AddIns.FileOperationProviders.SolidWorks
{
    using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.ReferenceUtils;
    using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References;
    using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;
    using JALVIREX.SDK.Common;

    internal class FileReferenceServiceConfig : FileReferenceServiceConfigurationBase, IFileReferenceServiceConfiguration
    {
        protected override JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.ReferenceUtils.FileReferenceServiceConfig GetFileReferenceServiceConfiguration()
        {
            return SolidWorksProviderConfiguration.Configuration.ReferenceService;
        }

        public override ProviderProperty[] Properties()
        {
            // An empty array, not null, so callers can enumerate it without a null check.
            return new ProviderProperty[] { };
        }
    }
}
