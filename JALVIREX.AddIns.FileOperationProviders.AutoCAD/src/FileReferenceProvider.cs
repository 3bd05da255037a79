/*
 * Serves reference reads and updates by forwarding each call to a FileReferenceService fetched for
 * the given property manager instance. Changes to property values are stored by the base class
 * first and then passed to DbxServiceBase.
 */
using JALVIREX.Addins.FileServices.AutoCAD;
using JALVIREX.Addins.FileServices.Common.DbxUtils;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.ReferenceUtils;
using JALVIREX.SDK.Common;
using System.Collections.Generic;

namespace JALVIREX.AddIns.FileOperationProviders.AutoCAD
{
    public class FileReferenceProvider : FileReferenceServiceBase
    {
        public override bool SupportsReferenceUpdates => true;

        public override void UpdateProperties(ProviderProperty[] properties, IList<string> values)
        {
            // The base stores the values first, and DbxServiceBase is told about them only
            // afterwards.
            base.UpdateProperties(properties, values);

            DbxServiceBase.PropertiesUpdated(properties);
        }

        public override GetReferencesResult GetReferences(SourceFile file, ProviderPropertyManagerInstance propertyManagerInstance)
        {
            return FileReferenceService.GetInstance(propertyManagerInstance).GetReferences(file);
        }

        public override UpdateReferencesResult UpdateReferences(SourceFile file, FileReferenceIn[] references,
            ProviderPropertyManagerInstance propertyManagerInstance)
        {
            return FileReferenceService.GetInstance(propertyManagerInstance).UpdateReferences(file, references);
        }
    }
}
