/*
 * Exposes Inventor reference reading and updating to the provider framework by forwarding each
 * call unchanged, with its property manager instance, to the shared ReferenceService.Instance. It
 * keeps no state of its own between calls.
 */
using JALVIREX.AddIns.FileServices.Inventor;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.ReferenceUtils;
using JALVIREX.SDK.Common;

namespace JALVIREX.AddIns.FileOperationProviders.Inventor
{
    public class FileReferenceService : FileReferenceServiceBase
    {
        /// <summary>
        /// Tells the framework that UpdateReferences may be called for this provider.
        /// </summary>
        public override bool SupportsReferenceUpdates => true;

        public override GetReferencesResult GetReferences(SourceFile file, ProviderPropertyManagerInstance propertyManagerInstance)
        {
            return JALVIREX.AddIns.FileServices.Inventor.ReferenceService.Instance.GetReferences(file, propertyManagerInstance);
        }

        public override UpdateReferencesResult UpdateReferences(SourceFile file, FileReferenceIn[] references, ProviderPropertyManagerInstance propertyManagerInstance)
        {
            return JALVIREX.AddIns.FileServices.Inventor.ReferenceService.Instance.UpdateReferences(file, references, propertyManagerInstance);
        }
    }
}
