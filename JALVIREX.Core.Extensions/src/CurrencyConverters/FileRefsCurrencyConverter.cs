/*
 * Maps file-reference results from the core FileReferences types to Service.Contracts types, for
 * both reading references and updating them. ToGetReferencesResults holds a map from keys to
 * per-file get results; each file result expands into per-provider service results, which expand
 * into individual references. Update results follow a parallel chain through
 * ToUpdateReferencesServiceResult and ToUpdatedFileReference. All exception fields at every depth
 * use ConvertExceptionToString on this instance, so a subclass override reaches the whole tree.
 */
using Jalvirex = JALVIREX.Core.FileReferences;
using JALVIREX.Service.Contracts;
using JALVIREX.Core.Extensions.CurrencyExtension;
using System;
using System.Linq;
using System.Collections.Generic;

namespace JALVIREX.Core.Extensions.CurrencyConverters
{
    /// <summary>
    /// Holds no fields; exception text comes from the base class, and result properties are
    /// converted by a fresh ProviderPropertyCurrencyConverter in each method that needs them.
    /// </summary>
    public class FileRefsCurrencyConverter : FileCurrencyConverterBase
    {
        #region Convert Method

        /// <summary>
        /// UpdateSupportType is cast by numeric value, so the core and contract UpdateSupport enums
        /// must keep identical values; Metadata goes through the Convert method rather than being
        /// copied.
        /// </summary>
        public Service.Contracts.FileReference ToFileReference(Jalvirex.FileReference fRef)
        {
            return new Service.Contracts.FileReference()
            {
                OperationProviderId = fRef.OperationProviderId.ToArray(),
                FullPath = fRef.FullPath,
                StoredPath = fRef.StoredPath,
                RefId = fRef.RefId,
                UpdateSupportType = (Service.Contracts.UpdateSupport)fRef.UpdateSupportType,
                Metadata = Convert(fRef.Metadata)
            };
        }

        /// <summary>
        /// Copies the id, the path and the composed ids, read from the core property ComposedRfId
        /// into ComposedRefId.
        /// </summary>
        public Service.Contracts.ComposedFileReference ToComposedFileReference(Jalvirex.ComposedFileReference fRef)
        {
            return new Service.Contracts.ComposedFileReference()
            {
                RefId = fRef.RefId,
                FullPath = fRef.FullPath,
                ComposedRefId = fRef.ComposedRfId.ToArray()
            };
        }

        /// <summary>
        /// Top of the get chain: converts each key/value entry of GetFileReferencesMap into a
        /// FileReferencesMap holding the same key and the value converted by ToGetReferencesResult.
        /// </summary>
        public Service.Contracts.GetReferencesResults ToGetReferencesResults(Jalvirex.GetReferencesResults getRefRes)
        {
            var result = new Service.Contracts.GetReferencesResults() { FileName = getRefRes.FileName };
            // Starts empty so that a null or empty source map yields an empty array rather than a
            // null one; for example, a map with two entries yields an array of two, a null map an
            // array of zero.
            var map = new List<FileReferencesMap>();

            if (getRefRes.GetFileReferencesMap != null && getRefRes.GetFileReferencesMap.Any())
                map = getRefRes.GetFileReferencesMap.Select(item => new FileReferencesMap(item.Key, this.ToGetReferencesResult(item.Value))).ToList();

            result.GetFileReferencesMap = map.ToArray();
            // FailuresMap is taken as it is, without a per-item conversion, unlike the references
            // map.
            result.FailuresMap = getRefRes.FailuresMap.ToArray();
            result.Exception = ConvertExceptionToString(getRefRes.Exception);
            result.ElapsedExecutionTime = CurrencyExtensions.ToTicks(getRefRes.ElapsedExecutionTime);

            return result;
        }

        /// <summary>
        /// Converts one file's get result; provider results pass through
        /// ToGetReferencesServiceResult, composed references through ToComposedFileReference, and
        /// only the values of ResultPropertiesDictionary are kept, so its keys are dropped.
        /// </summary>
        public Service.Contracts.GetReferencesResult ToGetReferencesResult(Jalvirex.GetReferencesResult getRefRes)
        {
            var provdrProptyCnvrtr = new ProviderPropertyCurrencyConverter();

            return new Service.Contracts.GetReferencesResult()
            {
                FileName = getRefRes.FileName,
                Success = getRefRes.Success,
                Exception = ConvertExceptionToString(getRefRes.Exception),
                ProviderFailureOccurred = getRefRes.ProviderFailureOccurred,
                IsCached = getRefRes.IsCached,
                ElapsedExecutionTime = CurrencyExtensions.ToTicks(getRefRes.ElapsedExecutionTime),
                ElapsedProviderServiceExecutionTime = CurrencyExtensions.ToTicks(getRefRes.ElapsedProviderServiceExecutionTime),
                FileReferences = getRefRes.FileReferences.ToArray(x => this.ToFileReference(x)),
                FileReferenceProviderResults = getRefRes.FileReferenceProviderResults.ToArray(x => this.ToGetReferencesServiceResult(x)),
                ResultPropertiesArray = getRefRes.ResultPropertiesDictionary.Values.ToArray(x => provdrProptyCnvrtr.ToProviderPropertyResult(x)),
                ComposedFileReferences = getRefRes.ComposedFileReferences.ToArray(x => this.ToComposedFileReference(x))
            };
        }

        /// <summary>
        /// Converts one provider's share of a get result: its references, result properties,
        /// exception and elapsed time.
        /// </summary>
        public Service.Contracts.GetReferencesServiceResult ToGetReferencesServiceResult(Jalvirex.GetReferencesServiceResult getRes)
        {
            var provdrProptyCnvrtr = new ProviderPropertyCurrencyConverter();

            return new Service.Contracts.GetReferencesServiceResult()
            {
                Name = getRes.Name,
                FileReferences = getRes.FileReferences.ToArray(x => this.ToFileReference(x)),
                ResultProperties = getRes.ResultProperties.ToArray(x => provdrProptyCnvrtr.ToProviderPropertyResult(x)),
                Exception = ConvertExceptionToString(getRes.Exception),
                ElapsedTime = getRes.ElapsedTime.ToTicks()
            };
        }

        /* Update File References */

        public Service.Contracts.UpdatedFileReference ToUpdatedFileReference(Jalvirex.UpdatedFileReference updRef)
        {
            // Status is cast by numeric value to OperationStatus; the reference itself goes
            // through ToFileReference.
            return new Service.Contracts.UpdatedFileReference()
            {
                Reference = this.ToFileReference(updRef.Reference),
                Status = (Service.Contracts.OperationStatus)updRef.Status,
                Description = updRef.Description,
                Exception = ConvertExceptionToString(updRef.Exception)
            };
        }
        /// <summary>
        /// Produces exactly the same mapping as ToComposedFileReference; used for the updated
        /// composed references of an update result.
        /// </summary>
        public Service.Contracts.ComposedFileReference ToUpdateComposedFileReference(Jalvirex.ComposedFileReference updRef)
        {
            return new Service.Contracts.ComposedFileReference()
            {
                RefId = updRef.RefId,
                FullPath = updRef.FullPath,
                ComposedRefId = updRef.ComposedRfId.ToArray()
            };
        }

        /// <summary>
        /// Converts one file's update result, mapping both the flat list of updated references and
        /// the per-provider lists, which each pass through ToUpdatedFileReference.
        /// </summary>
        public Service.Contracts.UpdateReferencesResult ToUpdateReferencesResult(Jalvirex.UpdateReferencesResult result)
        {
            var provdrProptyCnvrtr = new ProviderPropertyCurrencyConverter();

            return new Service.Contracts.UpdateReferencesResult()
            {
                FileName = result.FileName,
                Success = result.Success,
                Exception = ConvertExceptionToString(result.Exception),
                ProviderFailureOccurred = result.ProviderFailureOccurred,
                UpdateReferenceProvidersResults = result.UpdateReferenceProvidersResults.ToArray(x => this.ToUpdateReferencesServiceResult(x)),
                UpdatedReferences = result.UpdatedFileReferences.ToArray(x => this.ToUpdatedFileReference(x)),
                ResultPropertiesArray = result.ResultPropertiesDictionary.Values.ToArray(x => provdrProptyCnvrtr.ToProviderPropertyResult(x)),
                UpdatedComposedFileReferences = result.UpdatedComposedFileReferences.ToArray(x => this.ToUpdateComposedFileReference(x)),
                ElapsedExecutionTime = CurrencyExtensions.ToTicks(result.ElapsedExecutionTime),
                ElapsedProviderServiceExecutionTime = CurrencyExtensions.ToTicks(result.ElapsedProviderServiceExecutionTime)
            };
        }

        /// <summary>
        /// Converts one provider's update outcome, keeping its failure flag and turning each
        /// updated reference through ToUpdatedFileReference.
        /// </summary>
        public Service.Contracts.UpdateReferencesServiceResult ToUpdateReferencesServiceResult(Jalvirex.UpdateReferencesServiceResult result)
        {
            var provdrProptyCnvrtr = new ProviderPropertyCurrencyConverter();

            return new Service.Contracts.UpdateReferencesServiceResult()
            {
                Name = result.Name,
                UpdatedReferences = result.UpdatedReferences.ToArray(x => this.ToUpdatedFileReference(x)),
                UpdatedReferenceFailureOccurred = result.UpdatedReferenceFailureOccurred,
                ResultProperties = result.ResultProperties.ToArray(x => provdrProptyCnvrtr.ToProviderPropertyResult(x)),
                ElapsedTime = result.ElapsedTime.ToTicks(),
                Exception = ConvertExceptionToString(result.Exception)
            };
        }

        #endregion
    }
}
