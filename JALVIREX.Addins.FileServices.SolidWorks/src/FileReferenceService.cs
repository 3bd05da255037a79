/*
 * Reads and rewrites the external references of a SolidWorks document through the CaldeLio
 * document manager, and packages the outcome into result objects for the core. GetReferences opens
 * the file read-only and lists its non-virtual references, each tagged with a reference status
 * string, then asks whether all of them sit under the root to set the cacheable flag.
 * UpdateReferences opens the file for writing and matches each requested reference by RefId
 * against the document's current references. It replaces changed paths and turns each replace
 * error code into a state and description through GetReplaceReferenceResultInfo. The document is
 * saved only if at least one replace reported NotProcessed. Each operation opens and disposes its
 * own DocumentHelper, and the single shared instance is created on first use of Instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using CaldeLio.SWDMProvider;
using JALVIREX.Common.Utils;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.Log;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.ReferenceUtils;
using JALVIREX.SDK.Common;
using JALVIREX.Addins.Common.Utils;
using References = JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References;

namespace JALVIREX.Addins.FileServices.SolidWorks
{
    // Note: not implemented thread safety for this singleton
    // from the properties perspective the service should be stateless
    // but not tested on multi-thread situation
    public class FileReferenceService
    {

        #region Singleton

        /// <summary>
        /// The factory runs lazily on the first read of Instance, and the false argument means that
        /// creation is not locked. An exception thrown by the constructor is cached by Lazy, so
        /// every later Instance read rethrows it.
        /// </summary>
        private static readonly Lazy<FileReferenceService> lazy =
           new Lazy<FileReferenceService>(() => new FileReferenceService(), false);

        public static FileReferenceService Instance { get { return lazy.Value; } }

        /// <summary>
        /// Creating the instance is refused unless the document manager can be obtained. Both a
        /// null instance and any exception raised while reading it surface as the same load-error
        /// message.
        /// </summary>
        private FileReferenceService()
        {
            try
            {
                if (DocumentManager.Instance == null)
                {
                    throw new Exception(Resource.SolidworksDocumentManagerLoadError);
                }
            }
            catch
            {
                throw new Exception(Resource.SolidworksDocumentManagerLoadError);
            }
        }
        #endregion

        #region GetReferences

        /// <summary>
        /// Metadata key under which each returned reference carries the text of its status enum.
        /// </summary>
        private const string _strReferenceStatus = "Reference Status";

        /// <summary>
        /// GetReference call from jalvirex core 
        /// </summary>
        /// <param name="file"></param>
        /// <param name="propertyManagerInstance"></param>
        /// <returns></returns>
        public GetReferencesResult GetReferences(SourceFile file, ProviderPropertyManagerInstance propertyManagerInstance)
        {
            // The file properties list is never filled here, so callers always get an empty
            // properties array on success.
            var references = new List<References.FileReference>();
            var fileProperties = new List<ProviderPropertyResult>();
            try
            {
                // Read-only access is enough for listing, and the using block releases the
                // document even when enumeration throws.
                using (var document = new DocumentHelper(file.FileName, openAsReadOnly: true))
                {
                    // External geometry references are excluded, so only file-level references are
                    // reported.
                    var externalReferences = document.m_document.GetDistinctExternalReferences(includeExtGeomRefs: false, pSrcOption: null);
                    foreach (var extExt in externalReferences)
                    {
                        // only supporting non-virtual items
                        if (extExt.IsVirtual)
                        {
                            continue;
                        }

                        var refId = extExt.RefId;
                        Dictionary<string, string> props = new Dictionary<string, string>();
                        props.Add(_strReferenceStatus, extExt.Status.ToString());
                        // Each reference is marked as updatable, which matches the support type
                        // UpdateReferences assumes when it converts incoming references.
                        references.Add(new References.FileReference(
                                                                     refId: refId,
                                                                     path: extExt.Reference,
                                                                     storedPath: extExt.StoredPath,
                                                                     updateSupportType: UpdateSupport.True,
                                                                     metadata: props));
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure while opening or reading discards the references already gathered
                // and returns only the exception, with the not-cacheable flag.
                return new GetReferencesResult(null, null, ex, false);
            }

            // The cacheable check runs only after reading succeeded. If it fails, the warning is
            // logged and the references are still returned with the flag left false.
            bool isCacheable = false;
            try
            {
                isCacheable = ProviderLoaderExtension.IsAllReferencesExistsUnderRoot(file, references);
            }
            catch (Exception ex)
            {
                Logging.LogWarning(string.Format("IsCacheable check failed. The value for IsCacheable flag will set to 'false'. \n {0}", ex.ToString()));
            }

            //Return properties list
            return new GetReferencesResult(references.ToArray(), fileProperties.ToArray(), null, isCacheable);
        }
        #endregion

        #region Update

        /// <summary>
        /// Update references call from the jalvirex core
        /// </summary>        
        /// <param name="file">jalvirex core file object</param>
        /// <param name="references">new references for the file</param>
        /// <param name="propertyManagerInstance">current properties for the file</param>
        /// <returns>updated file references</returns>
        /// <remarks>
        /// Update external references on a SolidWorks document in read-write access mode. 
        /// </remarks>
        public UpdateReferencesResult UpdateReferences(SourceFile file, IEnumerable<References.FileReferenceIn> references, ProviderPropertyManagerInstance propertyManagerInstance)
        {
            var fileProperties = new List<ProviderPropertyResult>();
            var updatedFileRefrences = new List<References.UpdatedFileReference>();
            // A null or empty request returns empty arrays without opening the document, so the
            // file is never touched for writing.
            if (references == null || references.Count() < 1)
            {
                //Nothing to update so return empty result.
                return new UpdateReferencesResult(updatedFileRefrences.ToArray(), fileProperties.ToArray(), null);
            }

            try
            {
                using (var document = new DocumentHelper(file.FileName, openAsReadOnly: false))
                {
                    // The list is materialised once so that the per-request RefId lookups below do
                    // not enumerate the document again.
                    var currentExternalReferences = document.m_document.GetDistinctExternalReferences(includeExtGeomRefs: false, pSrcOption: null).ToList();
                    var updateReferences = FileReferenceUtility.CreateFileReferenceList(references, UpdateSupport.True);
                    bool fileUpdated = false;
                    foreach (var updateRef in updateReferences)
                    {
                        // RefIds are compared case-insensitively and the first match wins. A RefId
                        // with no match falls to the invalid-RefId branch.
                        var existingRef = currentExternalReferences.FirstOrDefault(x => x.RefId.Equals(updateRef.RefId, StringComparison.OrdinalIgnoreCase));
                        FileState updateStatus = FileState.NotProcessed;
                        string description = string.Empty;
                        if (existingRef != null)
                        {
                            // The path comparison is also case-insensitive. An identical path is
                            // reported as Updated with a warning, and no replace call is made, so
                            // fileUpdated is not set.
                            if (existingRef.Reference.Equals(updateRef.Path, StringComparison.OrdinalIgnoreCase))
                            {
                                // there is no need for update
                                updateStatus = FileState.Updated;
                                description = Resource.UpdateReferenceWarning_SameValuesForUpdate;
                            }
                            else if (!string.IsNullOrWhiteSpace(updateRef.Path))
                            {
                                // api call know the difference between absolute and relative paths
                                // thus converting relative to absolute paths before passing the call
                                var absolutepath = PathExtension.GetAbsolutePath(file.FileName, updateRef.Path, true);
                                // The existing reference string identifies which reference to
                                // replace.
                                var refError = document.m_document.ReplaceReference(existingRef.Reference, absolutepath);
                                GetReplaceReferenceResultInfo(refError, out updateStatus, out description);
                                // A replace that returns None is mapped to NotProcessed, so it
                                // sets the flag that triggers the save. For example, a request
                                // with one identical path and one new path whose replace returns
                                // None produces results of Updated plus warning and NotProcessed
                                // with an empty description, then one save.
                                fileUpdated |= (updateStatus == FileState.NotProcessed);
                            }
                            else
                            {
                                // An empty or whitespace path is rejected before calling the API.
                                updateStatus = FileState.NotProcessed;
                                description = Resource.UpdateReferenceNotProcessed_InvalidPathValuePassed;
                            }
                        }
                        else
                        {
                            updateStatus = FileState.NotProcessed;
                            description = Resource.UpdateReferenceNotProcessed_InvalidRefIdValuePassed;
                        }
                        // One result is added per requested reference, in request order, including
                        // those that matched nothing.
                        updatedFileRefrences.Add(new References.UpdatedFileReference(updateRef, updateStatus, description, null));
                    }

                    // If every replace failed or nothing needed changing, the file is left
                    // unsaved.
                    if (fileUpdated)
                    {
                        // save the document to apply the file reference path changes
                        document.Save();
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception at any point, including during the save, drops all per-reference
                // results and returns only the exception.
                return new UpdateReferencesResult(null, null, ex);
            }

            return new UpdateReferencesResult(updatedFileRefrences.ToArray(), fileProperties.ToArray(), null);
        }

        /// <summary>
        /// convert api call replace reference error to provider supported result types
        /// </summary>
        /// <param name="replaceError"></param>
        /// <param name="status"></param>
        /// <param name="description"></param>
        private void GetReplaceReferenceResultInfo(CaldeLio.SWDMProvider.Enums.ReplaceReferenceError replaceError, out FileState status, out string description)
        {
            // The four named error codes map to Failed, each with its own resource message. None,
            // and any value not listed, map to NotProcessed with an empty description, and
            // UpdateReferences counts that state toward saving the file.
            switch (replaceError)
            {
                case CaldeLio.SWDMProvider.Enums.ReplaceReferenceError.None:
                    status = FileState.NotProcessed;
                    description = string.Empty;
                    break;
                case CaldeLio.SWDMProvider.Enums.ReplaceReferenceError.DocumentIsNull:
                    status = FileState.Failed;
                    description = Resource.UpdateReferenceFailed_DocumentIsNull;
                    break;
                case CaldeLio.SWDMProvider.Enums.ReplaceReferenceError.ParameterIsEmpty:
                    status = FileState.Failed;
                    description = Resource.UpdateReferenceFailed_ParameterIsEmpty;
                    break;
                case CaldeLio.SWDMProvider.Enums.ReplaceReferenceError.OriginalReferenceNotFound:
                    status = FileState.Failed;
                    description = Resource.UpdateReferenceFailed_OriginalRefNotFound;
                    break;
                case CaldeLio.SWDMProvider.Enums.ReplaceReferenceError.UnknownError:
                    status = FileState.Failed;
                    description = Resource.UpdateReferenceFailed_UnknownError;
                    break;
                default:
                    status = FileState.NotProcessed;
                    description = string.Empty;
                    break;
            }
        }
        #endregion

    }
}
