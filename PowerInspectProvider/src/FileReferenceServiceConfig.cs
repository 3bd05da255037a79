/*
 * Exposes the reference service's configuration to the add-in framework. It returns the settings
 * object held statically by ProviderConfig and the property list from
 * FileReferenceProviderProperties.
 */
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.ReferenceUtils;

namespace PowerInspectProvider
{
    public class FileReferenceServiceConfig : FileReferenceServiceConfigurationBase, IFileReferenceServiceConfiguration
    {
        protected override JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.ReferenceUtils.FileReferenceServiceConfig GetFileReferenceServiceConfiguration()
        {
            // This is the static instance, so every config object returned here shares one set of
            // settings.
            return ProviderConfig.Configuration.ReferenceService;
        }

        public override ProviderProperty[] Properties()
        {
            return FileReferenceProviderProperties.Array;
        }
    }
}
