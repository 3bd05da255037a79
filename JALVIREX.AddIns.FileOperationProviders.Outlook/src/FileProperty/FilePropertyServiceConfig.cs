/*
 * Supplies the base configuration class with this provider's file property settings, read from the
 * static configuration shared with OutlookProviderConfiguration, and with an empty provider
 * property list from FilePropertiesProviderProperties.
 */
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FilePropertyUtils;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties;

namespace JALVIREX.AddIns.FileOperationProviders.Outlook.FileProperty
{
    public class FilePropertyServiceConfig : FilePropertyServiceConfigurationBase, IFilePropertyServiceConfiguration
    {
        protected override JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FilePropertyUtils.FilePropertyServiceConfig GetFilePropertyServiceConfiguration()
        {
            return OutlookProviderConfiguration.Configuration.FilePropertyService;
        }

        protected override ProviderProperty[] GetProviderProperties()
        {
            return FilePropertiesProviderProperties.Array;
        }
    }
}
