/*
 * Connects a host add-in to Revit: it rewrites the link paths stored in a model's transmission
 * data, classifies files as workshared, central or reachable, opens models, makes local copies,
 * and links or imports other files into the active document. Relinking runs in a chain: GetLinks
 * reads a file's external references, CreateTempFileWithResolvedTransmissionData turns qualifying
 * ones into relative vault-derived paths on a temporary copy, and UpdateLinks writes them back.
 * Linking branches by file extension into per-format helpers that run inside Revit transactions
 * and ask the user through callbacks on LinkOption. All methods share the injected services and a
 * UIApplication that must be assigned through RevitContextApplication before any call that touches
 * the running Revit session.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.IFC;
using Autodesk.Revit.Exceptions;
using Autodesk.Revit.UI;
using Autodesk.Vault.EdmAddIn.Revit.AddinIOC;
using Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils.Objects;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils.Objects;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Folder = Connectivity.Services.Document.Folder;
using File = Connectivity.Services.Document.File;

namespace Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils.Impl
{
    /// <summary>
    /// Registered as the implementation of IRevitDoc through the ActiveClass attribute. Every
    /// dependency except the Revit UI application comes in through the constructor.
    /// </summary>
    [ActiveClass(typeof(IRevitDoc))]
    public class RevitDoc : IRevitDoc
    {
        /// <summary>
        /// Services supplied by the constructor. The class only reads these fields and never
        /// replaces them after construction.
        /// </summary>
        IFileSystem _fileSystem;
        IRevitPath _revitPath;
        IVaultDependency _vaultDependency;
        IVaultFolder _vaultFolder;
        IVaultPath _vaultPath;
        IVaultWorkingFolder _vaultWorkingFolder;
        #region Revit Application
        IRevitApplication _revitApp;
        /// <summary>
        /// Not set by the constructor. It stays null until a caller assigns
        /// RevitContextApplication, so Revit session calls fail until then.
        /// </summary>
        UIApplication _revitContextApplication;
        #endregion

        IRevitServerManager _revitServerManager;

        #region Constants
        /// <summary>
        /// Path pieces and INI keys that GetRevitDefaultFilePath uses to find Revit.ini and read
        /// the default project folder. STR_REVIT is also used as the dialog caption for the
        /// same-name link warning and as a Dependency constructor argument.
        /// </summary>
        const string STR_AUTODESK = "Autodesk";
        const string STR_REVIT = "Revit";
        const string STR_PROJECTPATH_SECTION = "Directories";
        const string STR_PROJECTPATH = "ProjectPath";
        const string STR_REVITINIFILENAME = "Revit.ini";
        #endregion
        /// <summary>
        /// Stores the injected services unchanged. No Revit session exists yet at this point, so
        /// the UI application has to be supplied afterwards through RevitContextApplication.
        /// </summary>
        public RevitDoc(IFileSystem fileSystem, IRevitPath revitPath,
                       IVaultDependency vaultDependency, IVaultFolder vaultFolder,
                       IVaultPath vaultPath, IVaultWorkingFolder vaultWorkingFolder,
                       IRevitServerManager revitServerManager, IRevitApplication revitApp)
        {
            _fileSystem = fileSystem;
            _revitPath = revitPath;
            _vaultDependency = vaultDependency;
            _vaultFolder = vaultFolder;
            _vaultPath = vaultPath;
            _vaultWorkingFolder = vaultWorkingFolder;
            _revitServerManager = revitServerManager;
            _revitApp = revitApp;
        }
        public UIApplication RevitContextApplication
        {
            get
            {
                // Fails with a RevitAddinUtilsException rather than a null reference when no UI
                // application has been assigned. Members that read _revitContextApplication
                // directly skip this check.
                if (_revitContextApplication == null)
                {
                    throw new RevitAddinUtilsException(Resource.RevitContextAppNull);
                }
                return _revitContextApplication;
            }
            set
            {
                _revitContextApplication = value;
            }
        }

        #region public methods

        /// <summary>
        /// Check if the document have unsaved changes.
        /// </summary>
        /// <param name="document"></param>
        /// <returns></returns>
        public bool IsDocumentNeedSave(Document document)
        {
            // Null input counts as "nothing to save". A document whose PathName is empty has never
            // been written to disk, so it needs a save even if IsModified is false.
            if(document == null)
            {
                return false;
            }
            else if(string.IsNullOrEmpty(document.PathName))
            {
                return true;
            }
            else if(document.IsModified)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Updates linked files of a Revit file with new path.
        /// </summary>
        /// <param name="revitFilePath">Revit file path that have to be updated</param>
        /// <param name="changedLinks">mapping path, and linked path</param>
        /// <returns>true if update succeeded else false</returns>
        public bool UpdateLinks(string revitFilePath, Dictionary<string, RevitLink> changedLinks)
        {
            // A null or empty map means nothing can change, so the file is not opened at all and
            // false is returned.
            if (null == changedLinks || 0 >= changedLinks.Count)
            {
                return false;
            }

            bool bIsUpdated = false;
            // The same model path is used both to read the transmission data and to write it back
            // at the end, so the changes land in the file that was read.
            ModelPath docModelPath = ModelPathUtils.ConvertUserVisiblePathToModelPath(revitFilePath);

            // A null result means the file has no transmission data, for example a non-Revit file.
            // In that case nothing is written.
            using (TransmissionData td = TransmissionData.ReadTransmissionData(docModelPath))
            {
                if (null == td)
                {
                    return false;
                }

                ICollection<ElementId> allExtRef = td.GetAllExternalFileReferenceIds();
                if (null == allExtRef || 0 >= allExtRef.Count)
                {
                    return false;
                }

                // Keys in changedLinks are the element ids rendered as text, e.g. ElementId 123456
                // matches the key "123456". References with no entry in the map are left
                // untouched.
                foreach (ElementId id in allExtRef)
                {
                    if (changedLinks.ContainsKey(id.ToString()))
                    {
                        RevitLink revitLink = changedLinks[id.ToString()];
                        ModelPath modelPath = ModelPathUtils.ConvertUserVisiblePathToModelPath(revitLink.Path);
                        // Unloaded links are passed with the load flag cleared, so the rewritten path
                        // is written along with that status.
                        bool isLinkStatusChanged = (revitLink.LinkedFileStatus != LinkedFileStatus.Unloaded);
                        // Stages the new path and path type for this reference. The flag passed in
                        // is whether the link should load: it is true for any status except
                        // Unloaded.
                        td.SetDesiredReferenceData(id, modelPath, revitLink.PathType, isLinkStatusChanged);
                        bIsUpdated = true;

                        // Revit won't let the link type to change. We need to double check that the changedLink
                        // doesn't have a different link type if it does then we have an issue
                        ExternalFileReference resolvedFileRef = td.GetLastSavedReferenceData(id);
                        if (resolvedFileRef.ExternalFileReferenceType != revitLink.LinkedType)
                        {
                            throw new RevitAddinUtilsException(String.Format(Resource.RevitLinkTypeChanged, resolvedFileRef.ExternalFileReferenceType, revitLink.LinkedType));
                        }
                    }
                }

                if (bIsUpdated)
                {
                    // The transmitted flag is set before writing, and the write happens only when
                    // at least one reference was staged. A map whose keys all miss returns false
                    // and leaves the file as it was.
                    td.IsTransmitted = true;
                    TransmissionData.WriteTransmissionData(docModelPath, td);
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Revit File dependency resolver. This function will create a local temp copy of Rvt file and resolve the link
        /// paths. This temp file should be deleted after it is needed. Otherwise this creates temp files in local env.
        /// </summary>
        /// <param name="targetLocalFile">File that needs resolver</param>
        /// <param name="vaultFilePath">Vault path of the target file</param>
        /// <param name="childDeps">list of Vault Link Paths</param>
        /// <returns>Temp file path with the changed links, or null if no link was changed</returns>
        public string CreateTempFileWithResolvedTransmissionData(string targetLocalFile, string vaultFilePath, global::Connectivity.Services.Document.FileVersion.Dependency[] childDeps)
        {
            // Three cases return null without touching disk: no dependencies, an empty array, or a
            // target that does not end in .rvt (checked case-insensitively). Callers read null as
            // "no temp file was made, nothing to delete".
            if ((null == childDeps) ||
                (0 == childDeps.Length) ||
                (false == targetLocalFile.EndsWith(".rvt", StringComparison.InvariantCultureIgnoreCase)))
            {
                return null;
            }

            // Maps each dependency's RefId to its vault path. Dependencies without a RefId, or
            // marked as manually added, are left out. A RefId seen twice makes Dictionary.Add
            // throw.
            Dictionary<string, string> linkMapping = new Dictionary<string, string>();
            foreach (global::Connectivity.Services.Document.FileVersion.Dependency dp in childDeps)
            {
                if (false == String.IsNullOrEmpty(dp.RefId) && false == dp.IsManulAdd)
                {
                    string vaultLinkedPath = _vaultDependency.GetDependencyFileVaultPath(dp);
                    linkMapping.Add(dp.RefId, vaultLinkedPath);
                }
            }

            if (0 == linkMapping.Count)
            {
                return null;
            }

            // Evaluated once on the original local path, not on the temp copy. The rule further
            // down uses it to decide whether relative links also need rewriting.
            bool bIsRootFileInWorkingFolder = _vaultWorkingFolder.IsFileInWorkingFolder(targetLocalFile);

            using (TempFolderScope tempFolderScope = new TempFolderScope())
            {
                // All reading and rewriting is done on a temporary copy of the target. The
                // original local file's transmission data is never modified here.
                string tempFileWithModifiedLinks = _fileSystem.CreateTempFile(targetLocalFile);
                List<RevitLink> allFiles = GetLinks(tempFileWithModifiedLinks);
                List<RevitLink> modifiedFiles = new List<RevitLink>();

                foreach (RevitLink fileLink in allFiles)
                {
                    if (fileLink.LinkedType == ExternalFileReferenceType.RevitLink)
                        continue;

                    //if link is empty it is group, generic model or some other 
                    //local references that don't need to be saved by Vault
                    if (false == linkMapping.ContainsKey(fileLink.ElementId.Value.ToString()))
                    {
                        continue;
                    }
                    //Transmission data also stores the links to files outside of working folder
                    //in that case we don't want to change the links and keep the hard coded links
                    if (false == _vaultWorkingFolder.IsFileInWorkingFolder(fileLink.AbsolutePath))
                    {
                        continue;
                    }
                    //change the link if it is Absolute, or if it is Relative
                    //and the root file is not in Vault workingFolder
                    if (fileLink.PathType == PathType.Absolute ||
                                    (fileLink.PathType == PathType.Relative && !bIsRootFileInWorkingFolder))
                    {
                        string vaultLinkedPath = linkMapping[fileLink.ElementId.Value.ToString()];
                        string vaultRootPath = vaultFilePath;

                        //change Absolute path to relative path because Revit will get confused
                        //if we keep it Absolute, or if the root file is in vault workingfolder
                        string newRelativePath = _vaultPath.GetRelativePathByVaultPaths(vaultRootPath, vaultLinkedPath);
                        fileLink.Path = newRelativePath;
                        fileLink.PathType = PathType.Relative;
                        modifiedFiles.Add(fileLink);
                    }
                }

                if (modifiedFiles.Count > 0)
                {
                    // Keys the modified links by element id text, the same form UpdateLinks
                    // matches against. If the write-back reports no update, null is returned and
                    // the temp path is not handed out.
                    if(!UpdateLinks(tempFileWithModifiedLinks, modifiedFiles.ToDictionary(link => link.ElementId.Value.ToString())))
                        return null;
                    return tempFileWithModifiedLinks; // new temp File that needs to be deleted
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Returns only views that match all three criteria exactly. For example, GetSheets asks
        /// for non-template, printable DrawingSheet views.
        /// </summary>
        public List<View> GetViews(Document revitDocument, bool isTemplate, bool canBePrinted, ViewType revitViewType)
        {
            FilteredElementCollector filteredElementCollector = new FilteredElementCollector(revitDocument).OfClass(typeof(View));

            return filteredElementCollector.Cast<View>().Where(curView => curView.IsTemplate == isTemplate && curView.CanBePrinted == canBePrinted && curView.ViewType == revitViewType).ToList();
        }

        /// <summary>
        /// gets links from the Revit file.
        /// </summary>
        /// <param name="revitFilePath">physical file path of revit task</param>
        /// <returns>List of RevitLink type</returns>
        public List<RevitLink> GetLinks(string revitFilePath)
        {
            // Returns an empty list rather than null when the file has no transmission data or no
            // external references, so callers can iterate without checking.
            List<RevitLink> revitLinks = new List<RevitLink>();

            using (TransmissionData transData = TransmissionData.ReadTransmissionData(_revitPath.GetModelPath(revitFilePath)))
            {
                if (null == transData)
                {
                    return revitLinks;
                }

                ICollection<ElementId> allExtRef = transData.GetAllExternalFileReferenceIds();
                if (null == allExtRef || 0 >= allExtRef.Count)
                {
                    return revitLinks;
                }


                foreach (ElementId id in allExtRef)
                {
                    ExternalFileReference extFileRef = transData.GetDesiredReferenceData(id);

                    // Revit model links (RevitLink type) are never reported. Only other external
                    // reference types end up in the result.
                    if (extFileRef.ExternalFileReferenceType == ExternalFileReferenceType.RevitLink)
                        continue;

                    // path of the linked file, may contain ../ which is relative path not library path
                    ModelPath linkedFileModelPath = extFileRef.GetPath();
                    // Both the stored path and the absolute path are lowercased. Later comparisons
                    // and lookups therefore see lowercase paths, whatever case the file system
                    // uses.
                    string relativePath = _revitPath.GetVisiblePath(linkedFileModelPath).ToLower();
                    // The stored path can be relative, e.g. ..\shared\a.dwg, while the absolute
                    // path is the fully resolved location. The two are kept as separate fields.
                    linkedFileModelPath = extFileRef.GetAbsolutePath();
                    // absolut path files.
                    string absolutPath = _revitPath.GetVisiblePath(linkedFileModelPath).ToLower();

                    RevitLink revitLink = new RevitLink();
                    revitLink.ElementId = id;
                    revitLink.Path = relativePath;
                    revitLink.AbsolutePath = absolutPath;
                    revitLink.LinkedType = extFileRef.ExternalFileReferenceType;
                    revitLink.PathType = extFileRef.PathType;
                    // The status comes from the desired reference data, the same data UpdateLinks
                    // later rewrites. An Unloaded status here makes UpdateLinks write the link
                    // without loading it.
                    revitLink.LinkedFileStatus = extFileRef.GetLinkedFileStatus();
                    revitLinks.Add(revitLink);
                }
            }

            return revitLinks;
        }

        /// <summary>
        /// Gets Dependencies
        /// </summary>
        /// <param name="revitFilePath"></param>
        /// <returns></returns>
        public List<global::Connectivity.Services.Document.FileVersion.Dependency> GetRevitFileDependency(string revitFilePath)
        {
            // Builds one vault dependency per link whose absolute path maps to an existing vault
            // folder and file. Links that resolve to no vault folder or no vault file produce no
            // entry.
            List<RevitLink> files = GetLinks(revitFilePath);
            List<global::Connectivity.Services.Document.FileVersion.Dependency> dependencies = new List<global::Connectivity.Services.Document.FileVersion.Dependency>();

            foreach (RevitLink revitLink in files)
            {
                string linkedFilePath = revitLink.AbsolutePath;
                Folder vaultFolder = _vaultFolder.GetVaultFolderByLocalFilePath(linkedFilePath);

                if (null != vaultFolder)
                {
                    string fileName = _fileSystem.GetFileName(linkedFilePath);
                    string vaultLinkedpath = _vaultPath.GetVaultPath(vaultFolder.FullName, fileName);
                    File linkedVaultFile = _vaultPath.GetVaultFileByVaultPath(vaultLinkedpath);

                    if (null != linkedVaultFile)
                    {
                        string workingFolder = _vaultWorkingFolder.GetWorkingFolder();
                        // A linked file that exists in the vault but whose local copy lies outside
                        // the working folder gets an empty vault path in its dependency. It is
                        // still added to the list.
                        if (false == _fileSystem.IsContainedByFolder(linkedFilePath, workingFolder))
                        {
                            vaultLinkedpath = String.Empty;
                        }

                        // The link's element id is passed as text, the same form
                        // CreateTempFileWithResolvedTransmissionData and UpdateLinks use as keys.
                        dependencies.Add(new global::Connectivity.Services.Document.FileVersion.Dependency(null, linkedVaultFile.FileVersion, false, STR_REVIT, revitLink.ElementId.Value.ToString(), false, vaultLinkedpath));
                    }
                }
            }

            return dependencies;
        }

        /// <summary>
        /// check whether file is opening in Revit, used when checkout some Revit files.
        /// </summary>
        /// <param name="filePath">physical file path</param>
        /// <returns>true if it's opening in Revit</returns>
        public bool IsFileOpeningInRevit(string filePath)
        {
            // Walks every document open in the current Revit session and compares its PathName
            // with the argument, ignoring case. Unsaved documents have an empty PathName and so
            // never match a real path.
            System.Collections.IEnumerator documentEnumerator = _revitContextApplication.Application.Documents.GetEnumerator();
            while (documentEnumerator.MoveNext())
            {

                if (0 == string.Compare(((Document)documentEnumerator.Current).PathName, filePath, true))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Obtains a dictionary that maps the Id values for Revit sheets to the serializable classes that contain information about the sheets.
        /// </summary>
        /// <param name="revitDocument">Revit Document from which to obtain the sheet information.</param>
        /// <returns>A dictionary that maps the Id values for Revit sheets to the serializable classes that contain information about the sheets.</returns>
        public Dictionary<long, RevitCommonUtils.Objects.RevitSheet> GetSheets(Document revitDocument)
        {
            // Keyed by sheet element id. The ContainsKey guard keeps the first entry if an id were
            // repeated, and views that are not ViewSheet instances are skipped.
            Dictionary<long, RevitCommonUtils.Objects.RevitSheet> idToSerializableSheet = new Dictionary<long, RevitCommonUtils.Objects.RevitSheet>();

            foreach (Autodesk.Revit.DB.View curView in this.GetViews(revitDocument, false, true, ViewType.DrawingSheet))
            {
                if (!idToSerializableSheet.ContainsKey(curView.Id.Value))
                {
                    ViewSheet sheet = curView as ViewSheet;
                    if (sheet != null)
                    {
                        idToSerializableSheet.Add(curView.Id.Value, new RevitCommonUtils.Objects.RevitSheet()
                        {
                            Id = sheet.Id.Value,
                            Name = sheet.Name,
                            SheetNumber = sheet.SheetNumber
                        });
                    }
                }
            }

            return idToSerializableSheet;
        }

        /// <summary>
        /// check it is a shared path or not
        /// </summary>
        /// <param name="fileFullName">physical file path</param>
        /// <returns>true if it's a shared path else false</returns>
        public bool IsFileSharedPath(string fileFullName)
        {
            // Tests for a single leading backslash. A UNC path such as \\host\share\a.rvt returns
            // true, a drive path such as C:\a.rvt returns false.
            return fileFullName.StartsWith("\\");
        }

        /// <summary>
        /// check it is revit server path or not
        /// </summary>
        /// <param name="fileFullName">physical file path</param>
        /// <returns>true if it's a Revit Server path else false</returns>
        public bool IsRevitServerPath(string fileFullName)
        {
            // Delegates entirely to the Revit Server manager, so the rules for what counts as a
            // server path live there.
            return _revitServerManager.IsRevitServerPath(fileFullName);
        }

        /// <summary>
        /// Checks whether a file is Revit Project file its extension is .rvt
        /// </summary>
        /// <param name="fileFullName">File Path</param>
        /// <returns>True if file is Revit project file else false</returns>
        public bool IsRevitProjectFile(string fileFullName)
        {
            // Compares the extension with .rvt ignoring case, so B.RVT passes and B.rfa fails.
            if (0 == string.Compare(_fileSystem.GetFileExtension(fileFullName), ".rvt", true))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Check whether it is Workshared file or not. 
        /// </summary>
        /// <param name="fileFullName">Full path of the file.</param>
        /// <returns>returns true if it is workshared file. returns false if it is not workshared file or error occurs</returns>
        public bool IsWorksharedFile(string fileFullName)
        {
            // Order matters. Revit Server paths are treated as workshared without touching the
            // file system. Missing files and non-.rvt files return false before the comparatively
            // costly BasicFileInfo.Extract call is attempted.
            if (IsRevitServerPath(fileFullName))
            {
                return true;
            }
            else if (!_fileSystem.FileExists(fileFullName))
            {
                return false;
            }

            // Non - Revit project files can be neither workshared nor central.
            if (!IsRevitProjectFile(fileFullName))
            {
                return false;
            }

            BasicFileInfo basicInfoOfTheFile = null;
            try
            {
                // Exteract basic file info, obtains its general properties, CentralPath and WorksharingGUid
                // If the revit file is non workshared file then basic file info is still valid but workingshared is set to false
                // If it is workshared file then both isWorkshared and isCentral are set to true
                basicInfoOfTheFile = BasicFileInfo.Extract(fileFullName);
            }
            catch
            {
                // call failed, so this file certainly isn't a project file
                basicInfoOfTheFile = null;
            }

            // if it is not revit file OR not workshared file. We will call IsRevitProjectFile function to know 
            // it is project file or not because IsWorkshared === false, can be projectfile and nonprojectfilea.
            return basicInfoOfTheFile != null && basicInfoOfTheFile.IsWorkshared;
        }

        /// <summary>
        /// Check whether it is Workshared Central file or not. 
        /// </summary>
        /// <param name="fileFullName">Full path of the file.</param>
        /// <returns>returns true if it is workshared central file. returns false if it is not workshared central file or error occurs</returns>
        public bool IsWorksharedCentralFile(string fileFullName)
        {
            // Uses the same early exits as IsWorksharedFile. A Revit Server path is reported as
            // central without further checks.
            if (IsRevitServerPath(fileFullName))
            {
                return true;
            }
            else if (!_fileSystem.FileExists(fileFullName))
            {
                return false;
            }

            // Non - Revit project files can be neither workshared nor central.
            if (!IsRevitProjectFile(fileFullName))
            {
                return false;
            }

            BasicFileInfo basicInfoOfTheFile = null;
            try
            {
                // Exteract basic file info, obtains its general properties, CentralPath and WorksharingGUid
                // If the revit file is non workshared file then basic file info is still valid but workingshared is set to false
                // If it is workshared file then both isWorkshared and isCentral are set to true
                basicInfoOfTheFile = BasicFileInfo.Extract(fileFullName);
            }
            catch
            {
                // call failed, so this file certainly isn't a project file
                basicInfoOfTheFile = null;
            }
            // A file counts as central only when it is marked central and its recorded central
            // path equals the given path, ignoring case. A local copy whose CentralPath points at
            // another location returns false.
            if (basicInfoOfTheFile == null)
            {
                return false;
            }
            else if(!basicInfoOfTheFile.IsCentral)    // check IsWorksharedFile function live comment for reason to perform this test before testing path
            {
                return false;
            }
            else if(0 != string.Compare(basicInfoOfTheFile.CentralPath, fileFullName, true ))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// check whether file is accessible from local computer
        /// </summary>
        /// <param name="physicalFilePath">physical file path</param>
        /// <returns>true if file is accessible from local computer else false</returns>
        public bool IsFileAccessible(string physicalFilePath)
        {
            // For server paths, reachability means the server manager returns file information.
            // For other paths it means the file exists locally. No read access is tested in either
            // case.
            if (_revitServerManager.IsRevitServerPath(physicalFilePath))
            {
                RevitServerFile revitserverFile = _revitServerManager.GetFile(physicalFilePath);
                if (null == revitserverFile)
                {
                    return false;
                }
            }
            else
            {
                if (!_fileSystem.FileExists(physicalFilePath))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Get the path of its central model if the file is a Revit workshared file.
        /// </summary>
        /// <param name="fileFullName"></param>
        /// <returns></returns>
        public string ExtractCentralFilePath(string fileFullName)
        {
            // Revit Server paths and non-.rvt files are returned unchanged. An empty string is
            // returned when extraction fails or the model is not workshared. Callers have to tell
            // these three results apart.
            if (IsRevitServerPath(fileFullName))
            {
                return fileFullName;
            }
            else if (!IsRevitProjectFile(fileFullName))
            {
                return fileFullName;
            }

            BasicFileInfo basicInfoOfTheFile = null;
            try
            {
                // This function provides BasicFileInfo for the given Revit file. The provided BasicFileInfo can be 
                // used to obtain general properties of the given file. If the file is not a Revit file, 
                // the exception will be thrown. (Access denied error won't be thrown though)
                // Extract specific information of the given file, its CentralPath.
                basicInfoOfTheFile = BasicFileInfo.Extract(fileFullName);
            }
            catch
            {
                // call failed, so this file certainly isn't a project file
                basicInfoOfTheFile = null;
            }

            if (basicInfoOfTheFile == null)     // Non-Revit files or not existant files got this error
            {
                return string.Empty;
            }
            else
            {
                if (!basicInfoOfTheFile.IsWorkshared)
                {
                    return string.Empty;
                }
                else
                {
                    return basicInfoOfTheFile.CentralPath;
                }
            }
        }

        /// <summary>
        /// Opens a Revit project file.
        /// </summary>
        /// <param name="physicalFilePath">physical file path</param>
        /// <param name="bIsAutoJoinElements"> true - AutoJoin option in DWFImportOptions (Only for DWF) </param>
        /// <returns>returns true if file is openned successfully, else false</returns>
        public bool OpenRevitFile(string physicalFilePath1, bool bIsAutoJoinElements = true)
        {
            // Works on a copy of the argument. The IFC branch reassigns physicalFilePath, and the
            // catch handlers then use the reassigned value.
            string physicalFilePath = string.Copy(physicalFilePath1);
            try
            {

                //IFC
                if (_revitApp.IsIFCFile(physicalFilePath))
                {
                    IFCImportOptions ifcOptions = new IFCImportOptions();
                    ifcOptions.AutoJoin = bIsAutoJoinElements; // needs to be false for DWF and markup file, otherwise doesn't harm for Revit file
                    #region Create Local copy of the IFC (OpenIFC leaves a lock on the file (IFC folder))
                    // The IFC document is opened first and then saved as a Revit file. The later
                    // open call activates that saved .rvt instead of the IFC source.
                    Document openedifcDocument = RevitContextApplication.Application.OpenIFCDocument(physicalFilePath, ifcOptions);
                    string folderPath = _fileSystem.GetDirectoryName(physicalFilePath);
                    string fileNameWE = _fileSystem.GetFileNameWithoutExtension(physicalFilePath);
                    // The output name is the IFC base name with an Import_ prefix, in the same
                    // folder. C:\w\site.ifc becomes C:\w\Import_site.rvt.
                    string fileName = "Import_" + fileNameWE + ".rvt";
                    physicalFilePath = _fileSystem.CombinePath(folderPath, fileName);

                    // An existing output file is overwritten only if the user answers Yes. Any
                    // other answer returns false without activating anything. The read-only flag
                    // is cleared first so SaveAs can replace the file.
                    if (System.IO.File.Exists(physicalFilePath))
                    {
                        if (System.Windows.Forms.DialogResult.Yes != ClassFactory.Resolve<IVDF>().ShowMessage(
                            string.Format(Resource.OpenADSKRFAExistsMessage, physicalFilePath),
                            string.Format(Resource.OpenADSKRFAExistsDialogTitle, fileNameWE),
                            Autodesk.DataManagement.Client.Framework.Forms.Currency.ButtonConfiguration.YesNo))
                        {
                            return false;
                        }
                        _fileSystem.SetFileReadonly(physicalFilePath, false);
                    }
                    openedifcDocument.SaveAs(physicalFilePath,
                        new SaveAsOptions() { OverwriteExistingFile = true });
                    #endregion
                }
                // Reached for non-IFC files directly, and for IFC files after conversion.
                RevitContextApplication.OpenAndActivateDocument(physicalFilePath);
                return true;
            }
            catch (Autodesk.Revit.Exceptions.CentralFileCommunicationException)
            {
                // Each central-model and Revit Server failure falls back to detaching and
                // re-saving. Exceptions thrown inside DetachAndOpen propagate as they are, because
                // the final catch wraps only failures from the try block.
                return DetachAndOpen(physicalFilePath);
            }
            catch (Autodesk.Revit.Exceptions.CentralModelException)
            {
                //FileIsAlreadyOpened
                return DetachAndOpen(physicalFilePath);
            }
            catch (Autodesk.Revit.Exceptions.RevitServerCommunicationException)
            {
                return DetachAndOpen(physicalFilePath);
            }
            catch (Autodesk.Revit.Exceptions.RevitServerException)
            {
                //Network error
                return DetachAndOpen(physicalFilePath);
            }
            catch (Exception e)
            {
                // Any other failure is rethrown as RevitAddinUtilsException with the original
                // message embedded in the resource format.
                throw new RevitAddinUtilsException(String.Format(Resource.E_OpenFileFailed, e.Message));
            }
        }

        /// <summary>
        /// Opens the model detached from its central while keeping worksets, then saves it back
        /// over the same path as a new central. The read-only flag is cleared before the save and
        /// set again afterwards, so the file ends up read-only on disk.
        /// </summary>
        private bool DetachAndOpen(string physicalFilePath)
        {
            ModelPath revitModelPath = ModelPathUtils.ConvertUserVisiblePathToModelPath(physicalFilePath);
            OpenOptions op = new OpenOptions();
            op.DetachFromCentralOption = DetachFromCentralOption.DetachAndPreserveWorksets;
            UIDocument doc = RevitContextApplication.OpenAndActivateDocument(revitModelPath, op, false);
            _fileSystem.SetFileReadonly(physicalFilePath, false);
            SaveAsOptions sp = new SaveAsOptions();
            sp.OverwriteExistingFile = true;
            WorksharingSaveAsOptions wop = new WorksharingSaveAsOptions();
            wop.SaveAsCentral = true;
            sp.SetWorksharingOptions(wop);
            doc.Document.SaveAs(physicalFilePath, sp);
            _fileSystem.SetFileReadonly(physicalFilePath, true);
            return true;
        }

        /// <summary>
        /// link or import a Revit file.
        /// </summary>
        /// <param name="rootFileRetrieveInfo"></param>
        /// <param name="linkOption"></param>
        /// <returns>return true if link or import succeeded, else false </returns>
        public bool LinkOrImportFile(FileRetrieveInfo rootFileRetrieveInfo, LinkOption linkOption)
        {
            // The active document and UI document are read from the field directly. No model needs
            // to be open for the call itself, but reading ActiveUIDocument requires a UI
            // application to be assigned.
            Document activeDoc = _revitContextApplication.ActiveUIDocument.Document;
            UIDocument activeUIDoc = _revitContextApplication.ActiveUIDocument;
            string fileExtension = _fileSystem.GetFileExtension(rootFileRetrieveInfo.TargetPathInfo.PhysicalPath);
            View dwfMarkupView = null;

            // Revit and IFC files return before the outer transaction starts, because their
            // helpers open their own transactions. Revit does not allow a second transaction to
            // start while one is already open on the same document.
            if (true == IsRevitProjectFile(rootFileRetrieveInfo.TargetPathInfo.PhysicalPath))
            {
                LinkRevitFile(rootFileRetrieveInfo, linkOption, activeDoc, activeUIDoc);
                return true;
            }

            else if (0 == string.Compare(fileExtension, ".ifc", true) ||
                     0 == string.Compare(fileExtension, ".ifcxml", true) ||
                     0 == string.Compare(fileExtension, ".ifczip", true))
            {
                LinkIFCFile(rootFileRetrieveInfo, linkOption, activeDoc, activeUIDoc);
                return true;

            }

            // A single transaction covers every remaining format. An unknown extension or any
            // exception rolls everything back, so a half-placed link is never committed.
            Transaction trans = new Transaction(activeDoc, Guid.NewGuid().ToString());
            try
            {
                trans.Start();
                #region autocad stuff
                // Extensions are compared ignoring case, so .DWG and .dwg take the same path.
                if (0 == string.Compare(fileExtension, ".dwg", true) ||
                    0 == string.Compare(fileExtension, ".dxf", true) ||
                    0 == string.Compare(fileExtension, ".dgn", true) ||
                    0 == string.Compare(fileExtension, ".sat", true) ||
                    0 == string.Compare(fileExtension, ".skp", true))
                {
                    //create cad link object
                    LinkOrImportCADFile(rootFileRetrieveInfo, linkOption, activeDoc, activeUIDoc, fileExtension);
                }
                #endregion

                #region jpeg png bmp stuff
                else if (0 == string.Compare(fileExtension, ".bmp", true) ||
                         0 == string.Compare(fileExtension, ".jpg", true) ||
                         0 == string.Compare(fileExtension, ".jpeg", true) ||
                         0 == string.Compare(fileExtension, ".png", true) ||
                         0 == string.Compare(fileExtension, ".tif", true))    //I don't yet see a way to get TIFF to show-up in the open dialog
                {
                    ImportImageFile(rootFileRetrieveInfo, linkOption, activeDoc, activeUIDoc, fileExtension);
                }
                #endregion

                #region DWF/DWFx stuff
                else if (0 == string.Compare(fileExtension, ".dwf", true) ||
                         0 == string.Compare(fileExtension, ".dwfx", true))
                {
                    dwfMarkupView = LinkDWFFile(rootFileRetrieveInfo, linkOption, activeDoc);
                    if (dwfMarkupView != null)
                    {
                        // The DWF is checked out only when a markup view was actually produced,
                        // i.e. when the user chose sheets and the link created elements.
                        CheckoutFile(rootFileRetrieveInfo);
                    }
                }
                #endregion
                #region InvalidFiles
                else
                {
                    trans.RollBack();
                    return false;
                }
                #endregion
                // The active view is switched only after commit. Revit does not allow changing the
                // active view while a transaction is open.
                trans.Commit();
                if (null != dwfMarkupView)
                {
                    activeUIDoc.ActiveView = dwfMarkupView;
                }

                return true;
            }
            catch (Exception e)
            {
                trans.RollBack();
                throw new RevitAddinUtilsException(e.Message, e);
            }
        }

        /// <summary>
        /// checkout a file from Vault.
        /// </summary>
        /// <param name="rootFileRetrieveInfo">file information that have to be checked out from vault</param>
        /// <returns>file that is checked out from vault.</returns>
        public File CheckoutFile(FileRetrieveInfo rootFileRetrieveInfo)
        {
            // Checks out only when the file record exists and is neither locked nor already
            // checked out. Otherwise the record passed in is returned as is.
            File file = rootFileRetrieveInfo.FileVersion.File;
            if (null != file && false == file.Locked && false == file.CheckedOut)
            {
                // These services are resolved from the class factory at call time rather than
                // taken from the injected fields.
                IVaultFile vaultfile = ClassFactory.Resolve<IVaultFile>();
                IVaultPath vaultPath = ClassFactory.Resolve<IVaultPath>();
                IVaultFolder vaultFolder = ClassFactory.Resolve<IVaultFolder>();
                string folderPath = vaultPath.GetVaultFolderPath(rootFileRetrieveInfo.VaultPath);
                Folder theFolder = vaultFolder.GetFolder(folderPath);
                try
                {
                    // The same physical path is passed as both the local path and the download
                    // target. The machine name identifies the checkout location.
                    file = vaultfile.CheckOutLastVersionFile(theFolder,
                        file,
                        Environment.MachineName,
                        rootFileRetrieveInfo.TargetPathInfo.PhysicalPath,
                        "Checked out from Link operation of add-in",
                        rootFileRetrieveInfo.TargetPathInfo.PhysicalPath,
                        false);
                }
                catch
                {
                    // If the file is still checked out then it will fail. so in this case we need to get the latest file.
                    // This can happend if different user tries to checkout simultaneously the same file.
                    file = vaultfile.GetLatestFileByMasterId(file.MasterId);
                }
            }
            return file;
        }

        /// <summary>
        /// Links DWF file
        /// </summary>
        /// <param name="rootFileRetrieveInfo">XRef file info</param>
        /// <param name="linkOption">Linking Options</param>
        /// <param name="activeDoc">revit document in which xrefs have to be placed</param>
        /// <returns>Sheet view of the first linked markup, or null</returns>
        private View LinkDWFFile(FileRetrieveInfo rootFileRetrieveInfo, LinkOption linkOption, Document activeDoc)
        {
            // Returns null when the user selects no DWF views or when none of the selected names
            // matches a host sheet. In either case no link is attempted.
            View dwfMarkupView = null;

            // Get DWF Sheet Info
            List<string> dwfViewNames = DWFMerger.DWFMergerWrapper.GetDWFViewsNames(rootFileRetrieveInfo.TargetPathInfo.PhysicalPath).ToList();

            // Get RVT Sheet Info
            Dictionary<long, RevitCommonUtils.Objects.RevitSheet> sheetdic = this.GetSheets(activeDoc);
            // Sheet names from the host are offered to the callback next to the DWF view names.
            // The callback returns the chosen names, which are matched against FullSheetName.
            List<string> revitSheetNames = sheetdic.Values.Select((RevitCommonUtils.Objects.RevitSheet sheet) => sheet.FullSheetName).ToList();

            List<string> selectedDwfViews = linkOption.RVTLinkDwfMarkupsToRevitSheetsHandler(dwfViewNames, revitSheetNames);
            
            if (selectedDwfViews == null || (selectedDwfViews != null && selectedDwfViews.Count() == 0))
                return null;

            List<ElementId> views = new List<ElementId>();

            foreach (string sheet in selectedDwfViews)
            {
                // FirstOrDefault yields 0 for a long when no sheet has that name, and 0 is then
                // treated as "no match". Example: picks "A101 - Plan" and "X9", with only A101 in
                // the host, give one id.
                long id = sheetdic.Where(kv => kv.Value.FullSheetName == sheet).Select(k => k.Key).FirstOrDefault();
                if (id != 0)
                    views.Add(new ElementId(id));
            }

            if (views.Count() == 0)
                return null;

            DWFImportOptions dwfImportOptions = new DWFImportOptions(views);

            // Links the DWF with the matched sheet ids. An empty result means nothing was placed,
            // and the user is warned that the sheets do not match.
            IList<ElementId> ids = activeDoc.Link(rootFileRetrieveInfo.TargetPathInfo.PhysicalPath, dwfImportOptions);

            // If no link is established (example .dll files) this method will return empty list. no need to do anything else

            if (0 == ids.Count)
            {
                linkOption.RVTMessageBoxHandler(Resource.DWFMarkupLoadErrorMismatchSheets, Resource.WarningTitle);
            }
            else
            {
                    
                if (views.Count > 0)
                {
                    try
                    {
                        // Only the first matched sheet is returned, to become the active view. Any
                        // lookup failure is swallowed and leaves the result null, so the link
                        // itself still stands.
                        dwfMarkupView = getViewFromId(activeDoc, views[0].Value);
                    }
                    catch
                    {
                    }
                }

            }

            return dwfMarkupView;
        }

        /// <summary>
        /// Rebuilds the full sheet map on every call and indexes it directly. An id that is not a
        /// printable non-template sheet throws KeyNotFoundException, which LinkDWFFile catches.
        /// </summary>
        private View getViewFromId(Document activeDoc, long id)
        {
            Dictionary<long, View> sheetDict = new Dictionary<long, View>();
            List<long> sheetIDs = new List<long>();
            this.InitializeSheetsDictionary(sheetDict, sheetIDs, activeDoc);

            return sheetDict[id];
        }

        /// <summary>
        /// create a local copy for a Revit central file.
        /// </summary>
        /// <param name="physicalFilePath">Revit central file path</param>
        /// <returns>local copy file path</returns>
        public string CreateLocalCopy(string physicalFilePath)
        {
            // The local copy is named after the Revit user name of the current session. Any
            // existing file at that path is replaced by GetLocalCopy.
            string centralFilePath = physicalFilePath;
            string localCopyPath = GetLocalCopyPath(centralFilePath, RevitContextApplication.Application.Username);
            GetLocalCopy(centralFilePath, localCopyPath);
            return localCopyPath;
        }

        /// <summary>
        /// Local copy name will be orignal file name + username + extension. It will be stored in Revit default file location.
        /// If no default location exists, will put it in vault working location.
        /// </summary>
        /// <param name="centralFilePath">original physical file path</param>
        /// <param name="currentUser">current user name</param>
        /// <returns>file path for local copy</returns>
        public string GetLocalCopyPath(string centralFilePath, string currentUser)
        {
            // Example: C:\p\Tower.rvt with user user1 becomes Tower_user1.rvt, placed in Revit's
            // default project folder or in the working folder if that folder is unknown.
            string centralFileName = _fileSystem.GetFileNameWithoutExtension(centralFilePath);
            string centralFileExtension = _fileSystem.GetFileExtension(centralFilePath);
            string localCopyName = centralFileName + "_" + currentUser + centralFileExtension;
            #region local copy default path
            string defaultLocation = string.Empty;
            try
            {
                // Any failure while reading Revit.ini is swallowed, so a missing or unreadable INI
                // file falls through to the working folder.
                defaultLocation = GetRevitDefaultFilePath();
            }
            catch (Exception)
            {
                //ignore this error, it is not normal but we can accept this case.
            }

            if (string.IsNullOrEmpty(defaultLocation))
            {
                defaultLocation = _vaultWorkingFolder.GetWorkingFolder();
            }
            #endregion
            return _fileSystem.CombinePath(defaultLocation, localCopyName); 
        }

        /// <summary>
        /// Create local copy for selected file.
        /// </summary>
        /// <param name="centralFilePath">Central file path</param>
        /// <param name="localCopyPath">Local copy file path</param>
        public void GetLocalCopy(string centralFilePath, string localCopyPath)
        {
            // The target is deleted first, and the copy is also asked to overwrite. A read-only or
            // locked target would fail at the delete, before any copy starts.
            using (ModelPath revitModelPath = ModelPathUtils.ConvertUserVisiblePathToModelPath(centralFilePath))
            {
                if (_fileSystem.FileExists(localCopyPath))
                {
                    _fileSystem.DeleteFile(localCopyPath);
                }

                RevitContextApplication.Application.CopyModel(revitModelPath, localCopyPath, true);
            }
        }

        /// <summary>
        /// Gets Revit server list
        /// </summary>
        /// <returns>List of Revit server names</returns>
        public List<string> GetAllRevitServers()
        {
            // Returns the Revit Server hosts configured in the running Revit session as a fresh
            // list.
            return RevitContextApplication.Application.GetRevitServerNetworkHosts().ToList();
        }

        /// <summary>
        /// Builds the path application-data folder \ STR_AUTODESK \ STR_REVIT \ version name \
        /// STR_REVITINIFILENAME, then reads ProjectPath from the Directories section. Returns an
        /// empty string when the application-data folder is unavailable.
        /// </summary>
        public string GetRevitDefaultFilePath()
        {
            string defaultPath = string.Empty;
            StringBuilder sb = new StringBuilder();
            string defaultFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            if (!String.IsNullOrEmpty(defaultFolderPath))
            {
                sb.Append(defaultFolderPath);
                sb.Append("\\");
                sb.Append(STR_AUTODESK);
                sb.Append("\\");
                sb.Append(STR_REVIT);
                sb.Append("\\");
                string version = _revitContextApplication.Application.VersionName;
                sb.Append(version);
                sb.Append("\\");
                sb.Append(STR_REVITINIFILENAME);
                defaultPath = new IniFile(sb.ToString()).IniReadValue(STR_PROJECTPATH_SECTION, STR_PROJECTPATH);
                // Only values that begin with %USERPROFILE% (ignoring case) get environment
                // expansion. Other variables in the value are returned unexpanded.
                if (defaultPath.StartsWith("%USERPROFILE%", true, CultureInfo.InvariantCulture))
                {
                    defaultPath = Environment.ExpandEnvironmentVariables(defaultPath);
                }
            }
            return defaultPath;

        }

        /// <summary>
        /// Initializes Sheet Dictionary for .rvt files
        /// </summary>
        /// <param name="sheetDict">Empty Dictionary object</param>
        /// <param name="sheetIDs">Empty List</param>
        public void InitializeSheetsDictionary(Dictionary<long, View> sheetDict, List<long> sheetIDs, Document document)
        {
            // Appends into the caller's collections rather than creating new ones. The list keeps
            // the sheet order from the collector, and the ContainsKey guard skips ids already
            // present, including ones left from an earlier call.
            foreach (Autodesk.Revit.DB.View curView in this.GetViews(document, false, true, ViewType.DrawingSheet))
            {
                if (!sheetDict.ContainsKey(curView.Id.Value))
                {
                    sheetDict.Add(curView.Id.Value, curView);
                    sheetIDs.Add(curView.Id.Value);
                }
            }
        }

        /// <summary>
        /// Links a Revit File
        /// </summary>
        /// <param name="rootFileRetrieveInfo">File Information</param>
        /// <param name="linkOption">Link Option</param>
        /// <param name="activeDoc">Active Document</param>
        /// <param name="activeUIDoc">Active UIDocument</param>
        private void LinkRevitFile(FileRetrieveInfo rootFileRetrieveInfo, LinkOption linkOption, Document activeDoc, UIDocument activeUIDoc)
        {
            // An exact, case-sensitive comparison with the host's own path. A match shows a
            // message and stops, because a model cannot be linked into itself.
            if (activeDoc.PathName == rootFileRetrieveInfo.TargetPathInfo.PhysicalPath)
            {
                linkOption.RVTMessageBoxHandler(string.Format(Resource.LinkedModelHasSameNameAsHost, 
                    rootFileRetrieveInfo.TargetPathInfo.PhysicalPath), STR_REVIT);
                return;
            }
            // The argument sets relative pathing. Server-hosted models are linked with absolute
            // paths, local files with relative ones.
            RevitLinkOptions revitLinkOption = new RevitLinkOptions(!rootFileRetrieveInfo.TargetPathInfo.IsRevitServerPath);
            // GetTopLevelLink returns an id of -1 when the host has no link type for that path
            // yet. That value drives both branches below.
            ElementId linkTypeElementId = RevitLinkType.GetTopLevelLink(activeDoc, ModelPathUtils.ConvertUserVisiblePathToModelPath(rootFileRetrieveInfo.TargetPathInfo.PhysicalPath));
            #region LinkTypeExists
            // For an existing link type, the user can stop the whole operation. If the type is
            // unloaded it is reloaded before a new instance is placed, outside the transaction
            // that follows.
            if (-1 != linkTypeElementId.Value)
            {
                if (false == linkOption.RVTMessageYesNoBoxHandler(Resource.LinkTypeAlreadyExistsText, Resource.LinkTypeAlreadyExistsTitle))
                {
                    return;
                }
                if (!RevitLinkType.IsLoaded(activeDoc, linkTypeElementId))
                {
                    RevitLinkType alreadyExistRevitLinkType = activeDoc.GetElement(linkTypeElementId) as RevitLinkType;
                    if (null != alreadyExistRevitLinkType)
                    {
                        alreadyExistRevitLinkType.Load();
                    }
                }
            }
            #endregion
            // Creation of the type and instance, plus any repositioning, happens in one
            // transaction. A failure or a cancelled point pick rolls all of it back and is
            // rethrown wrapped.
            Transaction trans = new Transaction(activeDoc, Guid.NewGuid().ToString());
            try
            {
                trans.Start();

                #region No Link Type Exists, Create One
                if (-1 == linkTypeElementId.Value)
                {
                    linkTypeElementId = TryCreatingLinkType(rootFileRetrieveInfo.TargetPathInfo.PhysicalPath, linkOption, activeDoc, revitLinkOption, linkTypeElementId);
                }
                #endregion
                // The id is still -1 when type creation failed. The user has already seen the
                // error message, and the transaction commits with nothing placed.
                if (linkTypeElementId != null && -1 != linkTypeElementId.Value)
                {
                    #region Create Link Instance
                    TryCreatingLinkInstance(linkOption, activeDoc, activeUIDoc, linkTypeElementId);
                    #endregion
                }
                trans.Commit();
            }
            catch (Exception e)
            {
                trans.RollBack();
                throw new RevitAddinUtilsException(e.Message, e);
            }
        }

        #region linkExtensionMethods
        /// <summary>
        /// On success the new type's id is returned. On failure the caller's id comes back
        /// unchanged (normally -1) after the load result is mapped to a message, so the caller
        /// skips creating an instance.
        /// </summary>
        private static ElementId TryCreatingLinkType(string physicalFilePath, LinkOption linkOption, Document activeDoc, RevitLinkOptions revitLinkOption, ElementId linkTypeElementId)
        {
            LinkLoadResult linkLoadResult = RevitLinkType.Create(activeDoc, ModelPathUtils.ConvertUserVisiblePathToModelPath(physicalFilePath), revitLinkOption);
            if (LinkLoadResultType.LinkLoaded == linkLoadResult.LoadResult && linkLoadResult.IsValidObject)
            {
                linkTypeElementId = linkLoadResult.ElementId;
            }
            else
            {
                string errorMessage = string.Empty;
                switch (linkLoadResult.LoadResult)
                {
                    case LinkLoadResultType.LinkNotFound:
                        errorMessage = Resource.LinkNotFoundError;
                        break;
                    case LinkLoadResultType.LinkNotLoadedOtherError:
                        errorMessage = Resource.LinkNotLoadedOtherError;
                        break;
                    case LinkLoadResultType.LinkNotLoadedSharedError:
                        errorMessage = Resource.LinkNotOpenable;
                        break;
                    case LinkLoadResultType.OpenAsHostModel:
                        errorMessage = Resource.LinkOpenAsHost;
                        break;
                    case LinkLoadResultType.SameCentralModel:
                        errorMessage = Resource.SameCentralModelAsHost;
                        break;
                    case LinkLoadResultType.SameRootModel:
                        errorMessage = Resource.SameModelAsHost;
                        break;
                    default:
                        errorMessage = Resource.DefaultLinkError;
                        break;
                }
                linkOption.RVTMessageBoxHandler(errorMessage, Resource.ErrorLinkingModelTitle);
            }
            return linkTypeElementId;
        }

        private void TryCreatingLinkInstance(LinkOption linkOption, Document activeDoc, UIDocument activeUIDoc, ElementId linkTypeElementId)
        {
            // Creates the instance first, because the linked document it exposes is needed for the
            // overlay warning and for shared-coordinate placement. With no loaded link document
            // the instance stays where Revit placed it.
            RevitLinkInstance revitLinkInstance = RevitLinkInstance.Create(activeDoc, linkTypeElementId);
            Document linkDoc = revitLinkInstance.GetLinkDocument();
            if(linkDoc == null)
            {
                return;
            }
            WarnUserofOverlayLinks(linkOption, linkDoc);

            // Positions the new instance by the chosen mode. Automatic modes move it without
            // input, manual modes ask the user to pick a point. Values not listed here leave the
            // default placement.
            switch (linkOption.RVTLinkPos)
            {
                case RVTLinkPosition.A_Center2Center:
                    {
                        AutoMoveRVTCenterToCenter(linkOption, activeUIDoc, revitLinkInstance);
                    }
                    break;
                case RVTLinkPosition.A_BySharedCoordinates:
                    {
                        AutoMoveRVTBySharedCoordinates(linkOption, activeDoc, activeUIDoc, revitLinkInstance, linkDoc);
                    }
                    break;
                case RVTLinkPosition.M_BasePoint:
                    {
                        ManualMoveRVTByBasePoint(linkOption, activeUIDoc, revitLinkInstance);
                    }
                    break;
                case RVTLinkPosition.M_Center:
                    {
                        ManualMoveRVTByCenter(linkOption, activeUIDoc, revitLinkInstance);
                    }
                    break;
                case RVTLinkPosition.M_Original:
                    {
                        ManualMoveRVTByOrigin(linkOption, activeUIDoc, revitLinkInstance);
                    }
                    break;
            }
        }
        /// <summary>
        /// checks the linked document for any linked element that has attachment type = overlay.
        /// If it find one then it will throw warning message.
        /// Overlay linked type elements are not visible within the linked document. so thats why we are doing it
        /// <param name="linkOption">Link option</param>
        /// <param name="linkDoc">linked document</param>
        /// </summary>
        private static void WarnUserofOverlayLinks(LinkOption linkOption, Document linkDoc)
        {
            // Scans the linked document for link types attached as Overlay that refer to external
            // files. Such nested links do not show through the host, so their names are listed in
            // a single warning.
            IList<Element> list = new FilteredElementCollector(linkDoc).OfClass(typeof(RevitLinkType)).ToElements();
            IList<RevitLinkType> nestedLinksWithOverlayAttachmentType = new List<RevitLinkType>();
            foreach (Element e in list)
            {
                RevitLinkType rft = e as RevitLinkType;
                if (rft.AttachmentType == AttachmentType.Overlay && rft.IsExternalFileReference())
                {
                    nestedLinksWithOverlayAttachmentType.Add(rft);
                }
            }
            if (nestedLinksWithOverlayAttachmentType.ToList().Count > 0)
            {
                StringBuilder message = new StringBuilder();
                message.Append(string.Format(Resource.NestedLinkInvisibleText1, linkDoc.Title));
                message.Append("\n\n");
                foreach (RevitLinkType nested in nestedLinksWithOverlayAttachmentType)
                {
                    // Repeats the filter from the collection pass, so every name listed matches
                    // the warning.
                    if (nested.AttachmentType == AttachmentType.Overlay && nested.IsExternalFileReference())
                    {
                        message.Append(nested.Name);
                        message.Append("\n");
                    }
                }
                message.Append("\n");
                message.Append(string.Format(Resource.NestedLinkInvisibleText2, linkDoc.Title));

                linkOption.RVTMessageBoxHandler(message.ToString(), Resource.NestedLinkInvisibleTitle);
            }

        }

        /// <summary>
        /// Opens a selecter so that user can pick site from linked document.
        /// </summary>
        /// <param name="selectSiteHandler">handler method provided by links factory</param>
        /// <param name="targetDoc">Linked document</param>
        /// <returns>returns picked site object. if no site is selected or File has only one site it will return null. host document site will taken </returns>
        private ProjectLocation SelectSiteFromLinkDoc(Func<List<string>, string> selectSiteHandler, Document targetDoc)
        {
            //Taking the active project location retrived from  GetLinkDocument()
            ProjectLocation activeProjectLocation = targetDoc.ActiveProjectLocation;
            // No active location means shared coordinates cannot be applied. The caller treats
            // null as "leave the link where it is".
            if(null == activeProjectLocation)
            {
                return null;
            }
            string activeProjectLocationName = activeProjectLocation.Name;
            List<string> projectLocationNames = new List<string>();

            #region collecting site information
            //Collecting all avaliable sites from the RVT Link Document
            //Important for display in the selection window in Vault Client Link
            foreach (ProjectLocation prjLoc in targetDoc.ProjectLocations)
            {
                projectLocationNames.Add(prjLoc.Name);
            }
            #endregion

            string selectedProjLocName = string.Empty;
            #region ask customer for site name
            //if 1 site is found only use it without asking customer.
            if (projectLocationNames.Count <= 0)
            {
                selectedProjLocName = null;
            }
            else if (1 == projectLocationNames.Count)
            {
                selectedProjLocName = activeProjectLocationName;
            }
            else if (null == selectSiteHandler)
            {
                selectedProjLocName = activeProjectLocationName;
            }
            else
            {
                // More then one Project location is avaliable user gets asked to pick one.
                string activeLocationName = string.Format(Resource.ActiveProjectLocationName, activeProjectLocationName);
                // The active location is shown under a decorated label from the resource format. A
                // pick of that label is mapped back to the real name below, e.g. two locations
                // where SiteA is active show SiteA under its label.
                List<string> tempLocationNames = new List<string>();
                foreach (string locationName in projectLocationNames)
                {
                    // I wanna indicate which Project location is the active project location in the UI.
                    if (0 == string.Compare(locationName, activeProjectLocationName))
                    {
                        tempLocationNames.Add(activeLocationName);
                    }
                    else
                    {
                        tempLocationNames.Add(locationName);
                    }
                }

                selectedProjLocName = selectSiteHandler(tempLocationNames); // Show the window dependent what application we have (Vault link) and select one Project Location to proceed
                if (0 == string.Compare(selectedProjLocName, activeLocationName))
                {
                    selectedProjLocName = activeProjectLocationName;
                }
            }

            // If there is an Imported Rvt file the active ProjectLocation name get returned by default!!!
            if (string.IsNullOrEmpty(selectedProjLocName))
            {
                return null;
            }
            #endregion

            ProjectLocation theSelectedProjectLocation = null;

            #region get selected ProjectLocation object
            if (string.Equals(selectedProjLocName, activeProjectLocationName))
            {
                theSelectedProjectLocation = activeProjectLocation;
            }
            else
            {
                //another ProjectLocation than active was selected
                foreach (ProjectLocation prjLoc in targetDoc.ProjectLocations)
                {
                    if (prjLoc.Name != selectedProjLocName)
                    {
                        continue;
                    }
                    else
                    {
                        theSelectedProjectLocation = prjLoc;
                        break;
                    }
                }

            } 
            #endregion

            return theSelectedProjectLocation;

        }

        /// <summary>
        /// Composes a translation by east-west, north-south and elevation with a rotation about Z
        /// through the origin. Rotation applies first, so the product's origin equals the
        /// translation. EastWest 10 and NorthSouth 5 give origin (10,5,0).
        /// </summary>
        private Transform GetProjectLocationTransform(ProjectPosition projectPosition)
        {
            Transform position = Transform.CreateTranslation(new XYZ(projectPosition.EastWest, projectPosition.NorthSouth, projectPosition.Elevation));
            Transform rotation = Transform.CreateRotationAtPoint(XYZ.BasisZ, projectPosition.Angle, XYZ.Zero);
            return position.Multiply(rotation);
        }


        private void AutoMoveRVTCenterToCenter(LinkOption linkOption, UIDocument activeUIDoc, RevitLinkInstance linkInstance)
        {
            // Uses the active view's own bounding box as the host center. Example: view center
            // (50,40,10) and link center (20,10,0) move the link by (30,30,0), because Z is
            // dropped.
            XYZ originalCenterPoint = GetCenterPointOfElement(linkOption, activeUIDoc.ActiveView, activeUIDoc.ActiveView);
            Document activeDoc = activeUIDoc.Document;
            XYZ targetCenterPoint = GetCenterPointOfElement(linkOption, linkInstance, activeDoc.ActiveView);
            // A zero result is what GetCenterPointOfElement returns after a failure, so the move
            // is skipped. A link whose true center is exactly the origin is skipped in the same
            // way.
            if (targetCenterPoint.IsZeroLength())
            {
                return;
            }

            MoveInSamePlane(activeUIDoc, linkInstance, targetCenterPoint, originalCenterPoint);
        }

        private void AutoMoveRVTBySharedCoordinates(LinkOption linkOption, Document activeDoc, UIDocument activeUIDoc, RevitLinkInstance linkInstance, Document linkDoc)
        {
            try
            {
                ProjectLocation linkFileActiveLocation = SelectSiteFromLinkDoc(linkOption.RVTSelectSiteHandler, linkDoc);
                if (null == linkFileActiveLocation)
                {
                    return;
                }
                // The host reference point is the origin of the active view's bounding-box
                // transform, not the project base point.
                XYZ hostFileOriginPoint = activeUIDoc.ActiveView.get_BoundingBox(activeUIDoc.ActiveView).Transform.Origin;
                Transform ProjectLocationTransform = GetProjectLocationTransform(linkFileActiveLocation.GetProjectPosition(XYZ.Zero));
                //using origin at Z-axis for rotation.
                ElementTransformUtils.RotateElement(activeDoc, linkInstance.Id, Line.CreateBound(new XYZ(0, 0, 0), new XYZ(0, 0, 1)), linkFileActiveLocation.GetProjectPosition(XYZ.Zero).Angle);
                XYZ moveVector = ProjectLocationTransform.Origin - hostFileOriginPoint;
                ElementTransformUtils.MoveElement(activeDoc, linkInstance.Id, moveVector);
            }
            catch
            {
                //This happens when file has Multiple Locations.
                return;
            }
        }

        private void ManualMoveRVTByBasePoint(LinkOption linkOption, UIDocument activeUIDoc, RevitLinkInstance linkInstance)
        {
            // Starts from (0,0,minimum Z of the link). Every shared base point found replaces that
            // with its east-west, north-south and elevation values, so the last shared base point
            // wins.
            IList<Element> basePoints = new FilteredElementCollector(linkInstance.GetLinkDocument()).OfClass(typeof(BasePoint)).ToElements();
            XYZ targetSnappingPoint = XYZ.Zero;
            try
            {
                //BasePoint don't have any height. so using Min.z of model for moving.
                targetSnappingPoint = new XYZ(0, 0, linkInstance.get_BoundingBox(activeUIDoc.Document.ActiveView).Min.Z);
            }
            catch
            {
                // A null bounding box, e.g. when the link is not visible in the active view, lands
                // here. The user is told and nothing moves.
                linkOption.RVTMessageBoxHandler(Resource.ImportGeometrynotvisible_Text, Resource.ImportGeometrynotvisible_Title);
                return;
            }
            foreach (Element e in basePoints)
            {
                BasePoint bp = e as BasePoint;
                if (null != bp)
                {
                    if (bp.IsShared)
                    {
                        //snaps shared base point from both origin to right place.
                        double offsetX = bp.get_Parameter(BuiltInParameter.BASEPOINT_EASTWEST_PARAM).AsDouble();
                        double offsetY = bp.get_Parameter(BuiltInParameter.BASEPOINT_NORTHSOUTH_PARAM).AsDouble();
                        double offsetZ = bp.get_Parameter(BuiltInParameter.BASEPOINT_ELEVATION_PARAM).AsDouble();
                        targetSnappingPoint = new XYZ(offsetX, offsetY, offsetZ);
                    }
                }
            }
            PickPointAndMoveinPlane(activeUIDoc, linkInstance, targetSnappingPoint);
        }

        private void ManualMoveRVTByCenter(LinkOption linkOption, UIDocument activeUIDoc, RevitLinkInstance linkInstance)
        {
            // The link's bounding-box center in the host's active view is the point the user's
            // pick is measured against. A zero center means it could not be computed, and nothing
            // moves.
            XYZ targetSnappingPoint = GetCenterPointOfElement(linkOption, linkInstance, activeUIDoc.Document.ActiveView);
            if (targetSnappingPoint.IsZeroLength())
            {
                return;
            }
            PickPointAndMoveinPlane(activeUIDoc, linkInstance, targetSnappingPoint);
        }


        /// <summary>
        /// Gets center of the element bounding box.
        /// </summary>
        /// <param name="element"></param>
        /// <returns>returns the the center point of the linked file selected. and if the visibility level is not visiable in the Vault Client Link window the trick is to 0,0,0</returns>
        private XYZ GetCenterPointOfElement(LinkOption linkOption, Element element, View activeView)
        {
            // Returns the box midpoint: min (0,0,0) and max (10,20,6) give (5,10,3). A null box
            // raises inside the try and produces a message plus a zero vector.
            try
            {
                BoundingBoxXYZ targetBoundingBox = element.get_BoundingBox(activeView);
                XYZ min = targetBoundingBox.Min;
                XYZ max = targetBoundingBox.Max;
                return new XYZ((min.X + max.X) / 2, (min.Y + max.Y) / 2, (min.Z + max.Z) / 2);
            }
            catch
            {
                linkOption.RVTMessageBoxHandler(Resource.ImportGeometrynotvisible_Text, Resource.ImportGeometrynotvisible_Title);
                return new XYZ();
            }
        }

        private void ManualMoveRVTByOrigin(LinkOption linkOption, UIDocument activeUIDoc, RevitLinkInstance linkInstance)
        {
            // Uses the host origin lifted to the link's lowest Z as the reference. The move itself
            // discards Z, so only the X and Y of the pick matter.
            XYZ targetSnappingPoint = XYZ.Zero;
            try
            {
                //origin don't have any height. so using Min.z of model for moving.
                targetSnappingPoint = new XYZ(0, 0, linkInstance.get_BoundingBox(activeUIDoc.Document.ActiveView).Min.Z);
            }
            catch
            {
                linkOption.RVTMessageBoxHandler(Resource.ImportGeometrynotvisible_Text, Resource.ImportGeometrynotvisible_Title);
                return;
            }
            PickPointAndMoveinPlane(activeUIDoc, linkInstance, targetSnappingPoint);
        }
        private static void PickPointAndMoveinPlane(UIDocument activeUIDoc, RevitLinkInstance linkInstance, XYZ originalPoint)
        {
            // Blocks until the user picks a point in the active view. Cancelling the pick raises
            // an exception that is not caught here, and the caller's transaction is then rolled
            // back.
            XYZ targetPoint = activeUIDoc.Selection.PickPoint(Resource.ManualLinkFileMessage);
            MoveInSamePlane(activeUIDoc, linkInstance, originalPoint, targetPoint);
        }
        /// <summary>
        /// Moves by the difference of the two points with Z set to zero, so the link shifts only
        /// horizontally. Original (2,3,5) and target (7,1,9) give a move of (5,-2,0).
        /// </summary>
        private static void MoveInSamePlane(UIDocument activeUIDoc, RevitLinkInstance linkInstance, XYZ originalPoint, XYZ targetPoint)
        {
            XYZ moveVector = targetPoint - originalPoint;
            XYZ normalizedMoveVector = new XYZ(moveVector.X, moveVector.Y, 0);
            ElementTransformUtils.MoveElement(activeUIDoc.Document, linkInstance.Id, normalizedMoveVector);
        }


        #endregion
        #region dwgextensionmethods
        private void LinkOrImportCADFile(FileRetrieveInfo rootFileRetrieveInfo, LinkOption linkOption, Document activeDoc, UIDocument activeUIDoc, string ext)
        {
            // Stays null unless one of the four extension groups below runs. After a successful
            // link or import it holds the id of the new CAD element.
            ElementId cadLinkTypeId = null;
            Element cadLinkType;
            if (0 == string.Compare(ext, ".dwg", true) ||
                0 == string.Compare(ext, ".dxf", true))
            {
                // A null options object means the user cancelled layer selection or no layers were
                // found. The method then returns quietly without linking and without the not-found
                // error below.
                DWGImportOptions dwgImportOpt = CreateDWGImportOptions(linkOption, rootFileRetrieveInfo.TargetPathInfo.PhysicalPath);
                if (null == dwgImportOpt)
                {
                    return;
                }
                // IsLinkCommand chooses between a live link and a one-time import. Both paths
                // place the result in the configured view.
                if (linkOption.IsLinkCommand)
                {
                    activeDoc.Link(rootFileRetrieveInfo.TargetPathInfo.PhysicalPath
                        , dwgImportOpt, linkOption.CADLinkPlaceView, out cadLinkTypeId);
                }
                else
                {
                    activeDoc.Import(rootFileRetrieveInfo.TargetPathInfo.PhysicalPath
                        , dwgImportOpt, linkOption.CADLinkPlaceView, out cadLinkTypeId);
                }
                
            }
            else if (0 == string.Compare(ext, ".dgn", true))
            {
                // DGN options also choose a model view, which can prompt the user. A null result
                // stops linking without an error.
                DGNImportOptions dgnImportOpt = CreateDGNImportOptions(linkOption, rootFileRetrieveInfo.TargetPathInfo.PhysicalPath);
                if (null == dgnImportOpt)
                {
                    return;
                }
                if (linkOption.IsLinkCommand)
                {
                    activeDoc.Link(rootFileRetrieveInfo.TargetPathInfo.PhysicalPath
                        , dgnImportOpt, linkOption.CADLinkPlaceView, out cadLinkTypeId);
                }
                else
                {
                    activeDoc.Import(rootFileRetrieveInfo.TargetPathInfo.PhysicalPath
                        , dgnImportOpt, linkOption.CADLinkPlaceView, out cadLinkTypeId);
                }
            }
            else if (0 == string.Compare(ext, ".sat", true) )
            {
                SATImportOptions satImportOpt = CreateSATImportOptions(linkOption, rootFileRetrieveInfo.TargetPathInfo.PhysicalPath);
                if (null == satImportOpt)
                {
                    return;
                }
                // SAT and SKP use the overloads that return the new element id directly instead of
                // through an out parameter.
                if (linkOption.IsLinkCommand)
                {
                    cadLinkTypeId = activeDoc.Link(rootFileRetrieveInfo.TargetPathInfo.PhysicalPath
                        , satImportOpt, linkOption.CADLinkPlaceView);
                }
                else
                {
                    cadLinkTypeId = activeDoc.Import(rootFileRetrieveInfo.TargetPathInfo.PhysicalPath
                        , satImportOpt, linkOption.CADLinkPlaceView);
                }
            }
            else if (0 == string.Compare(ext, ".skp", true))
            {
                SKPImportOptions skpImportOpt = CreateSKPImportOptions(linkOption, rootFileRetrieveInfo.TargetPathInfo.PhysicalPath);
                if (null == skpImportOpt)
                {
                    return;
                }
                if (linkOption.IsLinkCommand)
                {
                    cadLinkTypeId = activeDoc.Link(rootFileRetrieveInfo.TargetPathInfo.PhysicalPath
                        , skpImportOpt, linkOption.CADLinkPlaceView);
                }
                else
                {
                    cadLinkTypeId = activeDoc.Import(rootFileRetrieveInfo.TargetPathInfo.PhysicalPath
                        , skpImportOpt, linkOption.CADLinkPlaceView);
                }
            }

            // The new element is unpinned so the later moves are allowed to shift it. If no
            // element can be found, an exception is thrown and the caller rolls back the
            // transaction.
            cadLinkType = activeDoc.GetElement(cadLinkTypeId);
            if (null != cadLinkType)
            {
                cadLinkType.Pinned = false;//unpin the object
                // Automatic placement was already requested through the import options, so
                // Center2Center and modes not listed here need no move. Only the manual modes ask
                // for a point.
                switch (linkOption.CADLinkPos)
                {
                    case CADLinkPosition.A_Center2Center:
                        break;
                    case CADLinkPosition.M_BasePoint:
                        ManualMoveDWGByBasePoint(activeUIDoc, cadLinkType);
                        break;
                    case CADLinkPosition.M_Center:
                        ManualMoveDWGByCenter(linkOption, activeUIDoc, cadLinkType);
                        break;
                    case CADLinkPosition.M_Original:
                        ManualMoveDWGByOrigin(activeUIDoc, cadLinkType);
                        break;
                }
            }
            else
            {
                throw new Exception(Resource.LinkErrorElementNotFound);
            }

        }

        private void ImportImageFile(FileRetrieveInfo rootFileRetrieveInfo, LinkOption linkOption, Document activeDoc, UIDocument activeUIDoc, string ext)
        {
            // Images are always imported, never linked. IsLinkCommand is not consulted here.
            ImageTypeOptions imgOpt = new ImageTypeOptions(rootFileRetrieveInfo.TargetPathInfo.PhysicalPath,
                        true, ImageTypeSource.Import);
            // At 72 dpi one pixel maps to 1/72 inch, so a 720-pixel-wide image comes in 10 inches
            // wide.
            imgOpt.Resolution = 72; //by default we are importing images 1:1 pixels : size unit is 1/72th of an inch
            ImageType imgType = ImageType.Create(activeDoc, imgOpt);
            // Places into the configured view when one is set, otherwise into the active view.
            View targetView = linkOption.CADLinkPlaceView == null ? activeUIDoc.ActiveView : linkOption.CADLinkPlaceView;

            //ImageInstances are only visible in Auto RAMV Plan views
            if (ImageInstance.IsValidView(targetView))
            {
                ImagePlacementOptions imgPlacementOpt = new ImagePlacementOptions();
                imgPlacementOpt.PlacementPoint = BoxPlacement.Center; //this is not really used -- we direct pick the image placement
                imgPlacementOpt.Location = activeUIDoc.Selection.PickPoint(Resource.ManualLinkFileMessage);
                ImageInstance.Create(activeDoc, targetView, imgType.Id, imgPlacementOpt);
            }
        }

        private void ManualMoveDWGByOrigin(UIDocument activeUIDoc, Element linkElement)
        {
            // Moves by the picked point measured from the model origin, so a pick at (12,3,0)
            // shifts the element by (12,3,0) whatever its current position.
            XYZ targetSnappingPoint = activeUIDoc.Selection.PickPoint(Resource.ManualLinkFileMessage);
            Autodesk.Revit.DB.Document activeDoc = activeUIDoc.Document;
            XYZ originalPoint = XYZ.Zero;
            XYZ moveVector = targetSnappingPoint - originalPoint;
            ElementTransformUtils.MoveElement(activeDoc, linkElement.Id, moveVector);

        }
        private void ManualMoveDWGByCenter(LinkOption linkOption, UIDocument activeUIDoc, Element linkElement)
        {
            // Moves so that the element's center lands on the picked point. If the center cannot
            // be computed, it comes back as zero and the element shifts by the picked point
            // itself.
            XYZ targetSnappingPoint = activeUIDoc.Selection.PickPoint(Resource.ManualLinkFileMessage);
            Autodesk.Revit.DB.Document activeDoc = activeUIDoc.Document;
            XYZ originalPoint = GetCenterPointOfElement(linkOption, linkElement, activeDoc.ActiveView);
            XYZ moveVector = targetSnappingPoint - originalPoint;
            ElementTransformUtils.MoveElement(activeDoc, linkElement.Id, moveVector);
        }

        private void ManualMoveDWGByBasePoint(UIDocument activeUIDoc, Element linkElement)
        {
            XYZ targetSnappingPoint = activeUIDoc.Selection.PickPoint(Resource.ManualLinkFileMessage);
            Autodesk.Revit.DB.Document activeDoc = activeUIDoc.Document;
            // Performs the same arithmetic as ManualMoveDWGByOrigin: the shift equals the picked
            // point. With Site placement set in the options, this moves the site origin to the
            // pick.
            XYZ originalPoint = new XYZ();
            XYZ moveVector = targetSnappingPoint - originalPoint;
            ElementTransformUtils.MoveElement(activeDoc, linkElement.Id, moveVector);

        }

        private BaseImportOptions FillCADBaseImportOptions(LinkOption linkOption, BaseImportOptions cadbaseOpt)
        {
            // Only CAD-type link options carry the CAD fields read below. Any other type fails
            // before the options object is touched.
            if (linkOption.LinkOpType != LinkOptionType.CAD)
            {
                throw new RevitAddinUtilsException(Resource.IncompatibleLinkOptionType);
            }

            #region positioning option
            // Manual center and any value not listed leave the default placement, because the
            // element is positioned afterwards by a point pick.
            switch (linkOption.CADLinkPos)
            {
                case CADLinkPosition.M_BasePoint:
                    {
                        cadbaseOpt.Placement = ImportPlacement.Site;
                        break;
                    }
                case CADLinkPosition.A_Center2Center:
                    {
                        cadbaseOpt.Placement = ImportPlacement.Centered;
                        break;
                    }
                case CADLinkPosition.A_Origin2Origin:
                    {
                        cadbaseOpt.Placement = ImportPlacement.Origin;
                        break;
                    }
                case CADLinkPosition.A_BySharedCoordinates:
                    {
                        cadbaseOpt.Placement = ImportPlacement.Shared;
                        break;
                    }
                case CADLinkPosition.M_Center:
                    {
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
            #endregion
            #region Unit Option
            switch (linkOption.CADLinkUnit)
            {
                case CADLinkUnit.AutoDetect:
                    {
                        cadbaseOpt.Unit = ImportUnit.Default;
                        break;
                    }
                case CADLinkUnit.Feet:
                    {
                        cadbaseOpt.Unit = ImportUnit.Foot;
                        break;
                    }
                case CADLinkUnit.Inch:
                    {
                        cadbaseOpt.Unit = ImportUnit.Inch;
                        break;
                    }
                case CADLinkUnit.Meter:
                    {
                        cadbaseOpt.Unit = ImportUnit.Meter;
                        break;
                    }
                case CADLinkUnit.Decimeter:
                    {
                        cadbaseOpt.Unit = ImportUnit.Decimeter;
                        break;
                    }
                case CADLinkUnit.Centimeter:
                    {
                        cadbaseOpt.Unit = ImportUnit.Centimeter;
                        break;
                    }
                case CADLinkUnit.Millimeter:
                    {
                        cadbaseOpt.Unit = ImportUnit.Millimeter;
                        break;
                    }
                // Only the custom unit copies a scale factor. Other units leave CustomScale at its
                // default.
                case CADLinkUnit.CustomFactor:
                    {
                        cadbaseOpt.Unit = ImportUnit.Custom;
                        cadbaseOpt.CustomScale = linkOption.CADLinkCustomScale;
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
            #endregion
            #region Color Option
            switch (linkOption.CADLinkColor)
            {
                case CADLinkColors.Preserve:
                    {
                        cadbaseOpt.ColorMode = ImportColorMode.Preserved;
                        break;
                    }
                case CADLinkColors.Invert:
                    {
                        cadbaseOpt.ColorMode = ImportColorMode.Inverted;
                        break;
                    }
                case CADLinkColors.BlackWhite:
                    {
                        cadbaseOpt.ColorMode = ImportColorMode.BlackAndWhite;
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
            #endregion
            #region Layer Option
            switch (linkOption.CADLinkLayer)
            {
                case CADLinkLayer.All:
                    {
                        cadbaseOpt.ThisViewOnly = false;
                        cadbaseOpt.VisibleLayersOnly = false;
                        break;
                    }
                case CADLinkLayer.Visible:
                    {
                        cadbaseOpt.ThisViewOnly = false;
                        cadbaseOpt.VisibleLayersOnly = true;
                        break;
                    }
                case CADLinkLayer.Specify:
                    {
                        // The Specify mode limits the import to the current view, and the actual
                        // layer choice is applied later by SpecifyLayerstoLink.
                        cadbaseOpt.ThisViewOnly = true;
                        cadbaseOpt.VisibleLayersOnly = false;
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
            #endregion
            cadbaseOpt.AutoCorrectAlmostVHLines = linkOption.CADLinkCorrectLine;
            cadbaseOpt.OrientToView = linkOption.CADLinkOrientToView;
            // A null return signals options Revit reports as invalid. The create methods continue
            // with the object they passed in.
            if (!cadbaseOpt.IsValidObject)
            {
                cadbaseOpt = null;
            }
            return cadbaseOpt;
        }

        /// <summary>
        /// Returns null when layer selection is declined or no layers are found, which the caller
        /// reads as "stop without linking".
        /// </summary>
        private DWGImportOptions CreateDWGImportOptions(LinkOption linkOption, string fileName)
        {
            DWGImportOptions dwgOpt = new DWGImportOptions();

            FillCADBaseImportOptions(linkOption, dwgOpt);

            if (SpecifyLayerstoLink(linkOption, fileName, dwgOpt))
                return dwgOpt;
            else
                return null;
        }

        /// <summary>
        /// Does nothing for layer modes other than Specify and returns true. For Specify it fetches
        /// layer names from the file, optionally within a DGN model view, and lets the user choose.
        /// </summary>
        private static bool SpecifyLayerstoLink(LinkOption linkOption, string fileName, BaseImportOptions dwgOpt, string viewName = null)
        {
            if (linkOption.CADLinkLayer == CADLinkLayer.Specify)
            {
                IDGNServiceManager dgnServiceFactory = ClassFactory.Resolve<IDGNServiceManager>();
                try
                {

                    List<string> CADLayerNames = new List<string>();

                    if (viewName == null)
                        CADLayerNames = dgnServiceFactory.GetDGNServer().GetCADLayerNames(fileName, string.Empty);
                    else
                        CADLayerNames = dgnServiceFactory.GetDGNServer().GetCADLayerNames(fileName, viewName);

                    // A file with no layers shows an error and returns false. A null or empty user
                    // selection returns false silently.
                    if (CADLayerNames.Count() == 0)
                    {
                        linkOption.RVTMessageBoxHandler(string.Format(Resource.LinkError_NoValidElements, fileName),
                            Resource.LinkError_NoValidElements_Title);
                        return false;
                    }
                    else
                    {
                        List<string> selectedLayres = linkOption.RVTSelectCADModelLayersHandler(CADLayerNames);
                        if (selectedLayres != null && selectedLayres.Count() != 0)
                        {
                            dwgOpt.SetLayerSelection(selectedLayres);
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
                catch
                {
                    linkOption.RVTMessageBoxHandler(string.Format(Resource.LinkError_NoValidElements, fileName)
                        , Resource.LinkError_NoValidElements_Title);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Follows the DWG flow. The layer step only runs when the layer mode is Specify.
        /// </summary>
        private SKPImportOptions CreateSKPImportOptions(LinkOption linkOption, string fileName)
        {
            SKPImportOptions dwgOpt = new SKPImportOptions();

            FillCADBaseImportOptions(linkOption, dwgOpt);

            if (SpecifyLayerstoLink(linkOption, fileName, dwgOpt))
                return dwgOpt;
            else
                return null;
        }

        /// <summary>
        /// Follows the DWG flow for SAT files.
        /// </summary>
        private SATImportOptions CreateSATImportOptions(LinkOption linkOption, string fileName)
        {
            SATImportOptions dwgOpt = new SATImportOptions();

            FillCADBaseImportOptions(linkOption, dwgOpt);

            if (SpecifyLayerstoLink(linkOption, fileName, dwgOpt))
                return dwgOpt;
            else
                return null;
        }

        private DGNImportOptions CreateDGNImportOptions(LinkOption linkOption, string dgnFileName)
        {
            DGNImportOptions dwgOpt = new DGNImportOptions();

            FillCADBaseImportOptions(linkOption, dwgOpt);

            List<string> viewNames = new List<string>();
            string dgnModelViewName = string.Empty;

            IDGNServiceManager dgnServiceFactory = ClassFactory.Resolve<IDGNServiceManager>();

            // A file the DGN service rejects raises a plain exception, which LinkOrImportFile
            // catches and wraps after rolling back.
            if (!dgnServiceFactory.GetDGNServer().isDGNFile(dgnFileName))
            {
                throw new Exception(Resource.InvalidDGNFile);
            }

            viewNames = dgnServiceFactory.GetDGNServer().GetDGNModelViewNames(dgnFileName);
            // With no model views found, the user is told and the view name falls back to "Model".
            // One view is used as is, several views prompt the user, and an empty answer aborts.
            if (viewNames.Count == 0)
            {
                linkOption.RVTMessageBoxHandler(Resource.NoViewsNoLinking, string.Empty);
                dgnModelViewName = "Model";
            }
            else if (viewNames.Count == 1)
            {
                // DGN model views, only 1 specified, link to that.
                dgnModelViewName = viewNames[0];
            }
            else if (viewNames.Count > 1)
            {
                // DGN model views, more than 1 specified, prompt user.
                dgnModelViewName = linkOption.RVTSelectModelViewHandler(viewNames);
                if (string.IsNullOrEmpty(dgnModelViewName))
                {
                    return null;
                }
            }

            dwgOpt.DGNModelViewName = dgnModelViewName;
            // Unsupported DGN elements are skipped without a warning dialog during link or import.
            dwgOpt.IgnoreUnsupportedElementWarning = true;

            // The chosen model view name is also passed to layer lookup, so the layers offered
            // belong to that view.
            if (SpecifyLayerstoLink(linkOption, dgnFileName, dwgOpt, dgnModelViewName))
                return dwgOpt;
            else
                return null;
        }

        #endregion
        #region IFCextensionmethods
        private void LinkIFCFile(FileRetrieveInfo rootFileRetrieveInfo, LinkOption linkOption, Document activeDoc, UIDocument activeUIDoc)
        {
            // Uses the same exact, case-sensitive self-link guard as LinkRevitFile.
            if (activeDoc.PathName == rootFileRetrieveInfo.TargetPathInfo.PhysicalPath)
            {
                linkOption.RVTMessageBoxHandler(string.Format(Resource.LinkedModelHasSameNameAsHost, 
                    rootFileRetrieveInfo.TargetPathInfo.PhysicalPath), STR_REVIT);
                return;
            }
            RevitLinkOptions revitLinkOption = new RevitLinkOptions(true);
            ElementId linkTypeElementId = RevitLinkType.GetTopLevelLink(activeDoc, ModelPathUtils.ConvertUserVisiblePathToModelPath(rootFileRetrieveInfo.TargetPathInfo.PhysicalPath));

            #region IFC File Link Exists OR Import
            // For an IFC already linked, the user is asked to confirm, the type is reloaded if
            // unloaded, and one more instance is placed in its own transaction.
            if (linkTypeElementId != null && -1 != linkTypeElementId.Value)
            {
                if (false == linkOption.RVTMessageYesNoBoxHandler(Resource.LinkTypeAlreadyExistsText, Resource.LinkTypeAlreadyExistsTitle))
                {
                    return;
                }
                if (!RevitLinkType.IsLoaded(activeDoc, linkTypeElementId))
                {
                    RevitLinkType alreadyExistRevitLinkType = activeDoc.GetElement(linkTypeElementId) as RevitLinkType;
                    if (null != alreadyExistRevitLinkType)
                    {
                        alreadyExistRevitLinkType.Load();
                    }
                }
                Transaction trans = new Transaction(activeDoc, Guid.NewGuid().ToString());
                try
                {
                    trans.Start();
                    // No shared coordinate support for now.
                    TryCreatingIFCLinkInstance(linkOption, activeDoc, activeUIDoc, linkTypeElementId);
                    trans.Commit();
                }
                catch (Exception e)
                {
                    trans.RollBack();
                    throw new RevitAddinUtilsException(e.Message, e);
                }
            }
            else
            {
                // File metadata is optional. If the FileInfo cannot be built, size and timestamp
                // are omitted and the link still proceeds.
                System.IO.FileInfo originalFileInfo = null;
                try
                {
                    originalFileInfo = new System.IO.FileInfo(rootFileRetrieveInfo.TargetPathInfo.PhysicalPath);
                }
                catch
                {
                }

                // The dictionary carries the action and intent as text. Size and last-write time
                // are added when known, and the same dictionary is handed to the importer.
                Dictionary<string, string> options = new Dictionary<string, string>();
                options.Add("Action", "Link");
                options.Add("Intent", "Reference");

                global::Revit.IFC.Import.Utility.IFCImportOptions ifcOptions = global::Revit.IFC.Import.Utility.IFCImportOptions.Create(options);
                ifcOptions.ForceImport = true;
                if (originalFileInfo != null)
                {
                    ifcOptions.OriginalFileSize = originalFileInfo.Length;
                    ifcOptions.OriginalTimeStamp = originalFileInfo.LastWriteTimeUtc;

                    options.Add("FileModifiedTime", originalFileInfo.LastWriteTimeUtc.ToString());
                    options.Add("FileSize", originalFileInfo.Length.ToString());
                }

                // A new link goes to the IFC importer with the host document and options. This
                // branch opens no transaction of its own.
                global::Revit.IFC.Import.Importer.CreateImporter(activeDoc, rootFileRetrieveInfo.TargetPathInfo.PhysicalPath, options);
            }

            #endregion
        }

        /// <summary>
        /// Matches LinkIFCFile for existing links. For a new link it opens the IFC through the
        /// Revit application with link and reference settings inside a transaction, and wraps any
        /// failure after rolling back.
        /// </summary>
        private void LinkIFCFile2(FileRetrieveInfo rootFileRetrieveInfo, LinkOption linkOption, Document activeDoc, UIDocument activeUIDoc)
        {
            if (activeDoc.PathName == rootFileRetrieveInfo.TargetPathInfo.PhysicalPath)
            {
                linkOption.RVTMessageBoxHandler(string.Format(Resource.LinkedModelHasSameNameAsHost, rootFileRetrieveInfo.TargetPathInfo.PhysicalPath), STR_REVIT);
                return;
            }
            RevitLinkOptions revitLinkOption = new RevitLinkOptions(true);
            ElementId linkTypeElementId = RevitLinkType.GetTopLevelLink(activeDoc, ModelPathUtils.ConvertUserVisiblePathToModelPath(rootFileRetrieveInfo.TargetPathInfo.PhysicalPath));

            #region IFC File Link Exists OR Import
            if (linkTypeElementId != null && -1 != linkTypeElementId.Value)
            {
                if (false == linkOption.RVTMessageYesNoBoxHandler(Resource.LinkTypeAlreadyExistsText, Resource.LinkTypeAlreadyExistsTitle))
                {
                    return;
                }
                if (!RevitLinkType.IsLoaded(activeDoc, linkTypeElementId))
                {
                    RevitLinkType alreadyExistRevitLinkType = activeDoc.GetElement(linkTypeElementId) as RevitLinkType;
                    if (null != alreadyExistRevitLinkType)
                    {
                        alreadyExistRevitLinkType.Load();
                    }
                }
                Transaction trans = new Transaction(activeDoc, Guid.NewGuid().ToString());
                try
                {
                    trans.Start();
                    // No shared coordinate support for now.
                    TryCreatingIFCLinkInstance(linkOption, activeDoc, activeUIDoc, linkTypeElementId);
                    trans.Commit();
                }
                catch (Exception e)
                {
                    trans.RollBack();
                    throw new RevitAddinUtilsException(e.Message, e);
                }
            }
            else
            {
                Transaction trans = new Transaction(activeDoc, Guid.NewGuid().ToString());
                try
                {
                    trans.Start();
                    IFCImportOptions ifcOptions = new IFCImportOptions();
                    ifcOptions.Action = IFCImportAction.Link;
                    ifcOptions.Intent = IFCImportIntent.Reference;
                    ifcOptions.ForceImport = true;
                    RevitContextApplication.Application.OpenIFCDocument(rootFileRetrieveInfo.TargetPathInfo.PhysicalPath, ifcOptions);
                    trans.Commit();
                }
                catch (Exception e)
                {
                    trans.RollBack();
                    throw new RevitAddinUtilsException(e.Message, e);
                }
            }

            #endregion
        }

        /// <summary>
        /// Follows LinkRevitFile, but creates the link type from the IFC file, so the whole
        /// type-and-instance step runs in one transaction.
        /// </summary>
        private void LinkIFCFile1(FileRetrieveInfo rootFileRetrieveInfo, LinkOption linkOption, Document activeDoc, UIDocument activeUIDoc)
        {
            if (activeDoc.PathName == rootFileRetrieveInfo.TargetPathInfo.PhysicalPath)
            {
                linkOption.RVTMessageBoxHandler(string.Format(Resource.LinkedModelHasSameNameAsHost, rootFileRetrieveInfo.TargetPathInfo.PhysicalPath), STR_REVIT);
                return;
            }
            RevitLinkOptions revitLinkOption = new RevitLinkOptions(true);
            ElementId linkTypeElementId = RevitLinkType.GetTopLevelLink(activeDoc, ModelPathUtils.ConvertUserVisiblePathToModelPath(rootFileRetrieveInfo.TargetPathInfo.PhysicalPath));
            #region LinkTypeExists
            if (-1 != linkTypeElementId.Value)
            {
                if (false == linkOption.RVTMessageYesNoBoxHandler(Resource.LinkTypeAlreadyExistsText, Resource.LinkTypeAlreadyExistsTitle))
                {
                    return;
                }
                if (!RevitLinkType.IsLoaded(activeDoc, linkTypeElementId))
                {
                    RevitLinkType alreadyExistRevitLinkType = activeDoc.GetElement(linkTypeElementId) as RevitLinkType;
                    if (null != alreadyExistRevitLinkType)
                    {
                        alreadyExistRevitLinkType.Load();
                    }
                }
            }
            #endregion
            Transaction trans = new Transaction(activeDoc, Guid.NewGuid().ToString());
            try
            {
                trans.Start();

                #region No Link Type Exists, Create One
                if (-1 == linkTypeElementId.Value)
                {
                    linkTypeElementId = TryCreatingIFCLinkType(rootFileRetrieveInfo.TargetPathInfo.PhysicalPath, linkOption, activeDoc, revitLinkOption, linkTypeElementId);
                }
                #endregion
                if (linkTypeElementId != null && -1 != linkTypeElementId.Value)
                {
                    #region Create Link Instance
                    // No shared coordinate support for now.
                    TryCreatingIFCLinkInstance(linkOption, activeDoc, activeUIDoc, linkTypeElementId);
                    #endregion
                }
                trans.Commit();
            }
            catch (Exception e)
            {
                trans.RollBack();
                throw new RevitAddinUtilsException(e.Message, e);
            }
        }

        private ElementId TryCreatingIFCLinkType(string physicalFilePath, LinkOption linkOption, Document activeDoc, RevitLinkOptions revitLinkOption, ElementId linkTypeElementId)
        {
            string folder = this._fileSystem.GetDirectoryName(physicalFilePath);
            // The cache model sits next to the IFC with .rvt appended to the full file name, so
            // C:\m\a.ifc gives C:\m\a.ifc.rvt.
            string fileName = this._fileSystem.GetFileName(physicalFilePath) + ".rvt";
            string path = this._fileSystem.CombinePath(folder, fileName);

            LinkLoadResult linkLoadResult = RevitLinkType.CreateFromIFC(activeDoc,
                physicalFilePath, path,
                true, revitLinkOption);
            // Uses the same result handling as TryCreatingLinkType. On failure the incoming id is
            // returned unchanged, so the caller does not place an instance.
            if (LinkLoadResultType.LinkLoaded == linkLoadResult.LoadResult && linkLoadResult.IsValidObject)
            {
                linkTypeElementId = linkLoadResult.ElementId;
            }
            else
            {
                string errorMessage = string.Empty;
                switch (linkLoadResult.LoadResult)
                {
                    case LinkLoadResultType.LinkNotFound:
                        errorMessage = Resource.LinkNotFoundError;
                        break;
                    case LinkLoadResultType.LinkNotLoadedOtherError:
                        errorMessage = Resource.LinkNotLoadedOtherError;
                        break;
                    case LinkLoadResultType.LinkNotLoadedSharedError:
                        errorMessage = Resource.LinkNotOpenable;
                        break;
                    case LinkLoadResultType.OpenAsHostModel:
                        errorMessage = Resource.LinkOpenAsHost;
                        break;
                    case LinkLoadResultType.SameCentralModel:
                        errorMessage = Resource.SameCentralModelAsHost;
                        break;
                    case LinkLoadResultType.SameRootModel:
                        errorMessage = Resource.SameModelAsHost;
                        break;
                    default:
                        errorMessage = Resource.DefaultLinkError;
                        break;
                }
                linkOption.RVTMessageBoxHandler(errorMessage, Resource.ErrorLinkingModelTitle);
            }
            return linkTypeElementId;
        }

        private void TryCreatingIFCLinkInstance(LinkOption linkOption, Document activeDoc, UIDocument activeUIDoc, ElementId linkTypeElementId)
        {
            // Places an instance of the IFC link type without any repositioning. It stays where
            // Revit puts it on creation.
            RevitLinkInstance revitLinkInstance = RevitLinkInstance.Create(activeDoc, linkTypeElementId);
            Document linkDoc = revitLinkInstance.GetLinkDocument();

        }

        #endregion
        #endregion
    }
}
