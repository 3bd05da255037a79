/*
 * Connects the framework's property-service configuration base to this provider. It returns the
 * FilePropertyService section of the shared static ProviderConfig.Configuration, and the
 * definitions from FilePropertyProviderProperties, which currently yield an empty array.
 */
using System;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FilePropertyUtils;

namespace AliasFOP
{
    public class FilePropertyServiceConfig : FilePropertyServiceConfigurationBase, IFilePropertyServiceConfiguration
    {
        protected override JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FilePropertyUtils.FilePropertyServiceConfig GetFilePropertyServiceConfiguration()
        {
            // This reads from the one static instance, so it sees the same object that
            // ProviderConfig.GetProviderConfiguration returns.
            return ProviderConfig.Configuration.FilePropertyService;
        }

        protected override ProviderProperty[] GetProviderProperties()
        {
            return FilePropertyProviderProperties.Array;
        }

    }
}
