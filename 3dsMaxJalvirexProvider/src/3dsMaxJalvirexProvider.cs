/*
 * Connects a scene-file handler to the add-in framework so the host can list the external files a
 * scene depends on and repoint them. Provider is the entry point and hands out a
 * FileReferenceProvider and a FilePropertyProvider. ProviderConfig and the two service config
 * classes expose identity, logo and one shared configuration object. GetReferences resolves each
 * dependency to a file on disk in a fixed search order, merges dependencies that land on the same
 * path and stores that merge map in a hidden stream of the scene file. UpdateReferences reads the
 * map back, so repointing one reference also repoints its duplicates.
 */
using System;
using System.AddIn;
using System.AddIn.Pipeline;
using System.Linq;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FilePropertyUtils;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.ReferenceUtils;
using JALVIREX.SDK.Common;
using IniParser.Model;

namespace _3dsMaxJalvirexProvider
{
    #region Provider

    /// <summary>
    /// Host-facing entry point. Its AddIn and QualificationData attributes take their values from
    /// Identity constants. Each service property builds a new instance on every access; neither
    /// service class holds instance fields.
    /// </summary>
    [AddIn(Identity.ProviderName, Version = Identity.Version, Publisher = Identity.Publisher, Description = "")]
    [QualificationData("UniqueId", Identity.ProviderIdString)]
    public class Provider : FileOperationProviderBase, IFileOperationProvider
    {
        public Provider()
        {
            // Sets up the per-AppDomain culture singleton before any service is requested. The
            // nested AssemblyCultureSingleton type below serves as its type argument.
            Autodesk.Common.Globalize.AppDomainCultureSingletonBase<AssemblyCultureSingleton>.Initialize();
        }

        #region IFileOperationProvider implementation

        public override IFileReferenceService FileReferenceService
        {
            get
            {
                return new FileReferenceProvider();
            }
        }

        public override IFilePropertyService FilePropertyService
        {
            get
            {
                return new FilePropertyProvider();
            }
        }

        #endregion

        #region Provider

        /// <summary>
        /// Returns a new ProviderConfig each time. Every instance shares its static Configuration
        /// and logo.
        /// </summary>
        public override IFileOperationProviderConfiguration GetProviderConfiguration()
        {
            return new ProviderConfig();
        }

        internal class AssemblyCultureSingleton : Autodesk.Common.Globalize.AppDomainCultureSingletonBase<AssemblyCultureSingleton> { }

        #endregion
    }
    #endregion

    #region ProviderConfig

    /// <summary>
    /// Describes the provider to the host. Name, id and version come from Identity, the reference
    /// service configuration is built anew on each access, and the property service configuration
    /// is reported as null.
    /// </summary>
    [AddIn(Identity.ProviderName, Version = Identity.Version, Publisher = Identity.Publisher, Description = "")]
    public class ProviderConfig : ProviderConfigurationBase, IFileOperationProviderConfiguration
    {
        #region Members

        /// <summary>
        /// Icon bytes loaded once by the static constructor. The field stays null if loading fails,
        /// and BrandLogo then returns null.
        /// </summary>
        private static readonly byte[] brandLogo;
        /// <summary>
        /// One configuration object shared through this class with FileReferenceServiceConfig and
        /// FilePropertyServiceConfig, which return its ReferenceService and FilePropertyService
        /// parts.
        /// </summary>
        internal static readonly ProviderConfiguration Configuration = new ProviderConfiguration();

        #endregion

        #region Construction

        static ProviderConfig()
        {
            try
            {
                // Any exception while reading or converting the embedded icon is swallowed. An
                // exception escaping a static constructor would make every later use of
                // ProviderConfig throw TypeInitializationException.
                brandLogo = Autodesk.Common.ExtensionMethods.IconExtensions.ToByteArray(Resource.file);
            }
            catch
            {
            }
        }

        #endregion

        #region IFileOperationProviderConfiguration implementation

        public override string DisplayName { get { return Identity.DisplayName; } }
        public override byte[] BrandLogo { get { return brandLogo; } }
        public override Guid UniqueId { get { return Identity.ProviderId; } }
        public override string Version { get { return Identity.Version; } }

        #endregion

        #region ProviderConfigurationBase overrides

        protected override ProviderConfiguration GetProviderConfiguration()
        {
            return Configuration;
        }

        #endregion

        public override IFileReferenceServiceConfiguration FileReferenceServiceConfiguration { get { return new FileReferenceServiceConfig(); } }
        public override IFilePropertyServiceConfiguration FilePropertyServiceConfiguration { get { return null; } }
    }
    #endregion
    /// <summary>
    /// Property list for the file property service. The private list is never added to, so Array
    /// always yields an empty array.
    /// </summary>
    public static class FilePropertyProviderProperties
    {
        private static readonly System.Collections.Generic.List<ProviderProperty> providerProperties;
        static FilePropertyProviderProperties()
        {
            providerProperties = new System.Collections.Generic.List<ProviderProperty>();
        }
        public static ProviderProperty[] Array
        {
            get
            {
                // ToArray copies the list, so callers cannot alter the stored list through the
                // returned array.
                return providerProperties.ToArray();
            }
        }
    }
    /// <summary>
    /// Property list for the reference service, returned by FileReferenceServiceConfig.Properties.
    /// Like the file property list, it is never filled, so Array yields an empty array.
    /// </summary>
    public static class FileReferenceProviderProperties
    {
        #region Member Fields & Properties

        private static readonly System.Collections.Generic.List<ProviderProperty> providerProperties;

        #endregion

        #region Construction/Disposal

        static FileReferenceProviderProperties()
        {
            providerProperties = new System.Collections.Generic.List<ProviderProperty>();
        }

        #endregion

        #region FileReferenceProviderProperties

        public static ProviderProperty[] Array
        {
            get
            {
                return providerProperties.ToArray();
            }
        }

        #endregion
    }
    #region FileReferenceProvider

    /// <summary>
    /// Lists and repoints a scene file's external dependencies. A reference is identified by its
    /// dependency's asset id as a string: GetReferences hands that out as RefId and
    /// UpdateReferences expects it back.
    /// </summary>
    public class FileReferenceProvider : FileReferenceServiceBase
    {
        #region IFileReferenceService implementation


        /// <summary>
        /// Tells the host that UpdateReferences may be called to repoint references.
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
            try
            {
                // Clears only the read-only flag and keeps the other attributes. The hidden stream
                // may be written into this file further down.
                System.IO.File.SetAttributes(file.FileName, System.IO.File.GetAttributes(file.FileName) & ~System.IO.FileAttributes.ReadOnly);
                Logger.Log($"ReferenceProvider.GetReferencesXXX called for file={file.FileName}");
                // The normalized path is passed to MaxFileUtilities and is also compared against
                // each resolved dependency to drop self-references.
                var normalizedPath = GetNormalizedPath(file.FileName);
                // Keyed by normalized resolved path. When two dependencies resolve to the same
                // file, only the first one's FileReference is kept and reported.
                var fileReferences = new System.Collections.Generic.Dictionary<string, FileReference>();
                // Maps an owner RefId to the asset ids of later dependencies that resolved to the
                // same path as that owner.
                var duplicatedReferences = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>>();
                // Never filled, so the result carries an empty status list.
                var processedStatus = new System.Collections.Generic.List<ProviderPropertyResult>();

                // Process file references
                foreach (var dependency in MaxFileUtilities.MaxFileInterface.GetExternalDependencies(normalizedPath))
                {
                    Logger.Log("===========================================================");
                    Logger.Log("fileName: " + dependency.fileName);
                    Logger.Log("resolvedFileName: " + dependency.resolvedFileName);
                    Logger.Log("assetType: " + dependency.assetType);
                    Logger.Log("===========================================================");

                    FileReference fileReference;
                    string normalizedFileName;
                    try
                    {
                        // Only FileNotFoundException from resolution falls back below. Any other
                        // exception leaves this loop and fails the whole call through the outer
                        // catch.
                        fileReference = GetActualLocation(normalizedPath, dependency);
                        normalizedFileName = GetNormalizedPath(fileReference.Path);
                    }
                    catch (System.IO.FileNotFoundException)
                    {
                        // For an unresolved dependency, the name as stored in the scene is used as
                        // both path and stored path, so it is still reported.
                        fileReference = GetFileReference(dependency.assetId.ToString(), dependency.fileName, dependency.fileName);
                        normalizedFileName = GetNormalizedPath(fileReference.Path);
                    }
                    // Skips a dependency that points back at the scene file itself.
                    if (normalizedFileName == normalizedPath) continue;

                    // Example: asset ids 7 and 9 both resolve to c:/maps/wood.png. Id 7 is kept in
                    // fileReferences and the map becomes {"7":["9"]}; a third match, 12, extends
                    // it to ["9","12"].
                    if (fileReferences.ContainsKey(normalizedFileName))
                    {
                        if (duplicatedReferences.ContainsKey(fileReferences[normalizedFileName].RefId))
                        {
                            duplicatedReferences[fileReferences[normalizedFileName].RefId].Add(dependency.assetId.ToString());
                        }
                        else
                        {
                            duplicatedReferences.Add(fileReferences[normalizedFileName].RefId, new System.Collections.Generic.List<string>() { dependency.assetId.ToString() });
                        }
                    }
                    else
                    {
                        fileReferences.Add(normalizedFileName, fileReference);
                    }
                }

                //Process Duplicated references
                uint storedSize;
                // storedSize is the current length of the hidden stream; a nonzero value means a
                // map is already stored there.
                MaxFileUtilities.MaxFileInterface.GetDataStreamLength(normalizedPath, DuplicatedRefStreamName, out storedSize);
                if (duplicatedReferences.Count() > 0 || storedSize > 0)
                {
                    // The map of owner RefId to duplicate asset ids is saved as JSON in a hidden
                    // stream of the scene file, also when it is empty and replaces a stored one.
                    // UpdateReferences reads it back, so later updates to the owner also reach every duplicate.
                    var duplicatedRefStr = Newtonsoft.Json.JsonConvert.SerializeObject(duplicatedReferences);
                    // The write's return code is only logged; a failed write does not change the
                    // result.
                    int ret = MaxFileUtilities.MaxFileInterface.WriteDataToStream(normalizedPath, DuplicatedRefStreamName, duplicatedRefStr);

                    Logger.Log($"WriteDataToStream {ret} {normalizedPath} | {DuplicatedRefStreamName}: {duplicatedRefStr}");
                }


                // Success result: the unique references, the empty status list, null for the error
                // and false for the last flag.
                return new GetReferencesResult(
                             fileReferences.Values.ToArray(),
                             processedStatus.ToArray(),
                             null,
                             false);
            }
            catch (Exception e)
            {
                Logger.Log("ReferenceProvider.GetReferences e=" + e.ToString());
                // On any failure, no references are reported and the error is translated by
                // ConvertException.
                return new GetReferencesResult(
                             Array.Empty<FileReference>(),
                             Array.Empty<ProviderPropertyResult>(),
                             ConvertException(e),
                             false
                             );
            }

        }

        /// <summary>
        /// Maps messages carrying the MaxFileUtilities codes for a file that is not a scene or not
        /// a storage file to "Invalid file signature", and everything else to a generic message.
        /// The original exception's details are kept only in the caller's log line.
        /// </summary>
        private Exception ConvertException(Exception e)
        {
            if (e.Message != null)
            {
                if (e.Message.Contains("MFU_E_NOTMAXFILE") || e.Message.Contains("MFU_E_NOTSTORAGEFILE"))
                    return new Exception("Invalid file signature");
            }
            return new Exception("Unable to gather references");
        }

        /// <summary>
        /// Applies requested paths by asset id, then writes the complete dependency list back in
        /// one UpdateExternalDependencies call: requested references and their duplicates first,
        /// then every untouched dependency as it was. The result lists only the requested
        /// references, not the duplicates that followed them.
        /// </summary>
        public override UpdateReferencesResult UpdateReferences(SourceFile file, FileReferenceIn[] references, ProviderPropertyManagerInstance propertyManagerInstance)
        {
            try
            {
                uint size;
                // The stream length sizes the buffer that GetDataFromStream fills.
                MaxFileUtilities.MaxFileInterface.GetDataStreamLength(file.FileName, DuplicatedRefStreamName, out size);
                var sb = new System.Text.StringBuilder((int)size);
                MaxFileUtilities.MaxFileInterface.GetDataFromStream(file.FileName, DuplicatedRefStreamName, sb);

                // The map may come back null; the check inside the loop below handles that.
                var duplicatedReferences = Newtonsoft.Json.JsonConvert.DeserializeObject<System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>>>(sb.ToString());


                Logger.Log($"ReferenceProvider.UpdateReferences file={file.FileName} UpdateToReferences={ToString(references)}");
                // Holds the RefIds already handled. Duplicate ids are added to it later, so the
                // final loop does not write those dependencies a second time.
                var modifiedPaths = references.ToDictionary((item) => item.RefId);

                var normalizedPath = GetNormalizedPath(file.FileName);
                var externalDependencies = MaxFileUtilities.MaxFileInterface.GetExternalDependencies(normalizedPath);
                // Keyed by asset id as a string, the same form GetReferences gave out as RefId, so
                // request ids match directly.
                var currentReferences = externalDependencies.ToDictionary((item) => item.assetId.ToString());
                var updatedReferences = new System.Collections.Generic.List<MaxFileUtilities.DataModel.ExternalDependency>(externalDependencies.Length);
                var updatedOutReferences = new System.Collections.Generic.List<UpdatedFileReference>();

                foreach (var updateRequest in references)
                {
                    // One unknown RefId aborts the whole request before anything is written,
                    // because the write happens only after this loop.
                    if (!currentReferences.ContainsKey(updateRequest.RefId))
                        throw new System.Exception("Trying to update a reference that does not exist");

                    MaxFileUtilities.DataModel.ExternalDependency currentRef = currentReferences[updateRequest.RefId];

                    var msg = $"refId={currentRef.assetId} updated from {currentRef.fileName} to {updateRequest.Path}";

                    currentRef.fileName = updateRequest.Path;
                    currentRef.resolvedFileName = updateRequest.Path;
                    updatedOutReferences.Add(new UpdatedFileReference(
                        GetFileReference(currentRef.assetId.ToString(), currentRef.resolvedFileName, currentRef.fileName),
                        FileState.Updated,
                        msg,
                        null));
                    updatedReferences.Add(currentRef);
                    // we have updated the main file reference, need to update all duplicated file references with same update
                    if (duplicatedReferences != null && duplicatedReferences.Keys.Contains(updateRequest.RefId))
                    {
                        foreach (var id in duplicatedReferences[updateRequest.RefId])
                        {
                            // Asset ids recorded in the map that the scene no longer contains are
                            // skipped.
                            if (!currentReferences.ContainsKey(id)) continue;
                            var ref2 = currentReferences[id];

                            msg = $"refId={ref2.assetId} updated from {ref2.fileName} to {updateRequest.Path}";

                            ref2.fileName = updateRequest.Path;
                            ref2.resolvedFileName = updateRequest.Path;

                            updatedReferences.Add(ref2);
                            // Marks the duplicate as handled, so the loop below does not add its
                            // old entry too.
                            modifiedPaths.Add(ref2.assetId.ToString(), new FileReferenceIn(ref2.assetId.ToString(), ref2.fileName, null));
                        }
                    }
                }
                // Adds every dependency that was not changed, so the list written back stays
                // complete.
                foreach (var dependecy in externalDependencies)
                {
                    if (modifiedPaths.ContainsKey(dependecy.assetId.ToString())) continue;

                    updatedReferences.Add(dependecy);
                }
                MaxFileUtilities.MaxFileInterface.UpdateExternalDependencies(normalizedPath, updatedReferences.ToArray());
                Logger.Log($"ReferenceProvider.UpdateReferences file={normalizedPath} references updated to=" + ToString(updatedReferences.ToArray()));

                // Only the explicitly requested references are reported as Updated, with no status
                // list and no error.
                return new UpdateReferencesResult(updatedOutReferences.ToArray(), null, null);
            }
            catch (Exception e)
            {
                Logger.Log("ReferenceProvider.UpdateReferences e=" + e.ToString());

                return new UpdateReferencesResult(
                    Array.Empty<UpdatedFileReference>(),
                    Array.Empty<ProviderPropertyResult>(),
                    ConvertException(e));
            }
        }

        /// <summary>
        /// Absolute paths become lower case with forward slashes, so C:\Proj\A.max gives
        /// c:/proj/a.max. Relative paths are only lowered, so Maps\Wood.png gives maps\wood.png.
        /// </summary>
        private string GetNormalizedPath(string path)
        {
            var uri = new System.Uri(path, UriKind.RelativeOrAbsolute);
            return uri.IsAbsoluteUri ? uri.LocalPath.ToLower().Replace("\\", "/") : path.ToLower();
        }

        /// <summary>
        /// Name of the hidden stream that holds the duplicate map. GetReferences writes it and
        /// UpdateReferences reads it, so both must use this same value.
        /// </summary>
        private string DuplicatedRefStreamName => "MaxFOPInternalStream";

        /// <summary>
        /// Virtual, so a subclass can replace the existence check that every step of
        /// GetActualLocation relies on.
        /// </summary>
        public virtual bool DoFileExist(string filePath)
        {
            return System.IO.File.Exists(filePath);
        }
        /// <summary>
        /// Joins the paths and normalizes the result through Uri, which resolves "." and ".."
        /// segments: c:\proj with ..\maps\a.png gives c:\maps\a.png. A rooted relativePath makes
        /// Path.Combine return it unchanged.
        /// </summary>
        public string CombinePath(string basePath, string relativePath)
        {
            return new Uri(System.IO.Path.Combine(basePath, relativePath)).LocalPath;
        }
        /// <summary>
        /// Arguments are refId, resolved path, then the name as stored in the scene; every
        /// reference is marked as updatable.
        /// </summary>
        private FileReference GetFileReference(string refId, string path, string StoredPath)
        {
            return new FileReference(refId, path, StoredPath, UpdateSupport.True, null);
        }

        /// <summary>
        /// Formats for log lines. Each entry is followed by a pipe, and null input prints as
        /// "null".
        /// </summary>
        private static string ToString(MaxFileUtilities.DataModel.ExternalDependency[] externalDependencies)
        {
            if (externalDependencies == null)
                return "null";

            var sb = new System.Text.StringBuilder();
            foreach (var dependency in externalDependencies)
            {
                sb.Append(dependency.ToString()).Append("|");
            }
            return sb.ToString();

        }
        private static string ToString(FileReferenceIn[] fileReferences)
        {
            if (fileReferences == null)
                return "null";

            var sb = new System.Text.StringBuilder();
            foreach (var fileReference in fileReferences)
            {
                sb.Append("ProviderId : ").Append(fileReference.ProviderId.HasValue ? fileReference.ProviderId.Value.ToString() : "").Append(", ").Append("ReferenceId : ").Append(fileReference.RefId).Append(", ").Append("Path : ").Append(fileReference.Path).Append("|");
            }
            return sb.ToString();
        }

        /// <summary>
        /// Returns the first .mxp file that GetFiles returns for the directory, or null if there is
        /// none.
        /// </summary>
        private string FindMaxProjectFileInDirectory(string directory)
        {
            var dirs = System.IO.Directory.GetFiles(directory, "*.mxp");
            if (dirs.Length > 0) return dirs[0];
            else return null;
        }

        /// <summary>
        /// Walks from masterDirectory up to the root, so the nearest ancestor holding a .mxp file
        /// wins. Returns null if no folder has one.
        /// </summary>
        private string FindMaxProjectFileInParentDirectories(string masterDirectory)
        {
            var dirInfo = new System.IO.DirectoryInfo(masterDirectory);

            do
            {
                string mxpPath = FindMaxProjectFileInDirectory(dirInfo.FullName);
                if (mxpPath != null) return mxpPath;
                dirInfo = dirInfo.Parent;
            } while (dirInfo != null);
            return null;
        }

        /// <summary>
        /// Tries candidate locations in a fixed order and returns the first that exists, always
        /// keeping the stored name as the stored path. Throws FileNotFoundException when nothing
        /// matches, which GetReferences turns into an unresolved reference.
        /// </summary>
        private FileReference GetActualLocation(
            string masterMaxFile,
            MaxFileUtilities.DataModel.ExternalDependency dependency)
        {
            if (!String.IsNullOrEmpty(dependency.fileName))
            {

                // Example: for scene c:/proj/scenes/a.max and stored name maps\wood.png, the name
                // is not rooted, masterDir is the scene's folder and baseFileName is wood.png.
                var isRooted = System.IO.Path.IsPathRooted(dependency.fileName);
                var masterDir = System.IO.Path.GetDirectoryName(masterMaxFile);
                var baseFileName = System.IO.Path.GetFileName(dependency.fileName);

                // if path is absolute then check if it's exists and return
                if (isRooted && DoFileExist(dependency.fileName))
                {
                    return GetFileReference(dependency.assetId.ToString(), dependency.fileName, dependency.fileName);
                }

                String newPath;

                //1. Check for MXP project if any
                //     if relative -> append project root dir and check 
                //     else -> check in project
                var MxpFile = FindMaxProjectFileInParentDirectories(masterDir);
                // projRootDir is null when no project file is found. It is used only behind
                // MxpFile null checks.
                var projRootDir = System.IO.Path.GetDirectoryName(MxpFile);
                // Relative names are tried against the project root first, then against the scene
                // folder. With project c:/proj/p.mxp, maps\wood.png is looked up as
                // c:\proj\maps\wood.png before the scene folder.
                if (!isRooted)
                {
                    if (MxpFile != null)
                    {
                        newPath = this.CombinePath(projRootDir, dependency.fileName);
                        if (DoFileExist(newPath)) return GetFileReference(dependency.assetId.ToString(), newPath, dependency.fileName);
                    }
                    newPath = this.CombinePath(masterDir, dependency.fileName);
                    if (DoFileExist(newPath)) return GetFileReference(dependency.assetId.ToString(), newPath, dependency.fileName);

                }

                //2. Check filenames in master project dir 
                newPath = this.CombinePath(masterDir, baseFileName);
                // Drops any folders from the stored name and looks for the bare file name next to
                // the scene. Rooted names that did not exist also reach this step.
                if (DoFileExist(newPath)) return GetFileReference(dependency.assetId.ToString(), newPath, dependency.fileName);

                //3. Check for mapped files
                if (MxpFile != null)
                {
                    // Every key of every section in the project file is treated as a mapped
                    // directory, either absolute or relative to the project root. The first
                    // directory holding the file wins, in file order.
                    var parser = new IniParser.FileIniDataParser();
                    var mxpData = parser.ReadFile(MxpFile);

                    foreach (SectionData section in mxpData.Sections)
                    {
                        foreach (KeyData key in section.Keys)
                        {
                            string mappedDir;
                            // if maped directory is absolute, else it is relative to project directory
                            if (System.IO.Path.IsPathRooted(key.Value)) mappedDir = key.Value;
                            else mappedDir = this.CombinePath(projRootDir, key.Value);
                            // 3.1 if reference is not rooted, append mapped dir and check for reference
                            if (!isRooted)
                            {
                                newPath = this.CombinePath(mappedDir, dependency.fileName);
                                if (DoFileExist(newPath)) return GetFileReference(dependency.assetId.ToString(), newPath, dependency.fileName);
                            }
                            //3.2 append mapped dir with base filename
                            newPath = this.CombinePath(mappedDir, baseFileName);
                            if (DoFileExist(newPath)) return GetFileReference(dependency.assetId.ToString(), newPath, dependency.fileName);
                        }
                    }
                }
                //4. Check for sub dirs
                foreach (string subDir in System.IO.Directory.GetDirectories(masterDir, "*", System.IO.SearchOption.AllDirectories))
                {
                    // Searches every folder below the scene folder, recursively, for the bare file
                    // name. The scene folder itself was already checked in step 2.
                    newPath = this.CombinePath(subDir, baseFileName);
                    if (DoFileExist(newPath))
                    {
                        return GetFileReference(dependency.assetId.ToString(), newPath, dependency.fileName);
                    }
                }
            }
            // 5. Last resort: Check against resolved file, sometimes resolved file is actually the resolved path
            if (!string.IsNullOrEmpty(dependency.resolvedFileName))
            {
                // Also reached when fileName is empty, so a dependency with only a resolved name
                // can still be found.
                if (DoFileExist(dependency.resolvedFileName))
                {
                    return GetFileReference(dependency.assetId.ToString(), dependency.resolvedFileName, dependency.fileName);
                }
            }
            // 6. Fail
            throw new System.IO.FileNotFoundException();
        }
        #endregion
    }
    #endregion
    #region FileReferenceServiceConfig

    /// <summary>
    /// Gives the host the reference-service part of the shared configuration and the reference
    /// property list, which is empty.
    /// </summary>
    public class FileReferenceServiceConfig : FileReferenceServiceConfigurationBase, IFileReferenceServiceConfiguration
    {
        protected override JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.ReferenceUtils.FileReferenceServiceConfig GetFileReferenceServiceConfiguration()
        {
            return ProviderConfig.Configuration.ReferenceService;
        }

        public override ProviderProperty[] Properties()
        {
            return FileReferenceProviderProperties.Array;
        }
    }
    #endregion

    #region FilePropertyServiceConfig
    /// <summary>
    /// Gives the host the file-property part of the shared configuration and the property list,
    /// which is empty.
    /// </summary>
    public class FilePropertyServiceConfig : FilePropertyServiceConfigurationBase, IFilePropertyServiceConfiguration
    {
        protected override JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FilePropertyUtils.FilePropertyServiceConfig GetFilePropertyServiceConfiguration()
        {
            return ProviderConfig.Configuration.FilePropertyService;
        }

        protected override ProviderProperty[] GetProviderProperties()
        {
            return FilePropertyProviderProperties.Array;
        }
    }
    #endregion
    #region FilePropertyProvider
    /// <summary>
    /// Reports no file properties and rejects every update, in line with
    /// SupportsFilePropertiesUpdates returning false.
    /// </summary>
    public class FilePropertyProvider : FilePropertyServiceBase
    {
        #region IFilePropertyService implementation


        public override bool SupportsFilePropertiesUpdates
        {
            get
            {
                return false;
            }
        }
        /// <summary>
        /// Return file properties for the given file
        /// </summary>
        /// <param name="file">file for which the properties are being queried.</param>
        public override GetFilePropertiesResult GetFileProperties(SourceFile file, ProviderPropertyManagerInstance propertyManagerInstance)
        {
            try
            {
                var fileProperties = new System.Collections.Generic.List<FileProperty>();
                var processedStatus = new System.Collections.Generic.List<ProviderPropertyResult>();

                // Always succeeds, with empty property and status lists and Processed status.
                return new GetFilePropertiesResult(
                            fileProperties.ToArray(),
                            processedStatus.ToArray(),
                            ProcessedStatus.Processed,
                            null);
            }
            catch (Exception e)
            {
                return new GetFilePropertiesResult(
                            Array.Empty<FileProperty>(),
                            Array.Empty<ProviderPropertyResult>(),
                            ProcessedStatus.ProcessedWithErrors,
                            e
                            );
            }
        }

        /// <summary>
        /// Update file properties list for the given file.
        /// </summary>
        /// <param name="file">file for which the properties are being updated.</param>
        /// <param name="fileProperties">file properties and values.</param>
        public override UpdateFilePropertiesResult UpdateFileProperties(SourceFile file, FileProperty[] fileProperties, ProviderPropertyManagerInstance propertyManagerInstance)
        {
            try
            {
                var updatedFileProperties = new System.Collections.Generic.List<UpdatedFileProperty>();
                var providerProcessedStatus = new System.Collections.Generic.List<ProviderPropertyResult>();

                // Throwing here sends every call to the catch, which returns ProcessedWithErrors
                // carrying this NotSupportedException.
                throw new System.NotSupportedException();
            }
            catch (Exception e)
            {
                return new UpdateFilePropertiesResult(
                    Array.Empty<UpdatedFileProperty>(),
                    Array.Empty<ProviderPropertyResult>(),
                    ProcessedStatus.ProcessedWithErrors,
                    e);
            }

        }
        #endregion
        /// <summary>
        /// Same id string used by the provider's QualificationData and by ProviderConfig.UniqueId.
        /// </summary>
        public override string ProviderId => Identity.ProviderIdString;
    }
    #endregion
    /// <summary>
    /// Values shared by the add-in attributes and the configuration; attribute arguments must be
    /// compile-time constants. ProviderId is parsed from ProviderIdString when the type is
    /// initialized, so the Guid and string forms always match.
    /// </summary>
    internal static class Identity
    {
        public const string ProviderIdString = "f4b6ef3a-d8d6-4dd1-b086-88edfac68e7f";
        public static readonly Guid ProviderId = new Guid(ProviderIdString);
        public const string Version = "1.0.1.0";
        public const string Publisher = "Autodesk";
        public const string ProviderName = "Autodesk 3dsMax® plugin";
        public const string DisplayName = "Autodesk 3dsMax® plugin for JALVIREX";
        public const string ReleaseInfo = "";
        public const string CopyrightInfo = "";
        public const string LicenseInfoSource = "";
        public const string Credits = "";
        public const string Description_ProviderCfg = "";
        public const string Description_Provider = "";
    }
}
