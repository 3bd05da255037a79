/*
 * Supplies the framework with the reference-service settings read from the shared static
 * Configuration, and with the reference property list.
 */
using System.Collections.Generic;
using JALVIREX.Addins.FileServices.AutoCAD;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.ReferenceUtils;

namespace JALVIREX.AddIns.FileOperationProviders.AutoCAD
{
    public class FileReferenceServiceConfig : FileReferenceServiceConfigurationBase, IFileReferenceServiceConfiguration
    {
        protected override JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.ReferenceUtils.FileReferenceServiceConfig GetFileReferenceServiceConfiguration()
        {
            return AutoCADProviderConfiguration.Configuration.ReferenceService;
        }

        public override ProviderProperty[] Properties()
        {
            // The array is copied into a new list and back out, so each call returns a fresh array
            // and callers cannot change the shared one.
            var list = new List<ProviderProperty>();
            list.AddRange(FileReferencesProviderProperties.Array);
            
            return list.ToArray();
        }
    }
}
