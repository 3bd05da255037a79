/*
 * Builds the per-file download plan for a vault file and its children. It fetches the child
 * dependencies, drops the manually added ones and puts the root first. It then groups the
 * dependencies by child file Id into FileRetrieveInfo entries, whose local targets the passed
 * retriever calculates from the folder and working folder mappings. A later step can re-aim
 * entries at working folders and re-query every local state flag against the new path. The
 * retriever's IsLatest flag decides both which versions are fetched and whether that redirection
 * runs.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Vault.EdmAddIn.Revit.AddinIOC;
using Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils.Objects;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils;
using Connectivity.Services.Document;
namespace Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils.Impl.FileRetriever
{
    /// <summary>
    /// Create all files need download from vault to local.
    /// </summary>
    [ActiveClass(typeof(IFileRetrieveInfoCreator))]
    public class FileRetrieveInfoCreator : IFileRetrieveInfoCreator
    {
        /// <summary>
        /// Injected services; each is stored once in the constructor and only read afterwards.
        /// </summary>
        private IVaultMapping _vaultMapping;
        private IVaultFile _vaultFile;
        private IVaultPath _vaultPath;
        private IVaultDependency _vaultDependency;
        private IRevitDoc _revitDoc;

        public FileRetrieveInfoCreator(IVaultMapping vaultMapping,
                                        IVaultFile vaultFile,
                                        IVaultPath vaultPath,
                                        IVaultDependency vaultDependency,
                                        IRevitDoc revitDoc)
                                        
        {
            _vaultMapping = vaultMapping;
            _vaultFile = vaultFile;
            _vaultPath = vaultPath;
            _vaultDependency = vaultDependency;
            _revitDoc = revitDoc;
        }


        /// <summary>
        /// Returns each child file Id mapped to its retrieve info, including the root, which
        /// GetAllRelatedFiles supplies as a dependency with no parent.
        /// </summary>
        public Dictionary<long, FileRetrieveInfo> GetAllFileRetrieveInfos(IFileRetriever fileRetriever, FileVersion rootFileVersion, bool releaseBiased)
        {
            var folderMappings = _vaultMapping.GetFolderMappings();
            var workingFolderMappings = _vaultMapping.GetAllWorkingFolderMappings().ToList();
            var allRelatedFiles = GetAllRelatedFiles(rootFileVersion, releaseBiased, fileRetriever.IsLatest);

            var allFilesRetriveInfo = new Dictionary<long, FileRetrieveInfo>();
            foreach (var childDep in allRelatedFiles)
            {
                // The first dependency seen for a child creates its entry. For example, if parents
                // A and B both reference child 42, the dependency via A creates entry 42 and the
                // one via B is appended to its ParentDeps.
                if (!allFilesRetriveInfo.ContainsKey(childDep.Child.Id))
                {
                    string vaultPath = childDep.ChildPath;
                    // ChildPath is kept unless the dependency reports a changed path, in which
                    // case the child file's current vault path is looked up.
                    if (childDep.PathChanged)
                    {
                        vaultPath = _vaultPath.GetVaultPath(childDep.Child.File);
                    }

                    var targetPathInfo = fileRetriever.CalculateTargetPathInfo(childDep, vaultPath, folderMappings, workingFolderMappings);
                    // A null target skips the child without adding a key, so a later dependency on
                    // the same child Id runs the calculation again rather than being appended.
                    if (targetPathInfo != null)
                    {
                        var fileRetrieveInfo = new FileRetrieveInfo(childDep, vaultPath, targetPathInfo, fileRetriever.IsLatest);
                        allFilesRetriveInfo.Add(childDep.Child.Id, fileRetrieveInfo);
                    }
                }
                else
                {
                    allFilesRetriveInfo[childDep.Child.Id].ParentDeps.Add(childDep);
                }
            }
            return allFilesRetriveInfo;
        }

        /// <summary>
        /// Get All related files & folder of fileVersion
        /// </summary>
        /// <param name="rootFileVersion">The specified  FileVersion </param>
        /// <param name="releaseBiased">True means get the released file when file has relese version, otherwise return checkout file.</param>
        /// <returns>The dependency list</returns>
        public List<FileVersion.Dependency> GetAllRelatedFiles(FileVersion rootFileVersion, bool releaseBiased, bool islatest)
        {
            var dependencyOption = new VaultDependencyOptions(FileVersion.DependencyRelationEnum.Children, true, islatest, File.Attributes.None, releaseBiased);
            var allRelatedFiles = _vaultDependency.GetDependency(rootFileVersion, dependencyOption);

            var dependencyFilter = new List<global::Connectivity.Services.Document.FileVersion.Dependency>();
            foreach (var childDep in allRelatedFiles)
            {
                // Dependencies flagged IsManulAdd are left out of the returned list.
                if (childDep.IsManulAdd == false)
                {
                    dependencyFilter.Add(childDep);
                }
            }

            //Add root version to childDeps collection for match the request path.
            string rootVaultPath = _vaultPath.GetVaultPath(rootFileVersion.File);
            // The root gets a dependency of its own with a null parent and its own vault path.
            // Inserting it at index 0 makes it the first item processed, and
            // FileRetrieveInfoFinder.FindRootFile recognises the root by ParentDeps[0].Parent
            // being null.
            global::Connectivity.Services.Document.FileVersion.Dependency rootDependency = new global::Connectivity.Services.Document.FileVersion.Dependency(null, rootFileVersion, false, string.Empty, string.Empty, false, rootVaultPath);
            dependencyFilter.Insert(0, rootDependency);

            return dependencyFilter;
        }

        /// <summary>
        /// Refresh local file status and redirect the file to validate workingFolder
        /// </summary>
        /// <param name="redirectFiles">All need redirect files</param>
        public void RedirectFilesToWorkingFolder(IFileRetriever fileRetriever, List<FileRetrieveInfo> redirectFiles)
        {
            // Only for latest version
            if (fileRetriever.IsLatest == false)
            {
                // Historical retrieval keeps the targets already computed; the list is left
                // untouched.
                return;
            }
            var workingFolderMappings = _vaultMapping.GetAllWorkingFolderMappings().ToList();
            foreach (var fileRetrieveInfo in redirectFiles)
            {
                // Only the target info is rewritten: the path comes from the working folder
                // mapping for the vault path. Each flag below is re-queried against that new path,
                // so the path must be set first. No file is moved or downloaded here.
                fileRetrieveInfo.TargetPathInfo.IsMappingFolder = false;
                fileRetrieveInfo.TargetPathInfo.PhysicalPath = _vaultMapping.GetWorkingFolderByVaultPath(fileRetrieveInfo.VaultPath, workingFolderMappings);
                fileRetrieveInfo.TargetPathInfo.IsAccessible = _revitDoc.IsFileAccessible(fileRetrieveInfo.TargetPathInfo.PhysicalPath);
                fileRetrieveInfo.TargetPathInfo.IsOpened = _revitDoc.IsFileOpeningInRevit(fileRetrieveInfo.TargetPathInfo.PhysicalPath);
                fileRetrieveInfo.TargetPathInfo.IsWorkshared = _revitDoc.IsWorksharedFile(fileRetrieveInfo.TargetPathInfo.PhysicalPath);
                fileRetrieveInfo.TargetPathInfo.IsRevitServerPath = _revitDoc.IsRevitServerPath(fileRetrieveInfo.TargetPathInfo.PhysicalPath);
                fileRetrieveInfo.TargetPathInfo.LocaLFileState = _vaultFile.GetVaultToLocalFileState(fileRetrieveInfo.FileVersion, fileRetrieveInfo.TargetPathInfo.PhysicalPath);
            }
        }
    }
}
