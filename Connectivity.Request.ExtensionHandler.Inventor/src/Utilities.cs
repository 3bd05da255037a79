using System;
using System.Collections.Generic;
using System.IO;
using Autodesk.DataManagement.Client.Framework.Internal;
using FileSystemUtils = Autodesk.DataManagement.Client.Framework.Internal.FileSystemUtils;
using Autodesk.DataManagement.Client.Framework.Currency;
using Connectivity.Common;
using Connectivity.Request.Runtime;
using Connectivity.Request.Vault;
using Connectivity.Request.Document.Currency;
using Connectivity.Request.Document.Currency.ExtensionHandler;
using Connectivity.Request.Document.Request.File;
using Connectivity.Request.Util.Apprentice;
using Connectivity.Services.Document;
using File = Connectivity.Services.Document.File;
using FileUtils = Connectivity.Request.Document.Shared.Utils.FileUtils;
using FileClassification = Connectivity.Proxies.Document.DocumentServiceProxy.FileClassification;

namespace Connectivity.Request.ExtensionHandler.Inventor.Internal
{
    /// <summary>
    /// Helpers for finding the project file, working out virtual folders and rewriting project
    /// library locations for a request.
    /// </summary>
    public class Utilities
    {
        #region Constructor

        private RequestContext m_rContext;
        public Utilities(RequestContext rContext)
        {
            this.m_rContext = rContext;
        }
        #endregion

        #region Internal Utility Methods

        #region UpdateViewHandler

        /// <summary>
        /// This method gets all the unique virtual folders starting from the rootOpNode.
        /// </summary>
        /// <param name="rootOpNode">First folder which will be added to the returned dictionary.</param>
        /// <returns>Dictionary containing unique folders found so far.</returns>
        internal Dictionary<string, string> GetUniqueVirtualFolders(PluginOperationNode rootOpNode)
        {
            Dictionary<string, string> handledFolders = new Dictionary<string, string>();
            Dictionary<string, string> uniqueVirtualFolders = new Dictionary<string, string>();
            HashSet<long> processedVersionIds = new HashSet<long>();
            // The root is marked before recursing, so a dependency cycle back to it is not walked
            // again.
            processedVersionIds.Add(rootOpNode.FileVersion.VersionId);

            GetUniqueVirtualFoldersHelper(rootOpNode, handledFolders, uniqueVirtualFolders, processedVersionIds);

            return uniqueVirtualFolders;
        }

        private void GetUniqueVirtualFoldersHelper(PluginOperationNode rootOpNode, Dictionary<String, String> handledFolders, Dictionary<String, String> uniqueVirtualFolders, HashSet<long> processedVersionIds)
        {
            //rootOpNode represnts the file suppose to be updated.
            // opData.VirtualPath represnts the actual virtual folder of the file where it exists in the Vault.
            // opDat.newVirtual path represents the new virtual folder of the file to where it's gonna be updated.

            //first add the actual virtual folder path to the dictionary if it does not exist
            String fileVirtualFolder = rootOpNode.VirtualPath.ToString().TrimEnd(System.IO.Path.AltDirectorySeparatorChar);
            // With no new virtual path, the file's current folder stands in as its target folder.
            String newVirtualFolder = String.IsNullOrEmpty(rootOpNode.NewVirtualPath)
                ? fileVirtualFolder
                : VirtualFolder.FromVirtualFilePath(rootOpNode.NewVirtualPath).ToString().TrimEnd(System.IO.Path.AltDirectorySeparatorChar);

            // No new virtual folder path means that the file already exists in its suppose-to-be file path.
            if (newVirtualFolder != String.Empty && !handledFolders.ContainsKey(newVirtualFolder))
            {
                // If the handledFolders does not contain the new virtual folder path. then this file is being processed for the first time,
                // so, we want to add it to the handle folder
                handledFolders[newVirtualFolder] = newVirtualFolder;

                // A folder already covered by an existing entry, meaning equal to it or below it,
                // is not added. Entries below the new folder are dropped, so the result keeps only
                // top-most folders. Example: with "$/A/B" stored, adding "$/A" removes "$/A/B" and
                // keeps "$/A".
                bool parentFolderFound = false;
                List<string> childFoldersPath = new List<string>();
                //now go through the current uniqueVirtualFolders to see if the folder of the file oprNode is either a child folder or a parent folder.
                foreach (KeyValuePair<String, String> pair in uniqueVirtualFolders)
                {
                    if (VirtualPathIsEqualOrSubfolder(newVirtualFolder, pair.Key))
                    {
                        parentFolderFound = true;
                        break;
                    }
                    else if (VirtualPathIsEqualOrSubfolder(pair.Key, newVirtualFolder))
                    {
                        childFoldersPath.Add(pair.Key);
                    }
                }
                foreach (string path in childFoldersPath)
                {
                    //then the new path is a parent of the opNode path, so remvoe the current one
                    uniqueVirtualFolders.Remove(path);
                }

                if (!parentFolderFound)
                {
                    //then no one else is covering the new path, so add it to the list
                    uniqueVirtualFolders[newVirtualFolder] = fileVirtualFolder;
                }
            }

            foreach (PluginVersionDependency dependent in rootOpNode.ChildDependencies)
            {
                string linkType = dependent.LinkType;
                // Only INVENTOR links are followed, and each version is visited at most once, so
                // shared or cyclic references end the recursion.
                if (linkType == "INVENTOR" && !processedVersionIds.Contains(dependent.OperationNode.FileVersion.VersionId))
                {
                    processedVersionIds.Add(dependent.OperationNode.FileVersion.VersionId);
                    GetUniqueVirtualFoldersHelper(dependent.OperationNode, handledFolders, uniqueVirtualFolders, processedVersionIds);
                }
            }
        }
        /// <summary>
        /// This method checks to see if a path is an equal to or a subfolder of another path.
        /// </summary>
        /// <param name="pathA">Path being compared.</param>
        /// <param name="pathB">Path to compare.</param>
        /// <returns>True if pathA is equal to pathB or is the subfolder of pathB, false otherwise.</returns>
        internal bool VirtualPathIsEqualOrSubfolder(String pathA, String pathB)
        {
            if (string.IsNullOrEmpty(pathA) || string.IsNullOrEmpty(pathB))
            {
                return false;
            }

            String pathATrimmed = pathA.TrimEnd(System.IO.Path.AltDirectorySeparatorChar);
            String pathBTrimmed = pathB.TrimEnd(System.IO.Path.AltDirectorySeparatorChar);

            // The prefix test ignores case. The separator check stops a sibling from matching:
            // "$/AB" is not below "$/A", but "$/A/B" is.
            if (pathATrimmed.StartsWith(pathBTrimmed, true, null))
            {
                if (pathATrimmed.Length == pathBTrimmed.Length ||
                    pathATrimmed[pathBTrimmed.Length] == System.IO.Path.AltDirectorySeparatorChar)
                {
                    return true;
                }
            }

            return false;
        }
        /// <summary>
        /// This method recursively determines whether the folders are attached to a vault or not by going up the provided folder path until
        /// we find a folder that is either attached to a vault or is the root. It returns a dictionary where the keys is the folder path that the
        /// method was called with and any other paths that it received up the tree and the values consist of the vault path if one was found
        /// or an empty string if one wasn't.
        /// </summary>
        /// <param name="folder">Path of the virtual folder to check.</param>
        /// <returns>Dictionary where the keys are path and the values are either vault path or empty strings.</returns>
        internal Dictionary<String, String> GetExistingVirtualFolders(String folder)
        {

            Dictionary<String, String> handledFolders = new Dictionary<String, String>();
            // A path that is empty or does not start with '$' is not a vault path, so only the
            // root is returned.
            if (string.IsNullOrEmpty(folder) || folder[0] != '$')
            {
                handledFolders["$"] = "$";
                return handledFolders;
            }

            List<String> paths = new List<String>();

            // Builds every ancestor path from the folder up. Example: "$/A/B" gives "$/A/B", "$/A"
            // and "$".
            String querypath = folder.TrimEnd(System.IO.Path.AltDirectorySeparatorChar);
            paths.Add(querypath);
            int indexLastSlash = querypath.LastIndexOf(System.IO.Path.AltDirectorySeparatorChar);
            while (indexLastSlash != -1)
            {
                querypath = querypath.Remove(indexLastSlash);
                paths.Add(querypath);
                indexLastSlash = querypath.LastIndexOf(System.IO.Path.AltDirectorySeparatorChar);
            }

            VaultRequestEventArgs args = this.m_rContext.RequestArgs as VaultRequestEventArgs;
            List<Folder> vaultFolders = Connectivity.Services.Document.FolderServices.Instance.FindFoldersByPaths(paths.ToArray());

            // FindFoldersByPath will produce -list of- folders with vaultPath or not. This for loop association to trim and check what it correspond to the handledFolders dictionary key.
            // It will only add and check folders in this list that corresponds to the ones in handledFolders.
            String querypath2 = folder.TrimEnd(System.IO.Path.AltDirectorySeparatorChar);
            // Results are matched to paths by walking the same ancestor chain again in the same
            // order, so this assumes FindFoldersByPaths returns one entry per path in input order.
            // A folder not found maps to the empty string.
            foreach (Folder vaultFolder in vaultFolders)
            {
                handledFolders[querypath2] = vaultFolder != null && !string.IsNullOrEmpty(vaultFolder.FullName)
                    ? vaultFolder.FullName
                    : string.Empty;
                indexLastSlash = querypath2.LastIndexOf(System.IO.Path.AltDirectorySeparatorChar);
                if (indexLastSlash != -1)
                {
                    querypath2 = querypath2.Remove(indexLastSlash);
                }
            }
            return handledFolders;
        }
        /// <summary>
        /// Gives the vault path of the first folder found on the way up, or "$" when none exists.
        /// This relies on the dictionary enumerating in insertion order, which holds for Dictionary
        /// when nothing has been removed.
        /// </summary>
        internal string GetExistingParentVirtualFolder(String folder)
        {
            Dictionary<string, string> parentVirtualFolders = GetExistingVirtualFolders(folder);
            string parentPath = "$";
            foreach (KeyValuePair<string, string> pathPair in parentVirtualFolders)
            {
                if (!string.IsNullOrEmpty(pathPair.Value))
                {
                    parentPath = pathPair.Value;
                    break;
                }
            }
            return parentPath;
        }

        /// <summary>
        /// Update the passed file object's file version to be the latest version of the file
        /// </summary>
        /// <param name="file">Assumed to contain an initialized File and a valid FileVersion.</param>
        /// <param name="skipCheckedOutVersions">If true, skip file versions that are checked out.</param>
        /// <returns>True if update successful, false otherwise.</returns>
        internal bool UpdateToLatestFileVersion(File file, bool skipCheckedOutVersions)
        {
            FileUtils fileUtils = new FileUtils(this.m_rContext);
            FileVersion latestFileVersion = fileUtils.GetLatestFileVersion(file, skipCheckedOutVersions);

            if (null != latestFileVersion)
            {
                file.FileVersion = latestFileVersion;
                return true;
            }

            return false;
        }

        internal bool IsFixableDependent(PluginOperationNode parent, PluginOperationNode child)
        {
            bool isParentIPT = false;
            bool isChildIPT = false;
            Connectivity.Request.Common.Internal.Utils.FileUtils fileUtils = new Connectivity.Request.Common.Internal.Utils.FileUtils(m_rContext);
            FileClassification fileClassification;
            isParentIPT = fileUtils.HasExtension(parent.FileVersion.Name, ".ipt");
            isChildIPT = fileUtils.HasExtension(child.FileVersion.Name, ".ipt");

            // Only part-to-part links are restricted: such a link is fixable only from a
            // configuration factory to one of its members. Any other pairing returns true.
            if (isParentIPT && isChildIPT)
            {
                fileClassification = FileClassification.ConfigurationFactory;
                if (parent.FileVersion.FileClass == fileClassification && child.FileVersion.FileClass == FileClassification.ConfigurationMember)
                    return true;
                else
                    return false;
            }
            return true;
        }


        private static string GetNewWorkspace(string projectFileName, string projectFileVirtualPath, string oldWorkspace)
        {
            string newWorkspace = string.Empty;
            if (!string.IsNullOrEmpty(projectFileVirtualPath))
            {
                string tempPath = projectFileVirtualPath;
                // Cuts the separator and file name off the project file's virtual path to get its
                // folder. Example: "$/P/x.ipj" gives "$/P", so the workspace "$/P/W" becomes
                // "./W". If the old workspace is outside that folder, the result is ".".
                tempPath = tempPath.Remove(tempPath.LastIndexOf(projectFileName) - 1, projectFileName.Length + 1);
                if (oldWorkspace.StartsWith(tempPath))
                {
                    newWorkspace = oldWorkspace.Remove(0, tempPath.Length);
                }
                newWorkspace = newWorkspace.Insert(0, ".");
            }
            else
                newWorkspace = ".";
            return newWorkspace;
        }
        public static void DownloadProjectFileAndUpdateLibraryPaths(RequestContext rContext, FileVersion projectFileVersion, string projectFileVirtualPath, string projectFileLocalPath)
        {
            if (projectFileVersion == null || String.IsNullOrEmpty(projectFileVirtualPath) || String.IsNullOrEmpty(projectFileLocalPath))
                return;

            // The file is downloaded and edited in a unique temp folder, then copied into place,
            // so the target folder only ever receives the finished file.
            string tempPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            FileInfo fileInfo = new FileInfo(projectFileLocalPath);
            FileInfo tempFileInfo = new FileInfo(Path.Combine(tempPath, fileInfo.Name));
            _DownloadProjectFileAndUpdateLibraryPaths(rContext, projectFileVersion, projectFileVirtualPath, tempFileInfo.FullName);

            Connectivity.Common.FileSystemRequest.CopyDirectory(tempFileInfo.Directory, fileInfo.Directory);
            Directory.Delete(tempPath, true);
        }
        // Given a file path where the file we are downloading is found, download the project file if found into projectFileLocalPath.
        private static void _DownloadProjectFileAndUpdateLibraryPaths(RequestContext rContext, FileVersion projectFileVersion, string projectFileVirtualPath, string projectFileLocalPath)
        {
            DownloadFileVersion fileDownload = new DownloadFileVersion(((rContext.RequestArgs as VaultRequestEventArgs).VDFConnection), projectFileVersion, projectFileLocalPath, true);
            RequestRuntimeManager.Instance.RequestExecutor.Execute(fileDownload);

            FileInfo projectFileInfo = new FileInfo(projectFileLocalPath);
            // A failed download leaves no file, and the method returns without editing libraries.
            if (!projectFileInfo.Exists)
                return;

            ProjectFileTools projectFileTools = new ProjectFileTools(rContext);
            DirectoryInfo ccFolderDirectoryInfo = null;

            using (Apprentice apprentice = new Apprentice())
            {
                Connectivity.Request.Common.Internal.Utils.FileUtils fuActual = new Connectivity.Request.Common.Internal.Utils.FileUtils(rContext);
                // The read-only flag is cleared before Inventor opens the project, so its library
                // and workspace changes can be saved.
                FileSystemUtils.SetFileReadOnlyStatus(
                    new FilePathAbsolute(projectFileLocalPath), false);
                try
                {
                    apprentice.ProjectFile = projectFileLocalPath;
                }
                catch (Exception)
                {
                    // The original exception is replaced by a resource message, and its details
                    // are lost.
                    throw new Exception(Resource.CannotSetInvProjectFile);
                }
                apprentice.Workspace = GetNewWorkspace(Path.GetFileName(projectFileLocalPath), projectFileVirtualPath, apprentice.Workspace);
                // The workspace is made relative to the project file's folder, and single-user
                // mode is set, so paths resolve inside the local working copy.
                apprentice.MultiUserMode = global::Inventor.MultiUserModeEnum.kSingleUserMode;

                int numLibraries;
                string[] libraryNames = new string[0];             // Names of all libraries
                string[] libraryPaths = new string[0];             // Resolved paths or virtual path to all libraries
                string[] libraryVaults = new string[0];            // In the case of team content, vault name, otherwise empty.
                apprentice.Libraries(out numLibraries, ref libraryNames, ref libraryPaths);
                libraryVaults = new string[numLibraries];
                for (int i = 0; i < numLibraries; i++)
                {
                    string libName = libraryNames[i];
                    // Content Center is only repointed when it has a vault; with no vault its
                    // entry stays as it is.
                    if (libName == apprentice.ContentCenterLibraryName)
                    {
                        if (!String.IsNullOrEmpty(apprentice.GetLibraryVault(libName)))
                        {
                            libraryVaults[i] = apprentice.GetLibraryVault(libName);
                            var relativePath = projectFileTools.GetPathRelativeToProjectFile(projectFileVirtualPath, libraryVaults[i]);
                            // Vault paths use '/', and here they are turned into the platform
                            // separator before being set.
                            relativePath = relativePath.Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar); // ACC supports both "/" and "\" but we found from other plugins set this to "\" works better.
                            apprentice.SetLibrary(libName, relativePath, libraryVaults[i]);

                            // Remember the location of the Content Center data relative to the project file.
                            // To delete it or empty directories left behind.
                            try
                            {
                                if (!string.IsNullOrEmpty(apprentice.ContentCenterLibraryPath))
                                {
                                    // Any failure reading the library path is ignored, which just
                                    // skips the cleanup below.
                                    ccFolderDirectoryInfo = new DirectoryInfo(apprentice.ContentCenterLibraryPath);
                                }
                            }
                            catch { }
                        }
                    }
                    else
                    {
                        libraryVaults[i] = apprentice.GetLibraryVault(libName);
                        var relativePath = projectFileTools.GetPathRelativeToProjectFile(projectFileVirtualPath, libraryVaults[i]);
                        apprentice.SetLibrary(libName, relativePath, libraryVaults[i]);
                    }
                }
            }

            // If we are running against a downloaded Content Center db, delete the downloaded contents.
            // In most cases this is no big deal, but if the user has downloaded gigabytes of content then Inventor could start to slow down.
            if (ccFolderDirectoryInfo != null && ccFolderDirectoryInfo.Exists && ccFolderDirectoryInfo.GetFiles().Length == 0 && ccFolderDirectoryInfo.GetDirectories().Length == 0)
            {
                // Only delete if the folder/directories are empty. A user might store their working files in Content Center.
                ccFolderDirectoryInfo.Delete(false); // Non recursive. We just want the top level folder removed if empty.
                                                     // If the container folder is present and empty, the library location will be reported as Vault and will want to pull from Vault...that
                                                     // will throw exceptions.
            }
        }

        /// <summary>
        /// Finds the project file version for the given file, searching from the folder of its matching dependent,
        /// and builds the virtual folder of the project file.
        /// </summary>
        public static void FindProjectFileVersion(RequestContext rContext, List<PluginOperationNode> dependents, FileVersion fileVersion, out FileVersion projectFileVersion, out VirtualFolder virtualFolder)
        {
            VaultRequestEventArgs args = rContext.RequestArgs as VaultRequestEventArgs;
            projectFileVersion = null;
            virtualFolder = null;
            PluginOperationNode fileToSearchFor = null;
            // A result of -1 means the file is not in the dependent list; then both out values
            // stay null.
            int result = PluginOperationNode.FindMatchingFileInList(dependents, fileVersion, out fileToSearchFor);
            // Found the file that we will use as the search base, now do the actual search
            if (result != -1)
            {
                string parentVersionPath = fileToSearchFor.VirtualPathPlusFileVersionName;
                // Drops the file name, leaving the containing folder as the starting point of the
                // search. Vault paths use '/' (Mono's MONO_IOMAP makes AltDirectorySeparatorChar '\\').
                string folderPath = parentVersionPath.Substring(0, parentVersionPath.LastIndexOf('/'));
                Folder searchFolder;
                Folder dependentContainerFolder = FolderServices.Instance.GetFolderByPath(folderPath);
                ProjectFileTools tools = new ProjectFileTools(rContext);
                tools.FindProjectFileVersion(fileVersion, dependentContainerFolder, out projectFileVersion, out searchFolder);
                // Both the version and the folder it was found in are needed to build the path; if
                // either is missing, the outputs stay null.
                if (projectFileVersion != null && searchFolder != null)
                {
                    // Ok, we found the project file... build all the stuff to be passed back to the caller...
                    string unformattedVirtualPath = searchFolder.FullName;
                    virtualFolder = VirtualFolder.FromVirtualFilePath(String.Format("{0}{1}{2}", unformattedVirtualPath, Path.AltDirectorySeparatorChar, projectFileVersion.Name));
                }
            }
        }
        /// <summary>
        /// If given a projectFileId, initialize a projectFile FileOperationRecord with the given file.
        /// Otherwise, use the default project file to look for a project file.
        /// </summary>
        /// <param name="fv">The file to search around.</param>
        /// <param name="projectFileVersionId">If project file is not defaulted to, this version ID is used to find it.</param>
        /// <returns>Project file info</returns>
        public FileOperationRecord InitProjectFile(RequestContext rContext, FileVersion fv, long projectFileVersionId)
        {
            VaultRequestEventArgs args = rContext.RequestArgs as VaultRequestEventArgs;
            FileOperationRecord projFile = null;

            FileVersion projectFileVersion = null;
            Folder projectFileSearchFolder = null;

            // -1 means no explicit project file was given, so the default project file setting is
            // used instead.
            if (projectFileVersionId != -1)
            {
                try
                {
                    File file = DocServices.Instance.GetFileByVersionId(projectFileVersionId);
                    if (file != null)
                    {
                        // Only the first parent folder is used to build the path.
                        string fld = VirtualFolder.FromVirtualFolderPath(file.ParentFolders[0].FullName).AddFileNameToPath(file.Name);
                        projFile = new FileOperationRecord(args.VDFConnection, file.FileVersion, fld);
                    }
                }
                catch
                {
                }
            }
            else
            {
                ProjectFileTools projectFileTools = new ProjectFileTools(rContext);
                projectFileTools.GetDefaultInventorProjectFile(out projectFileVersion, out projectFileSearchFolder);
                if (projectFileVersion != null)
                {
                    // Ok, we found the project file... build all the stuff to be passed back to the caller...
                    string fld = VirtualFolder.FromVirtualFolderPath(projectFileSearchFolder.FullName).AddFileNameToPath(projectFileVersion.Name);
                    projFile = new FileOperationRecord(args.VDFConnection, projectFileVersion, fld);
                }
            }
            return projFile;
        }

        public void UpdateProjectLibraryPaths(RequestContext rContext, FileOperationRecord projFile, List<FileOperationRecord> dependents)
        {
            if (projFile == null)
            {
                return;
            }

            // Create a map of all the dependents and their paths before any changes, of all dependents shared by the project file.
            Dictionary<string, string> dependentPathMap = new Dictionary<string, string>();
            foreach (FileOperationRecord currDependent in dependents)
            {
                // Keys and values are lowercased so path matching ignores case; for a duplicate
                // virtual path, the first local path wins.
                string virtualPath = currDependent.VirtualPath.ToLower();
                if (!dependentPathMap.ContainsKey(virtualPath))
                {
                    dependentPathMap.Add(virtualPath, currDependent.LocalPath.ToLower());
                }
            }
            Connectivity.Request.Common.Internal.Utils.FileUtils fu = new Connectivity.Request.Common.Internal.Utils.FileUtils(rContext);
            // The project file must be writable before its library paths are rewritten.
            FileSystemUtils.SetFileReadOnlyStatus(new FilePathAbsolute(projFile.LocalPath), false);

            FixReferenceUtils utils = new FixReferenceUtils(rContext);
            utils.UpdateProjectLibraryPaths(projFile.LocalPath, dependentPathMap);
        }

        #endregion
        #endregion
    }
}
