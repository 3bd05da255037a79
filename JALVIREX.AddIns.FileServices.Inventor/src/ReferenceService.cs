/*
 * Reads and rewrites the file references of Inventor documents, and DWG files that Inventor owns,
 * through a file reference manager, driven by provider properties. Both public operations follow
 * the same sequence: skip DWG files classified as non-Inventor, choose a project file, open the
 * document, then walk the manager's cached references. GetReferences turns the cached entries into
 * FileRef results, may add the project file as an extra reference, and decides whether the result
 * may be shared between requests. UpdateReferences matches incoming references to cached entries
 * by RedirectionId, redirects the paths it can, saves, and reports a state for each reference.
 * Every open document is closed in a finally block, and exceptions are returned in the result
 * rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Reflection;

using FileReferenceMgr = FRMWrapperUtils.FileReferenceMgr;
using FileRef = JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References.FileReference;
using FileReferenceIn = JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References.FileReferenceIn;
using FileState = JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileState;
using GetReferencesResult = JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References.GetReferencesResult;
using PropertyResult = JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.ProviderPropertyResult;
using UpdateReferencesResult = JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References.UpdateReferencesResult;
using UpdatedFileRef = JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References.UpdatedFileReference;
using Source = JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.SourceFile;
using FRMWrapperUtils;
using JALVIREX.Common.Utils;
using JALVIREX.SDK.Common;

namespace JALVIREX.AddIns.FileServices.Inventor
{ 
    /// <summary>
    /// Reference service for Inventor File Operation Provider.
    /// </summary>
    public class ReferenceService
    {
        /// <summary>
        /// Three-way outcome of the "AutoCAD.FileType.Result" property. Callers skip a DWG file
        /// only on Others, so NotSet and Inventor both let processing continue.
        /// </summary>
        private enum DwgFileTypeResult
        {
            /// <summary>
            /// The property is missing or blank, so no DWG type verdict is available.
            /// </summary>
            NotSet,
            Inventor,
            Others
        }

        //
        // SINGLETON PATTERN
        //
        private static readonly Lazy<ReferenceService> lazy = new Lazy<ReferenceService>(() => new ReferenceService(), false);
        /// <summary>
        /// The private constructor forces all access through Instance. The lazy value is created on
        /// first access with isThreadSafe false, so no locking guards that first creation.
        /// </summary>
        private ReferenceService() { }
        /// <summary>
        /// Returns the single shared instance, creating it on the first call.
        /// </summary>
        public static ReferenceService Instance { get { return lazy.Value; } }

        #region Private methods

        /// <summary>
        /// Classifies a DWG file from the "AutoCAD.FileType.Result" property value set elsewhere in
        /// the request.
        /// </summary>
        private DwgFileTypeResult GetDwgFileTypeResult(ProviderPropertyManagerInstance propertyManagerInstance)
        {
            DwgFileTypeResult dwgFileTypeResult = DwgFileTypeResult.NotSet;

            // DWG type Result for null file names is set to null, so handle accordingly.
            var pv = propertyManagerInstance.GetProperty("AutoCAD.FileType.Result");
            // A missing property, or one with a null or whitespace value, leaves the result as
            // NotSet.
            if (pv != null)
            {
                string dwgResValue = pv.GetValueAsString();
                if (!string.IsNullOrWhiteSpace(dwgResValue))
                {
                    // The comparison is ordinal-culture and case-sensitive (ignoreCase false).
                    // "Inventor" gives Inventor, while "inventor" or "AutoCAD" give Others.
                    dwgFileTypeResult = (string.Compare(dwgResValue, nameof(DwgFileTypeResult.Inventor), false) == 0) ?
                        DwgFileTypeResult.Inventor : DwgFileTypeResult.Others;
                }
            }

            return dwgFileTypeResult;
        }

        /// <summary>
        /// Opens the document in the manager and turns three failure outcomes into exceptions that
        /// carry the file name. Any other outcome returns normally.
        /// </summary>
        private void OpenFile(FileReferenceMgr fileRefMgr, string fileName)
        {
            FileReferenceMgr.FileOpenResult openFileResult = fileRefMgr.OpenDoc(fileName);
            string exceptionMessage = string.Empty;

            // Outcomes not listed here leave exceptionMessage empty, so no exception is thrown for
            // them.
            switch (openFileResult)
            {
                case FileReferenceMgr.FileOpenResult.WhereUsedHasNewerVersion:
                    exceptionMessage = string.Format(Resource.OpenFileMsg_NewVersion, fileName);
                    break;
                case FileReferenceMgr.FileOpenResult.InvalidFile:
                    exceptionMessage = string.Format(Resource.OpenFileMsg_InvalidFile, fileName);
                    break;
                case FileReferenceMgr.FileOpenResult.Failed:
                    exceptionMessage = string.Format(Resource.OpenFileMsg_Failed, fileName);
                    break;
            }

            if (!string.IsNullOrEmpty(exceptionMessage))
            {
                // Callers catch this exception and report it inside their result objects.
                throw new Exception(exceptionMessage);
            }
        }

        /// <summary>
        /// Gives the lower-cased parent directory of the workspace's local path, or an empty string
        /// when the manager has no workspace. For example, the local path "C:\Work\Proj\" becomes
        /// "c:\work\proj", because Path.GetDirectoryName drops only the trailing separator.
        /// </summary>
        private string WorkSpacePath(FileReferenceMgr fileRefMgr)
        {
            var uri = fileRefMgr.GetWorkspacePath();
            return uri == null ? string.Empty : Path.GetDirectoryName(uri.LocalPath.ToLower());
        }

        /// <summary>
        /// Decides whether one reference allows the GetReferences result to be shared. It needs a
        /// usable project file and a resolved path. The resolved path must also differ from the
        /// stored path, or lie under the workspace directory.
        /// </summary>
        private bool IsFileReferenceCacheable(bool isProjectFileSetValidForCache, string workSpacePath, bool isPathResolved, FileRef fRef)
        {
            if (!isProjectFileSetValidForCache)
            {
                // The project file was named but does not exist on disk, so a result resolved
                // against the fallback project file is never shared.
                return false;
            }

            // Both sides are lower-cased, so these comparisons ignore case. For example, path
            // "C:\W\a.ipt" and stored path "c:\w\a.ipt" count as equal.
            var path = fRef.Path.ToLower();
            var storedPath = fRef.StoredPath.ToLower();

            // Worked example: resolved path "c:\ws\a.ipt", stored path "c:\ws\a.ipt", workspace
            // "c:\ws" gives true through the Contains test. The same paths with an empty workspace
            // give false.
            return isPathResolved &&
                   (path != storedPath || (!string.IsNullOrEmpty(workSpacePath) && path.Contains(workSpacePath)));
        }

        #endregion Private methods

        #region Public methods

        /// <summary>
        /// Lists a file's references as FileRef objects, one per cached manager entry and
        /// optionally one for the project file. It also returns property results for the project
        /// file in use and a cacheable flag.
        /// </summary>
        public GetReferencesResult GetReferences(Source file, ProviderPropertyManagerInstance propertyManagerInstance)
        {
            // A null property manager is the only argument fault thrown to the caller. Later
            // failures are captured into the result.
            if (propertyManagerInstance == null) throw new ArgumentNullException(nameof(propertyManagerInstance));

            var propResults = new List<PropertyResult>();
            var fileRefs = new List<FileRef>();
            Exception ex = null;

            // Sharing of cached references between different requests are deemed safe only if below boolean is true.
            bool cacheable = true;

            try
            {
                var ipjPropValue = propertyManagerInstance.GetProperty(ProviderPropertyNames.InventorProjectFile);
                // A null value is treated as "no project file passed in".
                string projectFile = ipjPropValue.GetValueAsString() ?? string.Empty;

                bool isDwgFile = InventorUtils.IsDwg(file.FileName);

                // A DWG classified as non-Inventor returns an empty, error-free, cacheable result
                // without opening the manager.
                if (isDwgFile && GetDwgFileTypeResult(propertyManagerInstance) == DwgFileTypeResult.Others)
                {
                    return new GetReferencesResult(fileRefs.ToArray(), propResults.ToArray(), null, cacheable);
                }

                var _infProjectFileName = string.Empty;

                // Disposing the manager happens after the finally block below has closed the
                // document.
                using (var fileRefMgr = new FileReferenceMgr())
                {
                    try
                    {
                        // Non-DWG files skip the IsInventorDWG probe. DWG files are processed only
                        // when the manager confirms that Inventor owns them.
                        bool isInvFile = isDwgFile && fileRefMgr.IsInventorDWG(file.FileName);
                        string errorMessage;
                        // When this check fails, only the error is returned and no references are
                        // gathered.
                        if (isInvFile && !IsFRMObjectDBXVersionCompatibleWithExe(propertyManagerInstance, fileRefMgr, out errorMessage))
                        {
                            ex = new Exception(errorMessage);
                        }
                        else if (isDwgFile == false || isInvFile)
                        {
                            // Inventor specific properties
                            string message = string.Empty;
                            TraceEventType? propStatus = null;

                            // Quotes are stripped first, so a quoted path from the property still
                            // passes File.Exists.
                            string projectFilePath = InventorUtils.RemoveQuotesFromPath(projectFile);
                            bool checkIfFileExists = !string.IsNullOrEmpty(projectFilePath);
                            bool checkCacheable = true;

                            if (checkIfFileExists && File.Exists(projectFilePath))
                            {
                                if (!InventorUtils.IsValidProjectFile(projectFilePath))
                                {
                                    // An existing but invalid project file aborts the whole call.
                                    // The outer catch returns this as the result's exception with
                                    // no references.
                                    throw new Exception(Resource.InvalidProjectFile);
                                }

                                // The passed project file is given to the manager before OpenFile,
                                // so references resolve against it.
                                fileRefMgr.ProjectFile = projectFilePath;
                                _infProjectFileName = projectFilePath;
                            }
                            else
                            {
                                // Falls back to whatever project file the manager already has. The
                                // property result then reports both the requested path and this
                                // one.
                                _infProjectFileName = fileRefMgr.ProjectFile;

                                if (checkIfFileExists)
                                {
                                    message = string.Format(Resource.GetReferencesMsg_ProjectFileNotExistOnDisk,
                                                               projectFilePath,
                                                               _infProjectFileName);

                                    // References resolved through the fallback project file are
                                    // not shared, because the requested file was missing.
                                    checkCacheable = false;
                                    propStatus = TraceEventType.Error;
                                }
                                else
                                {
                                    message = string.Format(Resource.GetReferencesMsg_ProjectFileNotPassedIn,
                                                               _infProjectFileName);

                                    // No project file was given, so the fallback is only a warning
                                    // and caching stays allowed.
                                    propStatus = TraceEventType.Warning;
                                }
                            }


                            // The project file outcome is reported only when the property is a
                            // provider property. This happens even when the message is empty.
                            if (ipjPropValue.IsProviderProperty)
                            {
                                propResults.Add(new PropertyResult(ipjPropValue.Property.PropertyResult.Name,
                                                                _infProjectFileName, false, propStatus, message));
                            }

                            // Open the file in references processing mode.
                            OpenFile(fileRefMgr, file.FileName);

                            // Input file references.
                            var fileReferences = fileRefMgr.GetCacheReferencedFiles();

                            // Each reference gets a resolved flag only when this property reads
                            // true and carries a property definition.
                            var resolvedPathProp = propertyManagerInstance.GetProperty(ProviderPropertyNames.InventorProjectFileResolvedWithReturn);
                            bool getResolvedPath = resolvedPathProp.GetValueAsBool();

                            // Read once, after the manager is set up, and reused for every
                            // reference's cacheability check.
                            var workSpacePath = WorkSpacePath(fileRefMgr);
                            
                            var propCloudFile = propertyManagerInstance.GetProperty(ProviderPropertyNames.InventorReferenceIsCloudFileReturn);
                            var propPermanentDriveId = propertyManagerInstance.GetProperty(ProviderPropertyNames.InventorReferencePermanentDriveIdReturn);

                            // Each cached entry becomes one FileRef, keyed by its RedirectionId.
                            foreach (var fileRef in fileReferences)
                            {
                                // An empty or whitespace ResolvedPath counts as unresolved.
                                var isPathResolved = !string.IsNullOrWhiteSpace(fileRef.Value.ResolvedPath);

                                var props = new Dictionary<string, string>();
                                if (getResolvedPath && resolvedPathProp.Property != null)
                                {
                                    props[resolvedPathProp.Property.PropertyResult.Name] = isPathResolved ? bool.TrueString : bool.FalseString;
                                }

                                // Per-reference metadata is added only when the property is both
                                // enabled and a provider property.
                                if (propCloudFile.GetValueAsBool() && propCloudFile.IsProviderProperty)
                                {
                                    props[propCloudFile.Property.PropertyResult.Name] = fileRef.Value.IsCloudFile ? bool.TrueString : bool.FalseString;
                                }
                                if (propPermanentDriveId.GetValueAsBool() && propPermanentDriveId.IsProviderProperty)
                                {
                                    // A null PermanentDriveId is reported as an empty string,
                                    // never omitted.
                                    props[propPermanentDriveId.Property.PropertyResult.Name] = fileRef.Value.PermanentDriveId ?? string.Empty;
                                }

                                // Unresolved references fall back to FullFileName, so the reported
                                // path is never left empty by this choice alone.
                                var path = isPathResolved ? fileRef.Value.ResolvedPath : fileRef.Value.FullFileName;

                                // References read from the file are marked as fully updatable.
                                // UpdateReferences later matches them back by this RedirectionId.
                                var fileReference = new FileRef(fileRef.Value.RedirectionId,
                                                                path,
                                                                fileRef.Value.StoredPath,
                                                                JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.UpdateSupport.Full,
                                                                props);

                                // One non-cacheable reference makes the whole result
                                // non-cacheable. Once the flag is false, short-circuiting skips
                                // further checks.
                                cacheable = cacheable && IsFileReferenceCacheable(checkCacheable, workSpacePath, isPathResolved, fileReference);
                                
                                fileRefs.Add(fileReference);
                            }

                            // Add project file as referenced file.
                            var projectFilePropValue = propertyManagerInstance.GetProperty(ProviderPropertyNames.InventorProjectFileAsRef);
                            // Appends the project file as a pseudo-reference only on request. It
                            // is added after the file's own references.
                            if (projectFilePropValue.GetValueAsBool())
                            {
                                var projFileProp = new Dictionary<string, string>();
                                if (projectFilePropValue.Property != null && !string.IsNullOrEmpty(projectFilePropValue.Property.PropertyResult.Name))
                                {
                                    // The metadata entry under the property's result name is
                                    // always "False".
                                    projFileProp[projectFilePropValue.Property.PropertyResult.Name] = bool.FalseString;
                                }
                                
                                // Uses the fixed "PROJECT_FILE" id, and its path and stored path
                                // are both the project file actually used. UpdateSupport.None
                                // marks it as not updatable, and UpdateReferences reports such
                                // entries as Ignored.
                                var projectFileAsRef = new FileRef(FileReferenceIds.ProjectFileAsReference,
                                                                    _infProjectFileName, _infProjectFileName,
                                                                    JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.UpdateSupport.None,
                                                                    projFileProp);
                                
                                fileRefs.Add(projectFileAsRef);
                            }
                        }
                    }
                    finally
                    {
                        // Runs on success, on the early error branch and when OpenFile throws, so
                        // the document never stays open.
                        fileRefMgr.CloseDoc();
                    }
                }
            }
            catch (Exception e)
            {
                // References collected before a failure are kept and returned alongside the
                // exception.
                ex = e;
            }
            return new GetReferencesResult(fileRefs.ToArray(), propResults.ToArray(), ex, cacheable);
        }

        /// <summary>
        /// Same as the four-argument overload, with the redirection info discarded.
        /// </summary>
        public UpdateReferencesResult UpdateReferences(Source file, FileReferenceIn[] references,
                                                       ProviderPropertyManagerInstance propertyManagerInstance)
        {
            string _;
            return UpdateReferences(file, references, propertyManagerInstance, out _);
        }

        /// <summary>
        /// Updates the references for the given file.
        /// </summary>
        /// <param name="file">File whose reference need to update.</param>
        public UpdateReferencesResult UpdateReferences(Source file, FileReferenceIn[] references
                                                       , ProviderPropertyManagerInstance propertyManagerInstance, out string redirectionInfo)
        {
            // After this check, later failures are returned in the result instead of thrown.
            if (propertyManagerInstance == null) throw new ArgumentNullException(nameof(propertyManagerInstance));
            redirectionInfo = null;
            var propResults = new List<PropertyResult>();
            var fileRefs = new List<UpdatedFileRef>();
            Exception ex = null;

            try
            {
                var ipj = propertyManagerInstance.GetProperty(ProviderPropertyNames.InventorProjectFile);
                string projectFile = ipj.GetValueAsString() ?? string.Empty;

                // An optional root folder against which relative incoming reference paths are made
                // absolute.
                var fileRefsRootProp = propertyManagerInstance.GetProperty("Operation.UpdateReferencesRoot");
                string refsRoot = fileRefsRootProp.GetValueAsString() ?? string.Empty;

                // A null or empty reference array returns an empty, error-free result before any
                // file is opened.
                if (references == null || references.Count() < 1)
                {
                    return new UpdateReferencesResult(fileRefs.ToArray(), propResults.ToArray(), null);
                }

                var ext = Path.GetExtension(file.FileName);
                // DWG detection here uses a case-insensitive ".dwg" extension test, so "A.DWG"
                // qualifies.
                bool isDwgFile = ext != null && ext.Equals(".dwg", StringComparison.InvariantCultureIgnoreCase);

                if (isDwgFile && GetDwgFileTypeResult(propertyManagerInstance) == DwgFileTypeResult.Others)
                {
                    return new UpdateReferencesResult(fileRefs.ToArray(), propResults.ToArray(), null);
                }

                // Relative paths become absolute before the reference list is built. Without a
                // root, they pass through unchanged.
                references = ToAbsoluteReferences(references, refsRoot);

                using (var fileRefMgr = new FileReferenceMgr())
                {
                    // Create file reference objects from the input arguments.
                    var fileReferences = JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.ReferenceUtils.FileReferenceUtility.CreateFileReferenceList(references, JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.UpdateSupport.Full);

                    // Holds the incoming references whose paths were redirected, keyed
                    // case-insensitively by RedirectionId. The save results are later paired back
                    // through this dictionary.
                    var matchedFileReferences = new Dictionary<string, FileRef>(StringComparer.InvariantCultureIgnoreCase);
                    try
                    {
                        // Same Inventor DWG gate and compatibility check as in GetReferences.
                        bool isInvFile = isDwgFile && fileRefMgr.IsInventorDWG(file.FileName);
                        string errorMessage;
                        if (isInvFile && !IsFRMObjectDBXVersionCompatibleWithExe(propertyManagerInstance, fileRefMgr, out errorMessage))
                        {
                            ex = new Exception(errorMessage);
                        }
                        else if (isDwgFile == false || isInvFile)
                        {
                            string message;
                            TraceEventType? propStatus = null;

                            string projectFilePath = InventorUtils.RemoveQuotesFromPath(projectFile);

                            bool checkIfFileExists = !string.IsNullOrEmpty(projectFilePath);
                            if (checkIfFileExists && File.Exists(projectFilePath))
                            {
                                if (!InventorUtils.IsValidProjectFile(projectFilePath))
                                {
                                    throw new Exception(Resource.InvalidProjectFile);
                                }

                                fileRefMgr.ProjectFile = projectFilePath;
                                // From here projectFile holds the unquoted path, so the property
                                // result reports the cleaned value.
                                projectFile = projectFilePath;
                                message = string.Empty;
                            }
                            else
                            {
                                // A missing or empty project file path falls back to the manager's
                                // current project file.
                                projectFile = fileRefMgr.ProjectFile;

                                if (checkIfFileExists)
                                {
                                    message = string.Format(Resource.GetReferencesMsg_ProjectFileNotExistOnDisk,
                                                               projectFilePath,
                                                               projectFile);
                                    propStatus = TraceEventType.Error;
                                }
                                else
                                {
                                    message = string.Format(Resource.GetReferencesMsg_ProjectFileNotPassedIn,
                                                               projectFile);
                                    propStatus = TraceEventType.Warning;
                                }
                            }

                            // Reports the project file in use, with an error or warning status
                            // when it came from the fallback.
                            if (ipj.IsProviderProperty)
                            {
                                propResults.Add(new PropertyResult(ipj.Property.PropertyResult.Name,
                                                                   projectFile, false, propStatus, message));
                            }

                            var resolvedWithResultProp = propertyManagerInstance.GetProperty(ProviderPropertyNames.InventorProjectFileResolvedWithReturn);
                            // When true, each handled reference gets a resolved flag in its
                            // metadata.
                            bool projAsResolvedWithResult = resolvedWithResultProp.GetValueAsBool();

                            // The document must be open before its cached references can be read
                            // or redirected.
                            OpenFile(fileRefMgr, file.FileName);

                            // Input file references.
                            var cacheRefFiles = fileRefMgr.GetCacheReferencedFiles();

                            // Project file entries are checked again for every cached entry.
                            // Tracking their indexes reports each one only once. If the document
                            // has no cached references, they are never reported.
                            var reportedProjectIndexes = new HashSet<int>();
                            // The outer loop runs over cached entries and the inner loop over
                            // incoming references. Each cached entry is matched to at most one
                            // incoming reference, the first with the same RefId.
                            foreach (var fileReferenceCache in cacheRefFiles)
                            {
                                for (var i = 0; i < fileReferences.Count(); i++)
                                {
                                    var fileReference = fileReferences.ElementAt(i);

                                    var state = FileState.Unknown;
                                    string fileMessage = string.Empty;
                                    bool refMatched = false;

                                    // Exclude any "PROJECT_FILE" references from getting updated.
                                    if (fileReference.RefId.Equals(FileReferenceIds.ProjectFileAsReference, StringComparison.InvariantCultureIgnoreCase))
                                    {
                                        // Project file references are never updated.
                                        state = FileState.Ignored;
                                        fileMessage = Resource.UpdateReferencesMsg_IpjFileReferencesCannotBeUpdated;

                                        if (projAsResolvedWithResult)
                                        {
                                            fileReference.Metadata[ProviderPropertyNames.InventorProjectFileResolvedWithResult] = bool.FalseString;
                                        }
                                        // Forces the returned reference to be marked not
                                        // updatable, whatever support the caller requested.
                                        fileReference.UpdateSupportType = JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.UpdateSupport.None;
                                        if (reportedProjectIndexes.Add(i))
                                        {
                                            fileRefs.Add(new UpdatedFileRef(fileReference, state, fileMessage, null));
                                        }
                                        // Moves on to the next incoming reference, so a
                                        // "PROJECT_FILE" entry never matches a cached entry.
                                        continue;
                                    }
                                    // Try to find matching cached reference.
                                    else if (fileReference.RefId.Equals(fileReferenceCache.Value.RedirectionId, StringComparison.InvariantCultureIgnoreCase))
                                    {
                                        if (projAsResolvedWithResult)
                                        {
                                            // A non-null ResolvedPath, even an empty one, is
                                            // reported as resolved. This differs from
                                            // GetReferences, which treats whitespace as
                                            // unresolved.
                                            fileReference.Metadata[ProviderPropertyNames.InventorProjectFileResolvedWithResult]
                                                                                    = fileReferenceCache.Value.ResolvedPath != null ? bool.TrueString : bool.FalseString;
                                        }

                                        // The path is left alone only when both the full and the
                                        // stored path already equal the requested path, ignoring
                                        // case.
                                        if (fileReferenceCache.Value.FullFileName.Equals(fileReference.Path, StringComparison.InvariantCultureIgnoreCase) &&
                                            fileReferenceCache.Value.StoredPath.Equals(fileReference.Path, StringComparison.InvariantCultureIgnoreCase))
                                        {
                                            // Not necessary to update the paths.
                                            state = FileState.Ignored;
                                            fileMessage = Resource.UpdateReferencesMsg_PathIsEquivalent;
                                        }
                                        else if (!string.IsNullOrEmpty(fileReference.Path))
                                        {
                                            // Update references only with valid paths.
                                            var absolutePath = PathExtension.GetAbsolutePath(file.FileName, fileReference.Path, true);
                                            // Redirects the cached entry to the absolute path,
                                            // resolved against the document's own path.
                                            fileRefMgr.SetCacheReferencedFileName(fileReferenceCache.Value, absolutePath);
                                            // A second redirected match with the same
                                            // RedirectionId throws from Add. The outer catch
                                            // returns that exception.
                                            matchedFileReferences.Add(fileReferenceCache.Value.RedirectionId, fileReference);
                                            // Leaves without reporting here. This reference's
                                            // Success or Failed state comes from the save results
                                            // below.
                                            break;
                                        }
                                        else
                                        {
                                            // A matching reference with an empty path is reported
                                            // as Unknown and not changed.
                                            state = FileState.Unknown;
                                        }

                                        refMatched = true;
                                    }

                                    // Equal-path and empty-path matches are reported now, and the
                                    // inner loop stops. Incoming references that match no cached
                                    // entry are never reported.
                                    if (refMatched)
                                    {
                                        fileRefs.Add(new UpdatedFileRef(fileReference, state, fileMessage, null));
                                        break;
                                    }
                                }
                            }
                            var result = new Dictionary<string, FileReferenceMgr.Result>();
                            // Writes every redirection made above, using the document's folder,
                            // and fills result with one outcome per key.
                            fileRefMgr.SaveRedirectionInfo(Path.GetDirectoryName(file.FileName), true, result);
                            // Exposed to the four-argument caller after the save.
                            redirectionInfo = fileRefMgr.RedirectionInfo;

                            foreach (var res in result)
                            {
                                FileRef fileRef;
                                // Only outcomes for references redirected in this call are
                                // reported. Other keys in the save results are skipped.
                                if (!matchedFileReferences.TryGetValue(res.Key, out fileRef)) continue;

                                // The Message from the save outcome travels with each Success or
                                // Failed state.
                                var fileState = res.Value.Success ? FileState.Success : FileState.Failed;
                                fileRefs.Add(new UpdatedFileRef(fileRef, fileState, res.Value.Message, null));
                            }
                        }
                    }
                    finally
                    {
                        // Closes the document even when matching or saving throws, before the
                        // manager is disposed.
                        fileRefMgr.CloseDoc();
                    }
                }
            }
            catch (Exception e)
            {
                ex = e;
            }

            return new UpdateReferencesResult(fileRefs.ToArray(), propResults.ToArray(), ex);
        }

        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "Inventor FRM")]
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "propertyManagerInstance")]
        private bool IsFRMObjectDBXVersionCompatibleWithExe(ProviderPropertyManagerInstance propertyManagerInstance, FileReferenceMgr fileRefMgr, out string errorMessage)
        {
            errorMessage = string.Empty;

            return true;
        }

        /// <summary>
        /// Gives each incoming reference an absolute path by resolving it against rootPath.
        /// </summary>
        private FileReferenceIn[] ToAbsoluteReferences(
            FileReferenceIn[] fileReferences, string rootPath)
        {
            // A null, empty or whitespace root returns the same array instance untouched.
            if (string.IsNullOrWhiteSpace(rootPath))
            {
                return fileReferences;
            }
            return fileReferences.Select((FileReferenceIn fileRefence) =>
            {
                // RefId and ProviderId are copied unchanged into a new object, so only the path
                // differs.
                return new FileReferenceIn(fileRefence.RefId, PathExtension.GetAbsolutePath(rootPath, fileRefence.Path, false), fileRefence.ProviderId);
            }).ToArray();
        }

        #endregion Public methods
    }
}
