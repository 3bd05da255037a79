/*
 * Supplies the framework's reference-service configuration base with Inventor data: the settings
 * come from the static Configuration held by InventorProviderConfiguration, and the public
 * Properties list comes from FileReferencesProviderProperties.Array.
 */
using JALVIREX.AddIns.FileServices.Inventor;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.ReferenceUtils;

namespace JALVIREX.AddIns.FileOperationProviders.Inventor
{
    public class FileReferenceServiceConfig : FileReferenceServiceConfigurationBase, IFileReferenceServiceConfiguration
    {
        protected override JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.ReferenceUtils.FileReferenceServiceConfig GetFileReferenceServiceConfiguration() => InventorProviderConfiguration.Configuration.ReferenceService;

        public override ProviderProperty[] Properties() => FileReferencesProviderProperties.Array;
    }
}
