/*
 * Serves the file-property side of the provider. Reading properties always returns an empty list
 * marked Processed. Writing properties always throws a NotSupportedException. The method's own
 * catch turns that exception into a ProcessedWithErrors result, so no exception reaches the
 * caller.
 */
using Autodesk.Common.Logging;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties;
using JALVIREX.SDK.Common;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FilePropertyUtils;
using System;
using System.Collections.Generic;
using System.Linq;

namespace AliasFOP
{
    public class FilePropertyProvider : FilePropertyServiceBase
    {
        #region IServiceProvider Members
        /// <summary>
        /// This is the same GUID string that Identity parses for ProviderConfig.UniqueId and that
        /// Provider's QualificationData attribute uses.
        /// </summary>
        public override string ProviderId
        {
            get
            {
                return Identity.ProviderIdString;
            }
        }

        #endregion
        public override bool SupportsFilePropertiesUpdates 
            //(Modify Properties)
        {
            get { return true; }
        }

        public override GetFilePropertiesResult GetFileProperties(SourceFile file, ProviderPropertyManagerInstance propertyManagerInstance)
        {
            try
            {
                // Neither list is ever filled, so a successful call reports zero properties and
                // zero provider results.
                List<FileProperty> fileProperties = new List<FileProperty>();
                List<ProviderPropertyResult> providerPropertyResultList = new List<ProviderPropertyResult>();

                return new GetFilePropertiesResult(fileProperties.ToArray(), providerPropertyResultList.ToArray(), ProcessedStatus.Processed, null);

            }
            catch (Exception ex)
            {
                return new GetFilePropertiesResult(Array.Empty<FileProperty>(), Array.Empty<ProviderPropertyResult>(), ProcessedStatus.ProcessedWithErrors, ex);
            }
        }

        public override UpdateFilePropertiesResult UpdateFileProperties(SourceFile file, FileProperty[] fileProperties, ProviderPropertyManagerInstance propertyManagerInstance)
        {
            try
            {

                List<UpdatedFileProperty> updatedFileProperties = new List<UpdatedFileProperty>();
                List<ProviderPropertyResult> providerPropertyResultList = new List<ProviderPropertyResult>();

                // The catch block below takes this exception at once, so callers get a
                // ProcessedWithErrors result that carries it.
                throw new NotSupportedException("Updating file properties is not supported.");

            }
            catch(Exception ex)
            {
                return new UpdateFilePropertiesResult(Array.Empty<UpdatedFileProperty>(), Array.Empty<ProviderPropertyResult>(), ProcessedStatus.ProcessedWithErrors, ex);
            }
        }

    }
}
