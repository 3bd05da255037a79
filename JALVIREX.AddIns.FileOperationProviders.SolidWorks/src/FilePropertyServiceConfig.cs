/*
 * Points the framework's file property service at the property-service section of the static
 * configuration shared through SolidWorksProviderConfiguration, so each instance returns that same
 * object rather than building its own.
 */
namespace JALVIREX.AddIns.FileOperationProviders.SolidWorks
{
    using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties;
    using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FilePropertyUtils;
    using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;

    public class FilePropertyServiceConfig : FilePropertyServiceConfigurationBase, IFilePropertyServiceConfiguration
    {
        #region IFilePropertyProviderConfiguration Members
        protected override JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FilePropertyUtils.FilePropertyServiceConfig GetFilePropertyServiceConfiguration()
        {
            return SolidWorksProviderConfiguration.Configuration.FilePropertyService;
        }

        #endregion
    }
}
