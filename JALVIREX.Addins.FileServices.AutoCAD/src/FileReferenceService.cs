using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Diagnostics;
using System.Text.RegularExpressions;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.ReferenceUtils;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References;
using JALVIREX.Addins.Common.Utils;
using JALVIREX.Addins.FileServices.Common.DbxUtils;
using JALVIREX.Addins.FileServices.AutoCAD.SheetSet;
using DBXEngineWrapper;
using JALVIREX.SDK.Common;
using JALVIREX.Common.Utils;
using JALVIREX.Addins.FileServices.AutoCAD.Util;
using Log = JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.Log;

namespace JALVIREX.Addins.FileServices.AutoCAD
{
    /// <summary>
    /// Finds and updates references of DWG and sheet-set (.dst) files. Inventor drawings embedded
    /// in a DWG are delegated to the Inventor reference service, and their RefIds carry
    /// SYNERGY_REFID_PREFIX.
    /// </summary>
    public class FileReferenceService : DbxServiceBase
    {
        #region Members

        private static FileReferenceService _instance;
        private static readonly string _isCacheableFailureFormatMessage = "IsCacheable check failed. The value for IsCacheable flag will set to 'false'. \n {0}";

        /// <summary>
        /// Regular expression for Inventor and Synergy Inventor RefIds.
        /// </summary>
        private static string _invRefIdPattern;
        private const string INVENTOR_REFID_NAME = "InventorRefId";
        private const string SYNERGY_REFID_PREFIX = "SYN_INV:IDW:";
        private const string SHEETSET_EXTENSION = ".dst";
        #endregion

        #region Constructors

        private FileReferenceService(ProviderPropertyManagerInstance propertyManagerInstance)
            : base(propertyManagerInstance)
        {
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Only one instance is ever created. Later calls do not create a new one; they pass the
        /// given property manager to the existing instance through UpdateInstance. The
        /// unsynchronised null check means concurrent first calls could each construct an instance.
        /// </summary>
        public static FileReferenceService GetInstance(ProviderPropertyManagerInstance propertyManagerInstance)
        {
            if (_instance == null)
            {
                _instance = new FileReferenceService(propertyManagerInstance);
            }
            else
            {
                _instance.UpdateInstance(propertyManagerInstance);
            }

            return _instance;
        }

        private DependencySettings GetDependencySettings()
        {
            var includeFonts = PropertyManagerInstance.GetProperty(DbxPropertyNames.IncludeFontFiles).GetValueAsBool();
            var includePlotFiles = PropertyManagerInstance.GetProperty(DbxPropertyNames.IncludePlotFiles).GetValueAsBool();
            var includePmpFiles = PropertyManagerInstance.GetProperty(DbxPropertyNames.IncludePhotoMetricFiles).GetValueAsBool();
            var includeMatTexFiles = PropertyManagerInstance.GetProperty(DbxPropertyNames.IncludeMaterialTextureFiles).GetValueAsBool();
            var useStoredPaths = PropertyManagerInstance.GetProperty(DbxPropertyNames.UseStoredPaths).GetValueAsBool();
            var includeRefMetaData = PropertyManagerInstance.GetProperty(DbxPropertyNames.IncludeReferenceMetadata).GetValueAsBool();

            return new DependencySettings(includeFonts, includePlotFiles, includePmpFiles, includeMatTexFiles, useStoredPaths, includeRefMetaData);
        }

        private static string GetLastSavedAsFileVersion(string fileName)
        {
            return FileReferenceManager.GetLastSavedAsFileVersion(fileName);
        }

        private static string GetCurrentVersion()
        {
            return FileReferenceManager.GetCurrentVersion();
        }

        private static string GetCivil3DVersion(string fileName)
        {
            return FileReferenceManager.GetCivil3DVersion(fileName);
        }

        /// <summary>
        /// Helper method for checking a feature flag in the app.config file.  Flag is assumed to be missing or set to "False".
        /// </summary>
        /// <param name="key">Feature Flag name or 'key'</param>
        /// <returns>True if the flag is set to "True", otherwise false</returns>
        private static bool CheckFeatureFlag(string key)
        {
            var flagValue = System.Configuration.ConfigurationManager.AppSettings[key];
            // Only a value of "True", ignoring case, turns a flag on. A missing key, an empty
            // value or any other text counts as off.
            return !string.IsNullOrEmpty(flagValue) && flagValue.Equals("True", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Checks if the app.config file has the UseNewDwgUpdateApproach attribute set to true.
        /// </summary>
        /// <returns>True if set in the app.config file, otherwise false</returns>
        private static bool CheckUseNewDwgUpdateApproachFeatureFlag()
        {
            return CheckFeatureFlag("UseNewDwgUpdateApproach");
        }

        /// <summary>
        /// This is re-read on every call. It throws ConfigurationErrorsException on the first bad
        /// entry, such as an empty value, a missing file, or a duplicate service name rejected by
        /// Dictionary.Add, so no partial map is ever returned.
        /// </summary>
        private static Dictionary<string, string> GetFileReferenceServiceConfig()
        {
            var config = new Dictionary<string, string>();
            foreach (var key in System.Configuration.ConfigurationManager.AppSettings.AllKeys)
            {
                if (key != null && key.StartsWith("FileReferenceService.", StringComparison.Ordinal))
                {
                    // found a line from the config file that denotes a plug-in w/ a path
                    // these should be in the format:
                    // <add key="FileReferenceService.<ServiceName>" value="<path to plug-in dll>">
                    try
                    {
                        string path = System.Configuration.ConfigurationManager.AppSettings[key];
                        if (string.IsNullOrWhiteSpace(path))
                        {
                            throw new ArgumentException("Improperly formatted FileReferenceService value (no path to plug-in specified) '" + path + "'");
                        }
                        // Once the plug-in is loaded, we need its DLL full path to properly reference it.  Ensure
                        // we have the value is rooted and if not, build off of the install path directory
                        if (!Path.IsPathRooted(path))
                        {
                            var configPath = AppDomain.CurrentDomain.BaseDirectory;
                            // A relative path is resolved against the application base directory,
                            // not the working directory. For example "plugins\x.dll" becomes
                            // "<base>\plugins\x.dll".
                            path = Path.Combine(configPath, path);
                        }
                        // At this point, the path is rooted, but we need to verify the file actually exists at the spot
                        if (!File.Exists(path))
                        {
                            throw new FileNotFoundException("AutoCAD plugin not found at " + path);
                        }

                        var service = GetFileReferenceServiceNameFromConfigKey(key);
                        config.Add(service, path);
                    }
                    catch (Exception e)
                    {
                        Log.Logging.LogError("Failed to parse file reference services by the config file.");
                        Log.Logging.LogException(e);

                        var exceptionMsg = "Failed to parse file reference services by the config file.";
                        throw new System.Configuration.ConfigurationErrorsException(exceptionMsg, e);
                    }
                }
            }

            return config;
        }

        private static string GetFileReferenceServiceNameFromConfigKey(string key)
        {
            // The split is limited to 2 parts, so "FileReferenceService.A.B" yields the service
            // name "A.B".
            var values = key.Split(new char[] { '.' }, 2); // does not enforce separator usage within the service name, in the unlikely case it may be required in the future
            if (values.Length < 2)
            {
                throw new ArgumentException("Improperly formatted FileReferenceService key (no delimiter) '" + key + "'");
            }

            var name = values[1];
            if (string.IsNullOrWhiteSpace(name))
            {
                throw new ArgumentException("Improperly formatted FileReferenceService key (no plug-in name specified) '" + key + "'");
            }

            return name;
        }

        private IEnumerable<DependentFile> GetAutoCADChildren(SourceFile file, ref DependentFile parentFile, ref FileReferenceManager.DwgFileType dwgFileType, bool recursive)
        {
            var version2000AndBelow = false;
            return FileReferenceManager.GetAutoCADFileDependencies(file.FileName, GetDependencySettings(), ref version2000AndBelow, ref parentFile, ref dwgFileType, recursive, CheckUseNewDwgUpdateApproachFeatureFlag(), GetFileReferenceServiceConfig());
        }

        private GetReferencesResult GetInventorChildren(SourceFile file)
        {
            var tempInvVTempFileName = string.Empty;
            // Unpack the Inventor Drawing file
            if (!FileReferenceManager.UnpackInventorDrawingFile(file.FileName, ref tempInvVTempFileName))
            {
                // When unpacking fails, this returns the default struct, so its References and
                // ResultProperties may be null. The caller checks both for null.
                return default(GetReferencesResult);
            }

            // The unpacked temporary file is deleted when the block ends, including after the
            // inner service has thrown.
            using (new TempFile(tempInvVTempFileName))
            {
                var tempInvSourceFile = new SourceFile(tempInvVTempFileName);
                var unpackedInvResult = JALVIREX.AddIns.FileServices.Inventor.ReferenceService.Instance.GetReferences(tempInvSourceFile, PropertyManagerInstance);

                // Do not need to restore Inventor file as we are not changing the dependencies
                // Therefore, we should not be modifying the actual Inventor drawing
                return unpackedInvResult;
            }
        }

        private void SplitInventorAndOtherReferences(IEnumerable<FileReferenceIn> references, ref List<FileReferenceIn> invRefs, ref List<FileReferenceIn> otherRefs)
        {
            // The references are materialised once, so a lazy sequence is not enumerated more than
            // once.
            var referenceList = references as IList<FileReferenceIn> ?? references.ToList();

            //See if there are any Inventor ReferenceIds in the collection
            if (!referenceList.Any())
            {
                return;
            }

            // The pattern is fetched once and then kept in a static field for every later call.
            if (_invRefIdPattern == null)
            {
                _invRefIdPattern = FileReferenceManager.GetSynergyInventorRefIdPattern();
            }

            //Split out the Inventor references.
            foreach (var reference in referenceList)
            {
                var match = Regex.Match(reference.RefId, _invRefIdPattern);

                if (match.Success)
                {
                    // The stored RefId is only the InventorRefId group of the match, which drops
                    // the Synergy prefix. Path and ProviderId are copied unchanged.
                    invRefs.Add(new FileReferenceIn(match.Groups[INVENTOR_REFID_NAME].Value, reference.Path, reference.ProviderId));
                }
                else
                {
                    otherRefs.Add(reference);
                }
            }
        }

        private static bool isSheetSetFilePath(string filePath)
        {
            return string.Equals(Path.GetExtension(filePath), SHEETSET_EXTENSION, StringComparison.OrdinalIgnoreCase);
        }

        public GetReferencesResult GetReferences(SourceFile file)
        {
            var properties = new List<ProviderPropertyResult>();
            var references = new List<FileReference>();

            Exception exception = null;
            try
            {
                string filePath = file.FileName;
                if (isSheetSetFilePath(filePath))
                {
                    //Sheet set file is not supported so just return the technical references.
                    foreach (var refFile in DSTEncoder.GetReferenceFiles(filePath))
                    {
                        var id = refFile.Key;
                        var path = refFile.Value;

                        var currentReference = new FileReference(id, path, path, UpdateSupport.SupportSynergyUpdate);
                        references.Add(currentReference);
                    }
                }
                else
                {
                    DependentFile parentFile = null;
                    var dwgFileType = FileReferenceManager.DwgFileType.Unknown;
                    var dependentFiles = GetAutoCADChildren(file, ref parentFile, ref dwgFileType, false);
                    var updateSupport = true;

                    // if we have a plain Civil 3D file, we need to compare the current version with the version the file was last saved with. "Updating"
                    // files which aren't the same version will gut the individual style/command configuration data that organically adapts per version.
                    if (dwgFileType == FileReferenceManager.DwgFileType.Civil3DDrawing)
                    {
                        // Updates are allowed only when the drawing's Civil 3D version string
                        // equals the current one exactly.
                        updateSupport = GetCivil3DVersion(file.FileName).Equals(GetCurrentVersion());
                    }

                    if (dependentFiles != null)
                    {
                        foreach (var dependentFile in dependentFiles)
                        {
                            var refId = dependentFile.GetRefId().ToString(CultureInfo.InvariantCulture);

                            var refMetadataProp = PropertyManagerInstance.GetProperty(DbxPropertyNames.IncludeReferenceMetadata);
                            var metadata = new Dictionary<string, string>();
                            // The overlay flag is added only when the setting is both true and a
                            // provider property.
                            if (refMetadataProp.GetValueAsBool() && refMetadataProp.IsProviderProperty)
                            {
                                metadata.Add("isOverlay", dependentFile.GetIsOverlay().ToString());
                            }

                            string path = ResolveCivil3DReference(file.FileName, dependentFile);

                            var currentReference = new FileReference(refId, path, dependentFile.GetSavedPath(), dependentFile.GetSupportRepath() && updateSupport ? UpdateSupport.SupportSynergyUpdate : 0, metadata);

                            references.Add(currentReference);
                            // Each dependent is disposed right after it has been read. The parent
                            // is disposed after the loop.
                            dependentFile.Dispose();
                        }
                    }

                    var returnDependencyTypeProp = PropertyManagerInstance.GetProperty(ProviderPropertyNames.ReturnAutoCADFileType);

                    if (returnDependencyTypeProp.GetValueAsBool() && returnDependencyTypeProp.IsProviderProperty)
                    {
                        properties.Add(
                            new ProviderPropertyResult(
                                returnDependencyTypeProp.Property.PropertyResult.Name,
                                dwgFileType.ToString(),
                                true,
                                System.Diagnostics.TraceEventType.Information,
                                string.Empty));
                    }

                    if (parentFile != null) parentFile.Dispose();

                    if (dwgFileType == FileReferenceManager.DwgFileType.InventorDrawing)
                    {
                        var innerInventorResult = GetInventorChildren(file);

                        if (innerInventorResult.References != null && innerInventorResult.References.Any())
                        {
                            //Change the Inventor references to look like Synergy ones, so that Synergy will update them not us.
                            references.AddRange(innerInventorResult.References.Select(reference => new FileReference(SYNERGY_REFID_PREFIX + reference.RefId,
                                                                                           reference.Path,
                                                                                           reference.StoredPath,
                                                                                           UpdateSupport.SupportSynergyUpdate,
                                                                                           reference.Metadata)));

                        }

                        if (innerInventorResult.ResultProperties != null && innerInventorResult.ResultProperties.Any())
                        {
                            properties.AddRange(innerInventorResult.ResultProperties);
                        }

                        //Let's set the AutoCAD File Exception on the outer file reference call.
                        exception = innerInventorResult.Exception;
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure returns null arrays with IsCacheable set to false, and the
                // cacheability check is skipped.
                return new GetReferencesResult(null, null, e, false);
            }

            var isCacheable = GetIsCachableFlagForResult(file, references);
            return new GetReferencesResult(references.ToArray(), properties.ToArray(), exception, isCacheable);
        }

        private static string ResolveCivil3DReference(string fileName, DependentFile dependent)
        {
            string encoded = dependent.GetSourcePath();
            string absolute = dependent.GetAbsolutePath();

            // Without an absolute path, the encoded path is used as it is.
            if (string.IsNullOrEmpty(absolute))
            {
                return encoded;
            }
            // see if the encoded path works; it will if encoded using the Tier 1 provider logic
            string rebuilt;
            // The encoded path is kept only if it resolves against the drawing's location and the
            // file exists there. Otherwise the absolute path is returned.
            if (PathExtension.TryGetAbsolutePath(fileName, encoded, out rebuilt, true) && File.Exists(rebuilt))
            {
                return encoded;
            }

            // otherwise encoded reference requires the legacy/tier 2 provider logic to find the proper file
            return absolute;
        }

        /// <summary>
        /// Checks if the provided file's references are all under the root.
        /// </summary>
        /// <param name="file">Source file check.</param>
        /// <param name="references">References.</param>
        /// <returns>True if there are only cachable references.</returns>
        private static bool GetIsCachableFlagForResult(SourceFile file, List<FileReference> references)
        {
            if (ProviderContext.Instance.ConfigurationService == null)
            {
                Log.Logging.LogWarning(string.Format(_isCacheableFailureFormatMessage, "ConfigurationService is null"));
                return false;
            }
            try
            {
                var refServiceConfig = ProviderContext.Instance.ConfigurationService.GetFileRefServiceConfiguration();

                //This is the list of references that reference an extension that could have ACAD references embedded.
                var refsToCheck = references.Where(x => !refServiceConfig.FilteredExtensions.Value.Any(e => e.Equals(Path.GetExtension(x.Path), StringComparison.InvariantCultureIgnoreCase)))
                                            .Where(reference => Path.HasExtension(reference.Path)).ToList();

                //Indicates that one of the refsToCheck have a file extension.
                var hasReferenceWithExtension = refsToCheck.Any();

                //Checks to see if the references are all under the root.
                var refsAllUnderRoot = file.IsAllReferencesExistsUnderRoot(refsToCheck);

                //We're cachable if there are no references to check or they are all under the root.
                var isCachable = !hasReferenceWithExtension || refsAllUnderRoot;

                if (!isCachable)
                {
                    Log.Logging.LogWarning("There are AutoCAD references that passed the extension filter check that are not under root.  Results for " + file.FileName + " are not cachable.");
                }

                return isCachable;
            }
            catch (Exception ex)
            {
                Log.Logging.LogWarning(string.Format(_isCacheableFailureFormatMessage, ex));
                return false;
            }
        }

        internal class TempFile : IDisposable
        {
            private readonly string _fileName = string.Empty;

            public TempFile(string fileName)
            {
                _fileName = fileName;
            }

            public void Dispose()
            {
                try
                {
                    if (!String.IsNullOrEmpty(_fileName) && File.Exists(_fileName))
                    {
                        File.Delete(_fileName);
                    }
                }
                catch (Exception) { }
            }
        }

        public UpdateReferencesResult UpdateReferences(SourceFile file, FileReferenceIn[] references)
        {
            var properties = new List<ProviderPropertyResult>();
            var updatedReferences = new List<UpdatedFileReference>();

            var useNewDwgUpdateApproach = CheckUseNewDwgUpdateApproachFeatureFlag();

            // Null or empty input returns an empty result before any copy or file access takes
            // place.
            if (references == null || references.Count() < 1)
            {
                return new UpdateReferencesResult(updatedReferences.ToArray(), properties.ToArray(), null);
            }

            var fileName = file.FileName;

            if (isSheetSetFilePath(fileName))
            {
                // ToDictionary throws on a duplicate RefId. Every input reference is then reported
                // as Updated, with no check that the sheet set actually held that id.
                var referencesDict = references.ToDictionary(i => i.RefId, i => i.Path);
                DSTEncoder.UpdateReferenceFiles(file.FileName, referencesDict);
                updatedReferences = references.Select(i => new UpdatedFileReference(new FileReference(i.RefId, i.Path, i.Path, UpdateSupport.SupportSynergyUpdate), FileState.Updated)).ToList();
            }
            else
            {
                //We will modify a duplicate of the file if the feature flag is set to true.  The dependents need to be collected prior to copying the file in this case.
                FileInfo tempFile = null;
                FileInfo originalFile = null;
                if (useNewDwgUpdateApproach)
                {
                    originalFile = new FileInfo(fileName);

                    Stopwatch sw = new Stopwatch();
                    sw.Start();

                    // The name is built from a fixed prefix plus a random name with its extension
                    // swapped for the original's, for example "FOStmp" + "abc12def" + ".dwg". It
                    // sits in the same directory as the original so that relative reference paths
                    // resolve the same way from the copy.
                    var tempAcadFileName = "FOStmp" + Path.GetRandomFileName();
                    tempAcadFileName = Path.GetFileNameWithoutExtension(tempAcadFileName) + originalFile.Extension;

                    tempAcadFileName = Path.Combine(originalFile.DirectoryName, tempAcadFileName);
                    
                    tempFile = new FileInfo(tempAcadFileName);
                    // An existing file with the random name is never overwritten. The update is
                    // aborted with an IOException before anything has been copied.
                    if (tempFile.Exists)
                    {
                        var msg = "Name conflict encountered for file '" + tempFile.FullName + "' updating references for '" + originalFile.FullName + "'";
                        Log.Logging.LogWarning(msg);
                        throw new IOException(msg);
                    }

                    // The copy must be made before the dependencies are read, because on this path
                    // they are read from the copy and its parent is later pointed back at it.
                    originalFile.CopyTo(tempFile.FullName, true);
                    Log.Logging.LogWarning("Copied " + originalFile.FullName + " to " + tempFile.FullName);
                    sw.Stop();
                    Log.Logging.LogWarning(string.Format("Copy original file to temporary location took {0} ms", sw.ElapsedMilliseconds));
                }

                DependentFile parentFile = null;
                // This starts as InventorDrawing rather than Unknown. If the dependency call
                // leaves the value unchanged, the incoming references are still split into
                // Inventor and other ones.
                var dwgFileType = FileReferenceManager.DwgFileType.InventorDrawing;
                IEnumerable<DependentFile> dependents = null;
                if (useNewDwgUpdateApproach)
                {
                    bool version2000AndBelow = false;
                    dependents = FileReferenceManager.GetAutoCADFileDependencies(tempFile.FullName, GetDependencySettings(), ref version2000AndBelow, ref parentFile, ref dwgFileType, false, useNewDwgUpdateApproach, GetFileReferenceServiceConfig());
                }
                else
                {
                    dependents = GetAutoCADChildren(file, ref parentFile, ref dwgFileType, false);
                }

                var updateSupport = true;

                // if we have a Civil 3D file, we need to compare the current version with the version the file was last saved with. "Updating"
                // files which aren't the same version will gut the individual style/command configuration data that organically adapts per version.
                if (dwgFileType == FileReferenceManager.DwgFileType.Civil3DDrawing)
                {
                    updateSupport = GetCivil3DVersion(file.FileName).Equals(GetCurrentVersion());
                }

                var synergyRefInList = new List<FileReferenceIn>();
                var synergyRefInInvList = new List<FileReferenceIn>();
                //First, separate out the Synergy References that look like Inventor ones.  Those need to be updated separately.
                if (dwgFileType == FileReferenceManager.DwgFileType.InventorDrawing)
                {
                    SplitInventorAndOtherReferences(references, ref synergyRefInInvList, ref synergyRefInList);
                }
                else
                {
                    synergyRefInList = references.ToList();
                }

                try
                {
                    if (dependents != null)
                    {
                        //Now filter out the updated references to only those that are settable in a DWG file:
                        synergyRefInList = synergyRefInList.Where(x => dependents.Any(b => updateSupport && b.GetSupportRepath() && b.GetRefId().ToString(CultureInfo.InvariantCulture).Equals(x.RefId, StringComparison.OrdinalIgnoreCase))).ToList();

                        var synergyFileRefList = FileReferenceUtility.CreateFileReferenceList(synergyRefInList, UpdateSupport.SupportSynergyUpdate);

                        var fileRefInDict = new Dictionary<string, FileReference>();
                        // ToDictionary throws on duplicate RefIds, so each RefId may appear at
                        // most once in the filtered input.
                        var refIdsToUpdateDict = synergyFileRefList.ToDictionary(r => r.RefId);

                        var dependentList = new List<DependentFile>();
                        foreach (var dependent in dependents.ToList())
                        {
                            var refId = dependent.GetRefId().ToString(CultureInfo.InvariantCulture);

                            FileReference currentRef;
                            if (refIdsToUpdateDict.TryGetValue(refId, out currentRef))
                            {
                                // If the stored source path already equals the requested path,
                                // ignoring case, no write is made. The reference is reported as
                                // unchanged with an equivalent path instead.
                                if (dependent.GetSourcePath().Equals(currentRef.Path, StringComparison.InvariantCultureIgnoreCase))
                                {
                                    updatedReferences.Add(new UpdatedFileReference(currentRef, FileState.UnchangedEquivalentPath, Resource.AcadFileRefSvc_EquivalentUpdatePath));
                                }
                                else
                                {
                                    // A null requested path is turned into an empty destination
                                    // path rather than being passed to the dependent as null.
                                    dependent.SetDestinationPath(currentRef.Path ?? string.Empty);
                                    dependentList.Add(dependent);
                                    fileRefInDict.Add(dependent.GetRefId(), currentRef);
                                }
                            }
                        }

                        // The drawing is written only when at least one dependent actually changes
                        // and a parent handle was returned. Otherwise the references in
                        // fileRefInDict get no result entries.
                        if (dependentList.Count > 0 && parentFile != null)
                        {
                            // Set the destination path to the temporary copy if we're updating that instead of the original
                            if (useNewDwgUpdateApproach)
                            {
                                // The parent has to be redirected to the temporary copy here.
                                // Otherwise the update would be written to the original file, and
                                // the copy back in the finally block would then overwrite it with
                                // the unmodified copy.
                                parentFile.SetDestinationPath(tempFile.FullName);
                            }

                            var updateErrors = FileReferenceManager.UpdateAutoCADFileDependencies(ref parentFile, dependentList.ToArray(), useNewDwgUpdateApproach, GetFileReferenceServiceConfig()).ToDictionary(x => x.GetRefId());
                            foreach (var updateRef in fileRefInDict)
                            {
                                ErrorInfo err = null;
                                // A reference with no matching error entry, or with a null one, is
                                // reported as Updated.
                                if (updateErrors.TryGetValue(updateRef.Key, out err) && err != null)
                                {
                                    updatedReferences.Add(new UpdatedFileReference(updateRef.Value, err.GetFileState(), err.GetErrorMsg()));
                                }
                                else
                                {
                                    updatedReferences.Add(new UpdatedFileReference(updateRef.Value, FileState.Updated, string.Empty));
                                }
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    Log.Logging.LogException(e);
                    // Returning from the catch block still runs the finally block, which disposes
                    // the dependents and copies the temporary file back. The results gathered so
                    // far are returned together with the exception.
                    return new UpdateReferencesResult(updatedReferences.ToArray(), properties.ToArray(), e);
                }
                finally
                {
                    if (dependents != null)
                    {
                        foreach (var dependent in dependents)
                        {
                            dependent.Dispose();
                        }
                    }

                    if (parentFile != null)
                    {
                        parentFile.Dispose();
                    }

                    // Copy the updated temporary file over the original content
                    if (useNewDwgUpdateApproach)
                    {
                        if (tempFile != null)
                        {
                            // The FileInfo caches its Exists state from before the update, so it
                            // must be refreshed before deciding whether there is a temporary file
                            // to copy back.
                            tempFile.Refresh();
                        }

                        if (originalFile != null && tempFile != null && tempFile.Exists)
                        {
                            var copyMsg = new Dictionary<string, object>();
                            copyMsg.Add("OriginalFilePath", originalFile.FullName);
                            copyMsg.Add("TemporaryFilePath", tempFile.FullName);

                            Stopwatch sw = new Stopwatch();
                            sw.Start();

                            Exception thrownEx = null;
                            try
                            {
                                // allow overwrite to replace original file with updated contents
                                tempFile.CopyTo(originalFile.FullName, true);
                            }
                            catch (Exception e)
                            {
                                // 0x80070020 is the Win32 sharing-violation HRESULT; the message
                                // prefix check also catches the same condition when it arrives
                                // without that HResult. Only in that case are the processes
                                // holding the original and the temporary copy logged before the
                                // failure is recorded.
                                if (e.HResult == unchecked((int)0x80070020) || (e.Message != null && e.Message.StartsWith("The process cannot access the file")))
                                {
                                    LockingProcessFinder.LogProcessesUsingFile(originalFile.FullName);
                                    LockingProcessFinder.LogProcessesUsingFile(tempFile.FullName);
                                }

                                copyMsg.Add("CopyMsg", "Failed to copy temporary DWG file over original DWG file");
                                Log.Logging.LogException(e, copyMsg);
                                thrownEx = e;
                            }

                            try
                            {
                                tempFile.Delete();
                            }
                            catch (Exception e)
                            {
                                // Same sharing-violation test as for the copy back. A failed
                                // delete is logged but never rethrown, so a leftover temporary
                                // file does not turn a successful copy back into a failure.
                                if (e.HResult == unchecked((int)0x80070020) || (e.Message != null && e.Message.StartsWith("The process cannot access the file")))
                                {
                                    LockingProcessFinder.LogProcessesUsingFile(tempFile.FullName);
                                }

                                copyMsg.Add("DeleteMsg", "Failed to delete temporary DWG file");
                                Log.Logging.LogException(e, copyMsg);
                            }

                            sw.Stop();
                            Log.Logging.LogWarning(string.Format("Copy temporary file back to original location took {0} ms", sw.ElapsedMilliseconds), copyMsg);

                            // The copy-back failure is rethrown only after the temporary file has
                            // had its delete attempt and the timing has been logged. Because this
                            // runs in the finally block, it replaces any result or exception
                            // coming from the try block.
                            if (thrownEx != null)
                            {
                                throw thrownEx;
                            }
                        }
                    }
                }

                //We need to call Inventor IPUs since we only reported the references.
                if (synergyRefInInvList.Any())
                {
                    string tempFileName = null;
                    if (FileReferenceManager.UnpackInventorDrawingFile(fileName, ref tempFileName))
                    {
                        using (new TempFile(tempFileName))
                        {
                            // Update ReferenceIns for Inventor Drawing file
                            var tempSourceFile = new SourceFile(tempFileName);
                            string tempFileContent;
                            var result = JALVIREX.AddIns.FileServices.Inventor.ReferenceService.Instance.UpdateReferences(tempSourceFile, synergyRefInInvList.ToArray(), PropertyManagerInstance, out tempFileContent);
                            
                            if (result.UpdatedReferences.Any())
                            {
                                var isInventorFileChanged = false; // indicates if the Inventor file was changed as a result of the update
                                foreach (var innerRef in result.UpdatedReferences)
                                {
                                    //Add the Synergy Ref Id prefix to the Inventor references in the ACAD listed changed so Synergy can distinguish the file type.
                                    string synergyRefId = SYNERGY_REFID_PREFIX + innerRef.Reference.RefId;
                                    
                                    // Determine if the Inventor file was changed
                                    if(!isInventorFileChanged && innerRef.Status == FileState.Updated)
                                        isInventorFileChanged = true; 
                                    
                                    var newFR = new FileReference(synergyRefId, innerRef.Reference.Path, innerRef.Reference.StoredPath, UpdateSupport.SupportSynergyUpdate, innerRef.Reference.Metadata);
                                    updatedReferences.Add(new UpdatedFileReference(newFR, innerRef.Status, innerRef.Description, innerRef.Exception));
                                }
                                // Redirections are written back only when at least one inner
                                // reference ended as Updated. The temporary file name inside the
                                // content is replaced with the real file name, so the stored
                                // information points at the drawing rather than at the deleted
                                // temporary file.
                                if (isInventorFileChanged)
                                {
                                    // Add the Inventor changes to this ACAD file's Inventor Redirections
                                    tempFileContent = tempFileContent.Replace(tempFileName, fileName);
                                    FileReferenceManager.SetInventorRedirectionsInfo(fileName, tempFileContent);
                                }
                            }
                        }
                    }
                }
            }

            return new UpdateReferencesResult(updatedReferences.ToArray(), properties.ToArray(), null);
        }


        #endregion
    }
}
