/*
 * Configuration object for the reference service. It returns the ReferenceService settings held on
 * ProviderConfig's static Configuration instance and the property list from
 * FileReferenceProviderProperties.
 */
using System.AddIn;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.ReferenceUtils;

namespace PowerMillProvider
{
    public class FileReferenceServiceConfig : FileReferenceServiceConfigurationBase, IFileReferenceServiceConfiguration
    {
        /// <summary>
        /// Reads the single static ProviderConfiguration instance, so every configuration object
        /// sees the same reference service settings.
        /// </summary>
        protected override JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.ReferenceUtils.FileReferenceServiceConfig GetFileReferenceServiceConfiguration()
        {
            return ProviderConfig.Configuration.ReferenceService;
        }

        public override ProviderProperty[] Properties()
        {
            return FileReferenceProviderProperties.Array;
        }
    }
}
