/*
 * Supplies the framework with the property-service settings read from the shared static
 * Configuration, and with the fixed property list.
 */
using JALVIREX.Addins.FileServices.AutoCAD;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FilePropertyUtils;

namespace JALVIREX.AddIns.FileOperationProviders.AutoCAD
{
    public class FilePropertyServiceConfig : FilePropertyServiceConfigurationBase, IFilePropertyServiceConfiguration
    {
        protected override JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FilePropertyUtils.FilePropertyServiceConfig GetFilePropertyServiceConfiguration()
        {
            return AutoCADProviderConfiguration.Configuration.FilePropertyService;
        }

        protected override ProviderProperty[] GetProviderProperties()
        {
            // Returns the shared array itself, not a copy.
            return FilePropertiesProviderProperties.Array;
        }
    }
}
