/*
 * Supplies the file property service settings: the service section comes from the static
 * configuration owned by MSOfficeProviderConfiguration, and the provider property list comes from
 * FilePropertiesProviderProperties, which is empty.
 */
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FilePropertyUtils;

namespace JALVIREX.AddIns.FileOperationProviders.MSOffice
{
    public class FilePropertyServiceConfig : FilePropertyServiceConfigurationBase, IFilePropertyServiceConfiguration
    {
        protected override JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FilePropertyUtils.FilePropertyServiceConfig GetFilePropertyServiceConfiguration()
        {
            return MSOfficeProviderConfiguration.Configuration.FilePropertyService;
        }

        protected override ProviderProperty[] GetProviderProperties()
        {
            return FilePropertiesProviderProperties.Array;
        }
    }
}
