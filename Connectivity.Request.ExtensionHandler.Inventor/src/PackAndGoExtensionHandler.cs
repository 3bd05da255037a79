/*
 * Assembles the file set for packing an Inventor document and supplies its project file.
 * GetDependents takes the associated paths of the selected version and keeps one operation node
 * per file, at the highest version seen. Unless the selected file is itself an .ipj, it then
 * appends the resolved project file and also returns that same node through projectFile.
 * GetProjectForFile resolves a file's project through ProjectFileTools. PreProcess passes a chosen
 * project file's version, virtual path and local path on to Utilities.
 */
using System;
using System.Collections.Generic;

using Connectivity.Request.Runtime;
using Connectivity.Request.Document.Services;
using Connectivity.Services.Document;
using Connectivity.Request.Document.Currency;
using Connectivity.Request.Document.Currency.ExtensionHandler;
using Connectivity.Request.Document.Shared.Utils;
using FolderUtils = Connectivity.Request.Document.Shared.Utils.FolderUtils;
using Connectivity.Request.Util.Apprentice;
using Connectivity.Request.Vault;
using Connectivity.Request.Common.Internal.Utils;
using Connectivity.Request.Vault.Request.InventorProjectFile;
using Connectivity.Request.Document.Request.File;
using Connectivity.Request.Document.Request.KnowledgeVault;
using Connectivity.Request.Document.Request.Folder;
using Connectivity.Common;

namespace Connectivity.Request.ExtensionHandler.Inventor.Internal
{
    [ExtensionHandler(new[] { "ipt", "iam", "ipn", "idw", "ipj", "designdocument" }, FileOwner = FileOwner.Third_Party)]
    class PackAndGoExtensionHandler : IPackAndGoExtensionHandler
    {
        public void GetDependents(RequestContext rContext, FileVersion fileVersion, bool getLatest, bool releasedBiased,
            bool isRevisionSupported, bool includeRelatedDocs, bool includeParents, bool recurseParents, bool includeDependents,
            bool includeAttachments, out List<PluginOperationNode> dependents, out PluginOperationNode projectFile)
        {
            // Both outputs are set before any lookup, so when nothing is found the caller gets an
            // empty list and a null project node.
            dependents = new List<PluginOperationNode>();
            projectFile = null;

            //I wish I could have used BomServices but people have needed things like the 
            //ability to exlucde master files from special packages!
            List<FileVersion.Path> deps = PackAndGoHelperMethods.GetAssociatedFilePaths(rContext, fileVersion, getLatest, releasedBiased, isRevisionSupported,
                 includeRelatedDocs, includeParents, recurseParents, includeDependents, includeAttachments);

            int index = 0; //0 is always the selected file or the pack'n'go file

            Dictionary<File, List<PluginOperationNode>> processedFiles = new Dictionary<File, List<PluginOperationNode>>();

            foreach (FileVersion.Path p in deps)
            {
                // Later entries carrying the selected file's master id are skipped, so only
                // position 0 stands for the selected file and another version of it elsewhere in
                // the list is not added.
                if (p.File.MasterId != fileVersion.MasterId || (p.File.MasterId == fileVersion.MasterId && index == 0))
                {
                    ProcessDependency(p, dependents, processedFiles);
                }
                index++;
            }

            // Inventor needs the .ipj project file.
            Connectivity.Request.Common.Internal.Utils.FileUtils fileUtils = new Connectivity.Request.Common.Internal.Utils.FileUtils(rContext);
            // A selected .ipj is its own project, so no separate project node is added and
            // projectFile stays null.
            if (!fileUtils.HasExtension(fileVersion.Name, ".ipj"))
            {
                FileVersion projectFileVersion;
                VirtualFolder virtualFolder;
                Utilities.FindProjectFileVersion(rContext, dependents, fileVersion, out projectFileVersion, out virtualFolder);
                // The node is added only when both the version and its folder were found; the same
                // instance goes into the list and out through projectFile.
                if (projectFileVersion != null && virtualFolder != null)
                {
                    projectFile = new PluginOperationNode(projectFileVersion, virtualFolder);
                    dependents.Add(projectFile);
                }
            }
        }

        public File GetProjectForFile(RequestContext rContext, File file)
        {
            var reqArg = rContext.RequestArgs as Connectivity.Request.Vault.VaultRequestEventArgs;
            FileVersion fileVersion = file.FileVersion;
            // Only the first parent folder is passed on, and the returned projectFolder is not
            // used.
            Folder[] folders = DocServices.Instance.GetParentFolders(file);
            FileVersion projectFileVersion;
            Folder projectFolder;

            ProjectFileTools pft = new ProjectFileTools(rContext);
            pft.FindProjectFileVersion(fileVersion, folders[0], out projectFileVersion, out projectFolder);
            
            // Per ProjectFileTools, this overload returns the default project file regardless of
            // the file and folder given, and yields null when no default is found.
            if (projectFileVersion != null)
            {
                return projectFileVersion.File;
            }

            return null;
        }

        public void PreProcess(RequestContext rContext, FileVersion projectFileVersion, string projectFileVirtualPath, string projectFileLocalPath)
        {
            Utilities.DownloadProjectFileAndUpdateLibraryPaths(rContext, projectFileVersion, projectFileVirtualPath, projectFileLocalPath);
        }

        // Keeps one node per File: the first path for a file creates the node with that path's
        // virtual folder, and later paths only raise its FileVersion to a higher VersionNumber.
        // Example: paths for the same file at versions 2, 5 and 3 give one node at version 5,
        // placed where version 2 first appeared.
        private void ProcessDependency(FileVersion.Path vp, List<PluginOperationNode> opNodeList, Dictionary<File, List<PluginOperationNode>> processedFiles)
        {
            if (!processedFiles.ContainsKey(vp.File))
            {
                PluginOperationNode opNode = new PluginOperationNode(vp.FileVersion, vp.VirtualPath);
                opNodeList.Add(opNode);
                List<PluginOperationNode> prevFiles = new List<PluginOperationNode>();
                prevFiles.Add(opNode);
                processedFiles[vp.File] = prevFiles;
            }
            else
            {
                List<PluginOperationNode> prevFiles = processedFiles[vp.File];
                foreach (PluginOperationNode prevNode in prevFiles)
                {
                    if (vp.FileVersion.VersionNumber > prevNode.FileVersion.VersionNumber)
                    {
                        prevNode.FileVersion = vp.FileVersion;
                    }
                }
            }
        }

        private string CalculateVirtualConeOfInfluence(RequestContext rContext, FileVersion projFile, string projVirtualPath)
        {
            FolderUtils folUtils = new FolderUtils(rContext);
            Connectivity.Request.Document.Shared.Utils.FileUtils fileUtils = new Connectivity.Request.Document.Shared.Utils.FileUtils(rContext);
            string tmpFolder = folUtils.GetTemporaryDirectory(Guid.NewGuid().ToString()).FullName;
            string projFolder = tmpFolder;
            string localT_FPath = projFolder + System.IO.Path.DirectorySeparatorChar + projFile.Name;
            string coneOfInfluenceVaultFullPath = String.Empty;
            FileResolutionSettings fileResolutionSettings = null;
            fileUtils.DownloadFileVersion(projFile, localT_FPath, true, fileResolutionSettings);
            using (Connectivity.Request.Util.Apprentice.Apprentice apprentice = new Connectivity.Request.Util.Apprentice.Apprentice())
            {
                apprentice.ProjectFile = localT_FPath;
                coneOfInfluenceVaultFullPath = apprentice.Workspace;
                return coneOfInfluenceVaultFullPath.Replace(tmpFolder, projVirtualPath.TrimEnd(System.IO.Path.AltDirectorySeparatorChar)).Replace(System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar);
            }
        }
    }
}
