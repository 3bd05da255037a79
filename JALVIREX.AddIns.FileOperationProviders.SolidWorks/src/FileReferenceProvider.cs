/*
 * Exposes reference reading and updating to the framework by passing each call straight to the
 * shared FileReferenceService singleton, along with the property manager instance.
 */
namespace JALVIREX.AddIns.FileOperationProviders.SolidWorks
{
    using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References;
    using JALVIREX.Addins.FileServices.SolidWorks;
    using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.ReferenceUtils;
    using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;
    using JALVIREX.SDK.Common;

    internal class FileReferenceProvider : FileReferenceServiceBase
    {
        /// <summary>
        /// Reports that UpdateReferences is supported, so the framework may call it with new
        /// references for a file.
        /// </summary>
        public override bool SupportsReferenceUpdates
        {
            get
            {
                return true;
            }
        }

        public override GetReferencesResult GetReferences(SourceFile file, ProviderPropertyManagerInstance propertyManagerInstance)
        {
           // The service's result is returned as is, with no checks here.
           return FileReferenceService.Instance.GetReferences(file, propertyManagerInstance);
        }

        public override UpdateReferencesResult UpdateReferences(SourceFile file, FileReferenceIn[] references, ProviderPropertyManagerInstance propertyManagerInstance)
        {
            return FileReferenceService.Instance.UpdateReferences(file, references, propertyManagerInstance);
        }
    }
}
