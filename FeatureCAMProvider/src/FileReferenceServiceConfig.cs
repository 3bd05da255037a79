/*
 * Supplies the reference service's settings to the framework base class. These are the
 * reference-service part of the shared static configuration held by ProviderConfig, plus the
 * property list from FileReferenceProviderProperties, which is empty.
 */
using System;

using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;
using ProviderReferenceProperties = JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.ReferenceUtils;

namespace FeatureCAMProvider
{
        public class FileReferenceServiceConfig : FileReferenceServiceConfigurationBase, ProviderReferenceProperties.IFileReferenceServiceConfiguration
        {
        protected override JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.ReferenceUtils.FileReferenceServiceConfig GetFileReferenceServiceConfiguration()
        {
            return ProviderConfig.Configuration.ReferenceService;
        }

        /// <summary>
        /// Each call returns a fresh array, so changing it does not affect the stored list.
        /// </summary>
        public override ProviderProperty[] Properties()
        {
            return FileReferenceProviderProperties.Array;
        }     
    }
}
