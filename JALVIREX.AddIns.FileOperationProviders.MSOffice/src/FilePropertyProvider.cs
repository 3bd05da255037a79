/*
 * Exposes file property reading and writing for the provider. Reads are handed to the shared
 * FilePropertyService together with this provider's configuration and ID. Updates require a
 * compound structured storage file: the set storage is opened once, and each writable property is
 * written through its own PropertyStorage sharing that handle. A per-property Updated or Failed
 * entry is collected for each property before the handle is released. The overall status stays
 * Processed once the storage opens, so individual failures show only in the entries.
 */
using System.Collections.Generic;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FilePropertyUtils;
using JALVIREX.Addins.FileServices.IFilter;
using JALVIREX.AddIns.FileOperationProviders.MSOffice.FileProperty;
using JALVIREX.SDK.Common;

namespace JALVIREX.AddIns.FileOperationProviders.MSOffice
{
    public class FilePropertyProvider : FilePropertyServiceBase
    {
        public override bool SupportsFilePropertiesUpdates
        {
            get { return true; }
        }

        public override string ProviderId
        {
            get { return Identity.ProviderIdString; }
        }

        public override GetFilePropertiesResult GetFileProperties(SourceFile file, ProviderPropertyManagerInstance propertyManagerInstance)
        {
            return FilePropertyService.Instance.GetFileProperties(file, propertyManagerInstance, FilePropertyConfiguration, ProviderId);
        }

        public override UpdateFilePropertiesResult UpdateFileProperties(SourceFile file, JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties.FileProperty[] fileProperties, ProviderPropertyManagerInstance propertyManagerInstance)
        {
            List<UpdatedFileProperty> updatedFiles = new List<UpdatedFileProperty>();

            // StgIsStorageFile must return zero; this check runs before the empty-array check, so
            // even an empty request on another file type reports ProcessedWithErrors with no
            // entries.
            if (!PropertyStorageUtils.IsCompoundFile(file.FileName))
            {
                return new UpdateFilePropertiesResult(null, null, ProcessedStatus.ProcessedWithErrors,
                    new System.NotSupportedException(Resource.FileNotSupportStructuredStorage));
            } 

            // An empty request returns Processed with an empty entry list and opens nothing.
            if (fileProperties.Length < 1)
            {
                return new UpdateFilePropertiesResult(updatedFiles.ToArray(), null, ProcessedStatus.Processed, null);
            }
            IPropertySetStorage iPropSetStg = null;
            try
            {
                iPropSetStg = PropertyStorageUtils.GetPropertySetStorage(file.FileName);
            }
            catch (System.Exception exc)
            {
                // If opening fails, the result is NotProcessed and carries the thrown exception.
                return new UpdateFilePropertiesResult(null, null, ProcessedStatus.NotProcessed, exc);
            }

            foreach (JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties.FileProperty fileProperty in fileProperties)
            {
                // Read-only properties are reported as failed without touching the file.
                if (fileProperty.ReadWrite == ReadWriteEnum.Read)
                {
                    updatedFiles.Add(new UpdatedFileProperty(fileProperty, FileState.Failed, string.Empty,
                        new System.Exception(Resource.FailToWritebackToFile)));
                    continue;
                }

                try
                {
                    // Each property gets a fresh PropertyStorage over the same set storage, which
                    // PropertyStorage never releases.
                    PropertyStorage propStg = new PropertyStorage(iPropSetStg);
                    System.Exception updateResult = propStg.UpdateProperty(fileProperty);

                    if (updateResult != null)
                    {
                        updatedFiles.Add(new UpdatedFileProperty(fileProperty, FileState.Failed, string.Empty, updateResult));
                        continue;
                    }
                    updatedFiles.Add(new UpdatedFileProperty(fileProperty, FileState.Updated, string.Empty, null));
                }
                catch (System.Exception exc)
                {
                    // Exceptions thrown by UpdateProperty, such as one for an invalid boolean
                    // string, are caught here so the remaining properties are still processed.
                    updatedFiles.Add(new UpdatedFileProperty(fileProperty, FileState.Failed,null, exc));
                }
            }
            // Reached after the loop because every iteration catches its own exceptions.
            PropertyStorageUtils.ReleasePropertySetStorage(iPropSetStg);

            return new UpdateFilePropertiesResult(updatedFiles.ToArray(), null, ProcessedStatus.Processed, null);
        }
    }
}
