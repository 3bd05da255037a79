using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FilePropertyUtils;

namespace JALVIREX.AddIns.FileOperationProviders.MSOfficeOpenXml
{
    /// <summary>
    /// Provides information about the specified file's properties
    /// and required information to allow updates of the file's properties.
    /// </summary>

    public class FilePropertyServiceConfig : FilePropertyServiceConfigurationBase, IFilePropertyServiceConfiguration
    {
        /// <summary>
        /// Hands the base class the file property section of this provider's configuration, so
        /// settings are read from that one place.
        /// </summary>
        protected override JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FilePropertyUtils.FilePropertyServiceConfig GetFilePropertyServiceConfiguration()
        {
            return MSOfficeOpenXmlProviderConfiguration.Configuration.FilePropertyService;
        }
    }
}
