/*
 * Connects the framework's reference-service configuration base to this provider. It returns the
 * ReferenceService section of the shared static ProviderConfig.Configuration, and the empty
 * definitions from FileReferenceProviderProperties.
 */
using System;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.ReferenceUtils;

namespace AliasFOP
{
    public class FileReferenceServiceConfig : FileReferenceServiceConfigurationBase, IFileReferenceServiceConfiguration
    {
        protected override JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.ReferenceUtils.FileReferenceServiceConfig GetFileReferenceServiceConfiguration()
        {
            return ProviderConfig.Configuration.ReferenceService;
        }

        public override ProviderProperty[] Properties()
        {
            // Each call returns a new copy, so callers cannot change the static list.
            return FileReferenceProviderProperties.Array;
        }

    }
}
