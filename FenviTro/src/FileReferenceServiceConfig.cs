/*
 * Gives the framework the reference-service settings by reading them from ProviderConfig's shared
 * static Configuration, which is set up by ProviderConfig's static constructor when that field is
 * first touched. It also reports the always-empty property list.
 */
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.ReferenceUtils;

namespace FenviTro
{
    public class FileReferenceServiceConfig : FileReferenceServiceConfigurationBase, IFileReferenceServiceConfiguration
    {
        protected override JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.ReferenceUtils.FileReferenceServiceConfig GetFileReferenceServiceConfiguration()
        {
            return ProviderConfig.Configuration.ReferenceService;
        }

        public override JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.ProviderProperty[] Properties()
        {
            return FileReferenceProviderProperties.Array;
        }
    }
}
