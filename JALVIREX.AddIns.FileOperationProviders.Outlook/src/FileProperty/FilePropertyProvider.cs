/*
 * Reads a file's properties through the singleton FilePropertyMgr, maps each raw entry to a
 * configured property definition, and reports the outcome as a result object. GetFileProperties
 * has the manager fill a list and turns any status other than SUCCESS into an exception, returning
 * at once with no properties. On success, each entry is looked up by property id, property-set id
 * and data type under this provider's id, and matches are returned with their values. If mapping
 * throws, the properties collected so far are still returned, marked ProcessedWithErrors. Updates
 * are not supported: UpdateFileProperties always returns NotProcessed with a
 * NotSupportedException.
 */
using Common.ManagedUtils.PropertyUtil;
using JALVIREX.AddIns.FileOperationProviders.Outlook;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FilePropertyUtils;
using JALVIREX.Common.Utils;
using JALVIREX.SDK.Common;
using OutlookMsgPropertyMgr;
using System;
using System.Collections.Generic;
using System.IO;

namespace JALVIREX.AddIns.FileOperationProviders.Outlook.FileProperty
{
    using FileProperty = JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties.FileProperty;

    public class FilePropertyProvider : FilePropertyServiceBase
    {
        public override bool SupportsFilePropertiesUpdates => false;

        public override string ProviderId =>Identity.ProviderIdString;

        public override GetFilePropertiesResult GetFileProperties(SourceFile file, ProviderPropertyManagerInstance propertyManagerInstance)
        {
            var properties = new List<FilePropertyData>();
            // The manager fills `properties` in place and returns a status; the list is read only
            // when that status is SUCCESS.
            var getFileStatus = FilePropertyMgr.Instance().GetFileProperties(file.FileName, properties);

            List<FileProperty> fileProperties = new List<FileProperty>();
            // Per-property provider results are never filled in, so every return passes this empty
            // array.
            var result = Array.Empty<ProviderPropertyResult>();
            Exception exception = null;

            // Each known failure status becomes an exception whose message includes the file name,
            // while an unlisted status gets a generic message without it.
            switch (getFileStatus)
            {
                case FilePropertyMgr.ResultStatus.ACCESS_DENIED:
                    exception = new UnauthorizedAccessException(string.Format(Resource.AccessDeniedEx, file.FileName));
                    break;
                case FilePropertyMgr.ResultStatus.FILE_NOT_FOUND:
                    exception = new FileNotFoundException(string.Format(Resource.FileNotFoundEx, file.FileName));
                    break;
                case FilePropertyMgr.ResultStatus.FILE_LOCK_VIOLATION:
                    exception = new Exception(string.Format(Resource.FileLockViolationEx, file.FileName));
                    break;
                case FilePropertyMgr.ResultStatus.SUCCESS:
                    break;
                default:
                    exception = new Exception(Resource.UnknowEx);
                    break;
            }

            if (exception != null)
            {
                // Nothing has been mapped yet, so the caller gets no properties along with the
                // status exception.
                return new GetFilePropertiesResult(fileProperties.ToEmptyArray(), result, ProcessedStatus.ProcessedWithErrors, exception);
            }

            try
            {
                foreach (var iter in properties)
                {
                    // A definition is found only for the exact combination of the three raw keys
                    // under this provider's id; any other combination yields Success false.
                    var property = FilePropertyConfiguration.GetFilePropertyDefinition(iter.m_PropertyID, iter.m_PropertySetID, iter.m_DataType, Identity.ProviderIdString);
                    if (property.Success)
                    {
                        var defn = property.FilePropertyDefinition;
                        // Only the value comes from the manager's entry; every other part of the
                        // property comes from the configured definition.
                        defn.Value = iter.m_PropertyValue;
                        fileProperties.Add(defn);
                    }
                    else
                    {
                        // Unmatched entries are left out of the result; if the handler throws, the
                        // catch below ends the loop.
                        FilePropertyUtilily.HandleFilePropertyDefinitionResultException(property.Exception, property.FilePropertyDefinition);
                    }
                }
            }
            catch (Exception ex)
            {
                exception = ex;
            }
            // Example: with three entries where the second throws, one property is returned with
            // ProcessedWithErrors and that exception.
            return new GetFilePropertiesResult(fileProperties.ToArray(), result, exception != null ? ProcessedStatus.ProcessedWithErrors : ProcessedStatus.Processed, exception);
        }

        public override UpdateFilePropertiesResult UpdateFileProperties(SourceFile file, FileProperty[] fileProperties, ProviderPropertyManagerInstance propertyManagerInstance)
        {
            // Both arrays are null, and the message names the provider by its display name.
            return new UpdateFilePropertiesResult(null, null, ProcessedStatus.NotProcessed, new NotSupportedException(
                                                                                                string.Format(Resource.UpdatePropertiesNotSupported,
                                                                                                    Identity.DisplayName)));
        }
    }
}
