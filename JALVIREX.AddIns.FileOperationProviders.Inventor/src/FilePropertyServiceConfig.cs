/*
 * Supplies the framework's property-service configuration base with Inventor data: the settings
 * come from the static Configuration held by InventorProviderConfiguration, and the advertised
 * provider properties come from FilePropertiesProviderProperties.Array.
 */
using JALVIREX.AddIns.FileServices.Inventor;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FilePropertyUtils;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties;

namespace JALVIREX.AddIns.FileOperationProviders.Inventor
{
    public class FilePropertyServiceConfig : FilePropertyServiceConfigurationBase, IFilePropertyServiceConfiguration
    {
        protected override JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FilePropertyUtils.FilePropertyServiceConfig GetFilePropertyServiceConfiguration() => InventorProviderConfiguration.Configuration.FilePropertyService;

        protected override ProviderProperty[] GetProviderProperties() => FilePropertiesProviderProperties.Array;
    }
}
