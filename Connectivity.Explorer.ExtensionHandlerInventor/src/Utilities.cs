using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

using Connectivity.Application.VaultBase;
using Connectivity.Common;

using Connectivity.Common.BatchPlot;
using Connectivity.ContentSourceProperties;
using Connectivity.Explorer.BatchPlot;
using Connectivity.Explorer.Document.Objects;
using Connectivity.Request.Document;
using Connectivity.Request.Document.Currency.ExtensionHandler;
using Connectivity.Services.Document;

using Connectivity.Explorer.Framework;
using Connectivity.Explorer.Document;

using PathUtil = Connectivity.Common.Utils.Path;
using PluginOperationNode = Connectivity.Request.Document.Currency.ExtensionHandler.PluginOperationNode;
using PluginVersionDependency = Connectivity.Request.Document.Currency.ExtensionHandler.PluginVersionDependency;

namespace Connectivity.Explorer.ExtensionHandlerInventor
{
    public class Utilities
    {
        #region Public Methods
        ///
        /// Returns a list of the unique virtual folders in the operations tree.
        ///
        /// The list of nodes found in the operations tree which also contain
        /// all relevant 2d and plot data.
        ///
        /// The list of unique virtual folders in the operations tree.
        public static Dictionary<string,string> GetUniqueVirtualFolders(PluginOperationNode rootOpNode)
        {
            // This tracks every path already seen in the walk, including paths that are later
            // covered by a parent. It is kept separate from the result dictionary for that reason.
            Dictionary<string, string> handledFolders = new Dictionary<string, string>();
            Dictionary<string, string> uniqueVirtualFolders = new Dictionary<string, string>();

            GetUniqueVirtualFoldersHelper(rootOpNode, handledFolders, uniqueVirtualFolders);

            return uniqueVirtualFolders;
        }

        /// <summary>
        /// Method to retrieve the list of objects that can be added for related mode
        /// </summary>
        /// <param name="files">The master list of file versions who's previous revisions should be looked at for related idws</param>
        /// <param name="useRelatedDwf">Flag to include dwf files in results</param>
        /// <param name="settings">The Plot settings to be used</param>
        /// <returns>a dictionary of FileVersions to a list of FileVersions</returns>
        public static Dictionary<FileVersion, List<FileVersion>> GetRelatedFiles(List<FileVersion> files, bool useRelatedDwf, PlotableObjectSettings settings)
        {
            Dictionary<FileVersion, List<FileVersion>> relatedAssocMap = new Dictionary<FileVersion, List<FileVersion>>();
            Dictionary<FileVersion, List<FileVersion>> addedFilesToBeReturned = FileVersionUtil.GetReferencedRevisionsFromServer(files, settings, null, FileVersionUtil.RemoveManualAddedFiles);

            List<FileVersion> drawingsFileVersion = new List<FileVersion>();

            foreach (var fileVersion in addedFilesToBeReturned.Keys)
            {
                List<FileVersion> resultantList = new List<FileVersion>();
                // This is reassigned on every pass, so the list created above it is never read.
                drawingsFileVersion = addedFilesToBeReturned[fileVersion];
                List<FileVersion> relatedDrawingFiles = GetRelatedDrawingFiles(drawingsFileVersion, settings);
                if (useRelatedDwf)
                {
                    List<FileVersion> relatedDwfs = new List<FileVersion>();
                    // Both the list filled through ref and the values of the returned dictionary
                    // are added. If an item appears in both, it ends up in the result twice.
                    Dictionary<FileVersion, FileVersion> drawingsToDwfDict = FileVersionUtil.GetAssociatedDwfFiles(relatedDrawingFiles, ref relatedDwfs);
                    resultantList.AddRange(relatedDwfs);
                    foreach (FileVersion drawing in drawingsToDwfDict.Keys)
                        resultantList.Add(drawingsToDwfDict[drawing]);
                }
                else
                {
                    // This shares the list returned for the drawings, not a copy of it.
                    resultantList = relatedDrawingFiles;
                }
                relatedAssocMap[fileVersion] = resultantList;
            }
            return relatedAssocMap;
        }

        /// <summary>
        /// Method to retrieve the list of objects that can be added for reference mode
        /// </summary>
        /// <param name="files">The master list of file versions who's previous revisions should be looked at for reference idws</param>
        /// <param name="useRelatedDwf">Flag to include dwf files in results</param>
        /// <param name="settings">The plot settings to be used</param>
        /// <returns>a dictionary of FileVersions to a list of FileVersions</returns>
        public static Dictionary<FileVersion, List<FileVersion>> GetReferencedFiles(List<FileVersion> files, bool useRelatedDwf, PlotableObjectSettings settings)
        {
            Dictionary<FileVersion, List<FileVersion>> referenceAssocMap = new Dictionary<FileVersion, List<FileVersion>>();
            Dictionary<FileVersion, List<FileVersion>> dwfToDrawingsMap = new Dictionary<FileVersion, List<FileVersion>>();
            List<FileVersion> Cloakedfiles = new List<FileVersion>();
            List<FileVersion> CheckedoutFiles = new List<FileVersion>();
            foreach (FileVersion file in files)
            {
                // Despite the list names, files are split only on Cloaked. Cloaked files are not
                // sent to the server and later get a null entry in the result.
                if (!file.File.Cloaked)
                {
                    CheckedoutFiles.Add(file);
                }
                else
                {
                    Cloakedfiles.Add(file);
                }

            }
            if (useRelatedDwf)
            {
                List<FileVersion> relatedDwfs = new List<FileVersion>();
                Dictionary<FileVersion, FileVersion> dwfToDrawingsToDict = FileVersionUtil.GetAssociatedDwfFiles(CheckedoutFiles, ref relatedDwfs);

                dwfToDrawingsMap = FileVersionUtil.GetReferencedRevisionsFromServer(relatedDwfs, settings, GetProjectFile, FileVersionUtil.RemoveManualAddedFiles);

                foreach (FileVersion key in dwfToDrawingsMap.Keys)
                    referenceAssocMap[key] = dwfToDrawingsMap[key];
                // Each key maps to a one-item list holding its own value. This is added after the
                // server results and replaces any entry already stored for that value.
                foreach (FileVersion key in dwfToDrawingsToDict.Keys)
                {
                    List<FileVersion> dwfList = new List<FileVersion>();
                    dwfList.Add(dwfToDrawingsToDict[key]);
                    referenceAssocMap[dwfToDrawingsToDict[key]] = dwfList;
                }
            }
            else
            {
                referenceAssocMap = FileVersionUtil.GetReferencedRevisionsFromServer(CheckedoutFiles, settings, GetProjectFile, FileVersionUtil.RemoveManualAddedFiles);
            }
            // Cloaked files are written last, so they overwrite any entry with the same key and
            // always map to null. Callers must allow null lists.
            foreach (FileVersion file in Cloakedfiles)
            {
                referenceAssocMap[file] = null;
            }
            return referenceAssocMap;
        }
        #endregion

        #region Private Methods

        private static List<FileVersion> GetRelatedDrawingFiles(List<FileVersion> allRefrencedFiles, PlotableObjectSettings settings)
        {
            List<FileVersion> relatedDrawingFiles = new List<FileVersion>();
            List<List<FileVersion.Path>> associatedDrawingsPathAssociations = FileVersionUtil.GetPathAssociationsByRevision(allRefrencedFiles, FileAssociationTypeEnum.Dependency, FileAssociationTypeEnum.None, false, settings);
            List<Int64> fileMasterIds = new List<Int64>();
            foreach (List<FileVersion.Path> pathAssociationList in associatedDrawingsPathAssociations)
            {
                // Only .idw and .dwg files count as drawings here. Other dependent files are
                // ignored.
                foreach (FileVersion.Path pathAssociation in pathAssociationList)
                    if (PathUtil.HasExtension(pathAssociation.FileVersion.Name, ".idw") || PathUtil.HasExtension(pathAssociation.FileVersion.Name, ".dwg"))
                    {
                        // Duplicates are checked both by version and by MasterId. After a
                        // checked-out drawing is resolved once, other versions of the same master
                        // are skipped.
                        if (!relatedDrawingFiles.Contains(pathAssociation.FileVersion) && !fileMasterIds.Contains(pathAssociation.FileVersion.File.MasterId))
                        {
                            // A drawing that is checked out is replaced by its latest version. A
                            // drawing that is not checked out keeps the version found through the
                            // association.
                            if (!pathAssociation.FileVersion.File.CheckedOut)
                                relatedDrawingFiles.Add(pathAssociation.FileVersion);
                            else
                            {
                                fileMasterIds.Add(pathAssociation.FileVersion.File.MasterId);
                                FileVersion file = RequestWrapper.GetLatestFileVersionRequestWrapper(pathAssociation.FileVersion.File, true);
                                relatedDrawingFiles.Add(file);
                            }


                        }
                    }
            }
            return relatedDrawingFiles;
        }

        public static void PopulateFilesToProjectFilesMap(FileVersion file,Dictionary<FileVersion, List<FileVersion>> filesToProjectFiles)
        {
            FileVersion rootProjectFileVersion = null;
            // Only the first parent folder is used; a file with no parent folders would fail here.
            Folder parentFolder = file.File.ParentFolders[0];
            ProjectFileTools.FindProjectFileVersion(ConnectionManager.Instance.Connection, file, parentFolder, out rootProjectFileVersion, out parentFolder);
            // When no project file is found, no entry is written, so the file is absent from the
            // map rather than mapped to an empty list.
            if (rootProjectFileVersion != null)
            {
                List<FileVersion> projectFiles = new List<FileVersion>();
                if (!rootProjectFileVersion.File.CheckedOut)
                {
                    projectFiles.Add(rootProjectFileVersion);

                    //Add the FileVersions map to the FileVersions dictionary
                    filesToProjectFiles[file] = projectFiles;
                    return;
                }
                else
                {
                    // For a checked-out project file, the latest version is used in place of the
                    // version that was found.
                    FileVersion checkedOutVersion = RequestWrapper.GetLatestFileVersionRequestWrapper(rootProjectFileVersion.File, true);
                    projectFiles.Add(checkedOutVersion);
                    filesToProjectFiles[file] = projectFiles;
                }
            }
        }
        private static Dictionary<FileVersion, List<FileVersion>> GetProjectFile(List<FileVersion> files)
        {
            Dictionary<FileVersion, List<FileVersion>> filesToProjectFiles = new Dictionary<FileVersion, List<FileVersion>>();
            // Only these model, presentation and drawing types are searched for a project file.
            // Other files get no entry.
            string[] extensions = { ".iam", ".ipn", ".ipt", ".idw", ".dwg" };

            foreach (FileVersion curFileVersion in files)
            {
                if (PathUtil.HasExtension(curFileVersion.Name, extensions))
                {
                    PopulateFilesToProjectFilesMap(curFileVersion, filesToProjectFiles);
                }
            }
            return filesToProjectFiles;
        }

        ///
        /// Returns the list of unique virtual folders in the operations tree.
        ///
        /// The list of nodes found in the operations tree which also contain
        /// all relevant 2d and plot data.
        /// A set of tuples containing already examined virtual folders.
        /// The list of unique virtual folders in the operations tree.
        public static void GetUniqueVirtualFoldersHelper(PluginOperationNode rootOpNode, Dictionary<string, string> handledFolders, Dictionary<string, string> uniqueVirtualFolders)
        {
            // The trailing '/' is trimmed from both paths so the same folder written with or
            // without it gives the same dictionary key and compares as equal below.
            string curVirtualPath = rootOpNode.VirtualPath.ToString().TrimEnd(Path.AltDirectorySeparatorChar);
            // The destination path wins when set; otherwise the node's current path is used.
            // Folders are keyed by this path, while the stored value is always the current path.
            string rootNodeNewVirtualPath = StringUtils.IsNullOrEmpty(rootOpNode.NewVirtualPath) ? curVirtualPath :
                Connectivity.Request.Document.Currency.VirtualFolder.FromVirtualFilePath(rootOpNode.NewVirtualPath).ToString().TrimEnd(Path.AltDirectorySeparatorChar);
            if (!StringUtils.IsNullOrEmpty(rootNodeNewVirtualPath))
            {
                // Each path is compared only the first time it is met. Later nodes with the same
                // path still have their children walked.
                if (!handledFolders.ContainsKey(rootNodeNewVirtualPath))
                {
                    handledFolders[rootNodeNewVirtualPath] = rootNodeNewVirtualPath;
                    bool addToUniqueVirtualFolders = false;
                    List<string> subFoldersToRemove = new List<string>();

                    // Compare this virtual folder to the unique virtual folders
                    // If this virtual folder is already in the unique virtual folders then it needs no further processing
                    // If this virtual folder is a subfolder of one of the unique virtual folders that needs to be replaced
                    // If this virtual folder is not the parent folder of any of the unique virtual folders
                    // then it should be added to the list of unique virtual folders
                    foreach (KeyValuePair<string, string> uniqueVirtualFolder in uniqueVirtualFolders)
                    {
                        // A folder equal to or below one already kept is covered by it, so it is
                        // not added. The loop stops at the first such match; any entries already
                        // marked for removal in that pass are still removed below.
                        if (FolderUtils.VirtualPathIsEqualOrSubfolder(rootNodeNewVirtualPath, uniqueVirtualFolder.Key))
                        {
                            addToUniqueVirtualFolders = true;
                            break;
                        }
                        else if (FolderUtils.VirtualPathIsEqualOrSubfolder(uniqueVirtualFolder.Key, rootNodeNewVirtualPath))
                        {
                            // mark this for replacement
                            subFoldersToRemove.Add(uniqueVirtualFolder.Key);
                        }
                    }

                    // remove from the existing list of subfolders that this folder is a parent of
                    foreach (string subFolderToRemove in subFoldersToRemove)
                    {
                        uniqueVirtualFolders.Remove(subFolderToRemove);
                    }

                    // The flag is true only when an existing entry already covers this folder. So
                    // when false, this folder is kept, and any of its subfolders were dropped just
                    // above.
                    if (!addToUniqueVirtualFolders)
                    {
                        uniqueVirtualFolders[rootNodeNewVirtualPath] = curVirtualPath;
                    }
                }
            }

            // Recursion follows only links typed "INVENTOR"; branches reached through other link
            // types are never examined.
            foreach (PluginVersionDependency curDependency in rootOpNode.ChildDependencies)
            {
                if (curDependency.LinkType == "INVENTOR")
                {
                    GetUniqueVirtualFoldersHelper(curDependency.OperationNode, handledFolders, uniqueVirtualFolders);
                }
            }
        }
        #endregion
    }
}
