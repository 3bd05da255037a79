/*
 * Builds a tree of file references from a root file and prepares it for later steps. Per-file
 * handlers supply each file's first-level references. Each referenced file gets a vault path from
 * the folder mappings or, for a .txt config file under an .rfa parent, from the parent's vault
 * folder; files with no vault path are listed in tree.SkippedFiles and left out. A second walk
 * then sets ResolvedPath on references whose relative vault path differs from the stored link
 * path, unless either end is flagged work-shared or in a mapped folder. The "InMappingFolder" and
 * "IsWorkShared" NodeData flags written during the build also drive the locked-node collection and
 * model copying, so those calls need a tree built by GetFileReferenceTree.
 */
namespace Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils.Impl
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Autodesk.Vault.EdmAddIn.Revit.AddinIOC;
    using Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils.Objects;
    using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils;
    using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils.Objects;

    [ActiveClass(typeof(IFileReferenceManager))]
    public class FileReferenceManager : IFileReferenceManager
    {
        /// <summary>
        /// Supplies the per-file handler that lists a file's references; when it returns no handler
        /// for a file, that file stays a leaf.
        /// </summary>
        public IFileReferenceHandlerManager _fileReferenceHandlerManager;
        private IVaultMapping _vaultMapping;
        private IVaultPath _vaultPath;
        private IFileSystem _fileSystem;
        private IRevitServerPathManager _revitServerPathManager;
        private IRevitDynamo _revitDynamo;

        public FileReferenceManager(IFileReferenceHandlerManager fileReferenceHandlerManager, IVaultMapping vaultMapping, IVaultPath vaultPath, IFileSystem fileSystem, IRevitServerPathManager revitServerPathManager, IRevitDynamo revitDynamo)
        {
            this._fileReferenceHandlerManager = fileReferenceHandlerManager;
            this._vaultMapping = vaultMapping;
            this._vaultPath = vaultPath;
            this._fileSystem = fileSystem;
            this._revitServerPathManager = revitServerPathManager;
            this._revitDynamo = revitDynamo;
        }

        public FileReferenceTree GetFileReferenceTree(string rootFilePath, string rootFileVaultPath, Dictionary<string, string> rootNodeData)
        {
            // The root's vault path and node data come from the caller, because the mapping lookup
            // is used only for children; rootNodeData must be non-null, since the build and later
            // passes read and write flags in it.
            FileReferenceTreeNode rootNode = new FileReferenceTreeNode(rootFilePath);
            rootNode.NodeData = rootNodeData;
            rootNode.VaultPath = rootFileVaultPath;
            rootNode.FileReferences = new Dictionary<FileReferenceTreeNode, List<FileReference>>();
            FileReferenceTree refTree = new FileReferenceTree(rootNode);

            // The build must finish before relative paths are computed, because
            // UpdateRelativePathForSingle reads vault paths and flags on both ends and throws when
            // a vault path is empty.
            this.CreateFileReferenceTreeNode(refTree, rootFilePath, rootNode);
            this.UpdateRelativePathForAll(rootNode);
            return refTree;
        }

        public void ValidateFileReferernce(FileReferenceTree refTree)
        {
        }

        /// <summary>
        /// Returns every node other than the root whose file path the server path manager accepts
        /// and whose vault file is locked, each at most once, with children listed before their
        /// parents.
        /// </summary>
        public List<FileReferenceTreeNode> GetLockedRSChildren(FileReferenceTree tree)
        {
            List<FileReferenceTreeNode> relasedRSNodes = new List<FileReferenceTreeNode>();
            this.CollectReleasedRevitServerNodes(tree.GetRoot(), tree.GetRoot(), relasedRSNodes);
            return relasedRSNodes;
        }

        /// <summary>
        /// Copies are made children first and include the root; only work-shared server-path nodes
        /// are copied, and each such node records its local path in CopyModelForRS.
        /// </summary>
        public void CopyModelForRSFilesInTree(string tempFolderPath, FileReferenceTree tree)
        {
            this.CopyModelForRSFiles(tempFolderPath, tree.GetRoot());
        }

        public void CopyModelForRSFile(string tempFolderPath, FileReferenceTreeNode currentNode)
        {
            this.CopyModelForRSFileInternal(tempFolderPath, currentNode);
        }

        #region private methods

        private void CreateFileReferenceTreeNode(FileReferenceTree tree, string targetFilePath, FileReferenceTreeNode targetNode)
        {
            // The flag is written as Convert.ToString(true), i.e. "True", which bool.TryParse
            // reads back later. A file under several mapped folders just gets the same value
            // again; a file under none gets no entry at all.
            foreach (KeyValuePair<string, string> mappingFolder in this._vaultMapping.GetFolderMappings())
            {
                if (this._fileSystem.IsContainedByFolder(targetNode.FilePath, mappingFolder.Key))
                {
                    targetNode.NodeData["InMappingFolder"] = Convert.ToString(true);
                }
            }

            var handler = this._fileReferenceHandlerManager.GetFileReferenceHandler(targetFilePath);
            if (handler != null)
            {
                foreach (FileReference fileRef in handler.GetFirstLevelFileReferences(targetFilePath))
                {
                    FileReferenceTreeNode childNode = new FileReferenceTreeNode(fileRef.FilePath);
                    // A reference whose file lies outside every mapping gets an empty vault path
                    // here and falls through to the RFA/skip handling below.
                    string childVaultPath = this._vaultMapping.GetVaultPath(fileRef.FilePath);

                    if (string.IsNullOrEmpty(childVaultPath))
                    {
                        childVaultPath = this.ProcessRFAAndSkippedFiles(targetNode.VaultPath, fileRef, tree.SkippedFiles);

                        if (string.IsNullOrEmpty(childVaultPath))
                        {
                            // A reference with no vault path is dropped: it gets no node and no
                            // entry in FileReferences, and nothing below it is walked.
                            continue;
                        }
                    }

                    // AddNode may return a node other than childNode for a file already in the
                    // tree. References are keyed by the returned node, so a host that links the
                    // same model twice ends up with one key holding two FileReference objects.
                    FileReferenceTreeNode refNode = tree.AddNode(targetFilePath, childNode);
                    if (targetNode.FileReferences.ContainsKey(refNode))
                    {
                        var refList = targetNode.FileReferences[refNode];
                        if (refList != null)
                        {
                            refList.Add(fileRef);
                        }
                    }
                    else
                    {
                        var refList = new List<FileReference>();
                        refList.Add(fileRef);
                        targetNode.FileReferences.Add(refNode, refList);
                    }

                    // Only when AddNode returned childNode itself is the file expanded and given
                    // its vault path and work-shared flag. A node already in the tree is not
                    // walked again, which stops reference cycles from recursing forever.
                    if (refNode.Equals(childNode))
                    {
                        this.CreateFileReferenceTreeNode(tree, fileRef.FilePath, refNode);

                        refNode.VaultPath = childVaultPath;

                        // The work-shared flag is copied from the reference's data only when
                        // present and non-empty; nodes without it read as not work-shared in later
                        // passes.
                        if (fileRef.ReferenceData != null &&
                            fileRef.ReferenceData.ContainsKey("IsWorkShared") &&
                            !string.IsNullOrEmpty(fileRef.ReferenceData["IsWorkShared"]))
                        {
                            refNode.NodeData["IsWorkShared"] = fileRef.ReferenceData["IsWorkShared"];
                        }
                    }
                }
            }
        }

        private void UpdateRelativePathForAll(FileReferenceTreeNode node)
        {
            // Recurses only through ChildrenFiles, and only into children this node has references
            // to. Nodes in ChildrenParentFiles get their references from this node updated but are
            // not descended into from here.
            if (node.ChildrenFiles != null && node.ChildrenFiles.Count > 0)
            {
                foreach (FileReferenceTreeNode childNode in node.ChildrenFiles)
                {
                    List<FileReference> foundRefs = null;
                    if (node.FileReferences != null && node.FileReferences.TryGetValue(childNode, out foundRefs))
                    {
                        foreach (FileReference fileRef in foundRefs)
                        {
                            this.UpdateRelativePathForSingle(node, childNode, fileRef);
                        }

                        this.UpdateRelativePathForAll(childNode);
                    }
                }
            }

            if (node.ChildrenParentFiles != null && node.ChildrenParentFiles.Count > 0)
            {
                foreach (FileReferenceTreeNode childNode in node.ChildrenParentFiles)
                {
                    List<FileReference> foundRefs = null;
                    if (node.FileReferences != null && node.FileReferences.TryGetValue(childNode, out foundRefs))
                    {
                        foreach (FileReference fileRef in foundRefs)
                        {
                            this.UpdateRelativePathForSingle(node, childNode, fileRef);
                        }
                    }
                }
            }
        }

        private void UpdateRelativePathForSingle(FileReferenceTreeNode parentNode, FileReferenceTreeNode childNode, FileReference fileReference)
        {
            // An empty vault path on either end aborts the whole pass with an exception, so every
            // node reached here must have received a vault path during the build.
            if (string.IsNullOrEmpty(parentNode.VaultPath) || string.IsNullOrEmpty(childNode.VaultPath))
            {
                throw new RevitAddinUtilsException("No vault path for childnode or parent node");
            }

            string strBool;
            bool parentWorkShared = false;
            // Missing or unparseable flag text counts as false, because TryParse leaves false on
            // failure.
            if (parentNode.NodeData.TryGetValue("IsWorkShared", out strBool))
            {
                bool.TryParse(strBool, out parentWorkShared);
            }

            // The four checks leave the reference untouched whenever either end is work-shared or
            // in a mapped folder; only references between two unflagged files get a computed path.
            if (parentWorkShared)
            {
                return;
            }

            bool parentInMappingFolder = false;
            if (parentNode.NodeData.TryGetValue("InMappingFolder", out strBool))
            {
                bool.TryParse(strBool, out parentInMappingFolder);
            }

            if (parentInMappingFolder)
            {
                return;
            }

            bool childWorkShared = false;
            if (childNode.NodeData.TryGetValue("IsWorkShared", out strBool))
            {
                bool.TryParse(strBool, out childWorkShared);
            }

            if (childWorkShared)
            {
                return;
            }

            bool childInMappingFolder = false;
            if (childNode.NodeData.TryGetValue("InMappingFolder", out strBool))
            {
                bool.TryParse(strBool, out childInMappingFolder);
            }

            if (childInMappingFolder)
            {
                return;
            }

            string relativePath = this._fileSystem.ComputeRelativePath(parentNode.VaultPath, childNode.VaultPath);
            // ResolvedPath is set only when the computed path is non-empty and differs from
            // LinkPath ignoring case: a LinkPath of "..\Links\A.rvt" against a computed
            // "..\links\a.rvt" leaves it unset. A non-empty ResolvedPath is what
            // FileRefernceResolver later selects to pass to the file's handler.
            if (!string.IsNullOrEmpty(relativePath) && string.Compare(relativePath, fileReference.LinkPath, true) != 0)
            {
                fileReference.ResolvedPath = relativePath;
            }
        }

        private void CollectReleasedRevitServerNodes(FileReferenceTreeNode rootNode, FileReferenceTreeNode currentNode, List<FileReferenceTreeNode> relasedRSNodes)
        {
            if (currentNode == null || rootNode == null)
            {
                return;
            }

            // Only nodes already collected are skipped; this keeps a node reached from several
            // parents from being added twice.
            if (relasedRSNodes.Contains(currentNode))
            {
                return;
            }

            // Children are checked before the node itself, so deeper nodes come first in the
            // result.
            if (currentNode.ChildrenFiles != null && currentNode.ChildrenFiles.Count > 0)
            {
                foreach (FileReferenceTreeNode childNode in currentNode.ChildrenFiles)
                {
                    this.CollectReleasedRevitServerNodes(rootNode, childNode, relasedRSNodes);
                }
            }

            // The root is never collected, even when it meets every other condition.
            if (currentNode == rootNode)
            {
                return;
            }

            if (!this._revitServerPathManager.IsRevitServerPath(currentNode.FilePath))
            {
                return;
            }

            // Nodes whose vault path matches no vault file, or whose file is not locked, are left
            // out.
            var curVaultFile = this._vaultPath.GetVaultFileByVaultPath(currentNode.VaultPath);

            if (curVaultFile == null)
            {
                return;
            }

            if (!curVaultFile.Locked)
            {
                return;
            }

            relasedRSNodes.Add(currentNode);
        }

        private void CopyModelForRSFiles(string tempFolderPath, FileReferenceTreeNode currentNode)
        {
            if (currentNode.ChildrenFiles != null && currentNode.ChildrenFiles.Count > 0)
            {
                foreach (FileReferenceTreeNode childNode in currentNode.ChildrenFiles)
                {
                    this.CopyModelForRSFiles(tempFolderPath, childNode);
                }
            }

            this.CopyModelForRSFileInternal(tempFolderPath, currentNode);
        }

        private void CopyModelForRSFileInternal(string tempFolderPath, FileReferenceTreeNode currentNode)
        {
            string localFilePath = string.Empty;

            string strBool;
            // The flag read here is currentNode's own; missing or unparseable text counts as not
            // work-shared, and nothing is copied.
            bool parentWorkShared = false;
            if (currentNode.NodeData.TryGetValue("IsWorkShared", out strBool))
            {
                bool.TryParse(strBool, out parentWorkShared);
            }

            if (!parentWorkShared)
            {
                return;
            }

            if (!this._revitServerPathManager.IsRevitServerPath(currentNode.FilePath))
            {
                return;
            }

            // The local target mirrors the node's vault path under tempFolderPath. Its folder is
            // created if needed; if it still does not exist, the node is left without a
            // CopyModelForRS value.
            localFilePath = this._vaultPath.GetLocalFileFolderPath(tempFolderPath, currentNode.VaultPath);
            var localFileFolderPath = this._fileSystem.GetFolderPath(localFilePath);
            if (!this._fileSystem.FolderExists(localFileFolderPath))
            {
                this._fileSystem.CreateFolder(localFileFolderPath);
            }

            if (!this._fileSystem.FolderExists(localFileFolderPath))
            {
                return;
            }

            // A failed copy sets CopyModelForRS to an empty string instead of throwing, so callers
            // should treat empty as "no local copy".
            try
            {
                this._revitDynamo.CopyModel(currentNode.FilePath, localFilePath, true);
                currentNode.CopyModelForRS = localFilePath;
            }
            catch
            {
                currentNode.CopyModelForRS = string.Empty;
            }
        }

        private string GetVaultPathForRFAConfigFile(string parentVaultPath, FileReference childRef)
        {
            string strVaultPath = string.Empty;

            if (string.IsNullOrEmpty(parentVaultPath) || !parentVaultPath.EndsWith(".rfa", StringComparison.InvariantCultureIgnoreCase) ||
                string.IsNullOrEmpty(childRef.FilePath) || !childRef.FilePath.EndsWith(".txt", StringComparison.InvariantCultureIgnoreCase))
            {
                return strVaultPath;
            }

            string strBool;
            bool isRFAConfigFile = false;
            if (childRef.ReferenceData.TryGetValue("IsRFAConfig", out strBool))
            {
                bool.TryParse(strBool, out isRFAConfigFile);
            }

            if (!isRFAConfigFile)
            {
                return strVaultPath;
            }

            string vaultFolderPath = this._vaultPath.GetVaultFolderPath(parentVaultPath);
            string childFileName = this._fileSystem.GetFileName(childRef.FilePath);

            strVaultPath = this._vaultPath.GetVaultPath(vaultFolderPath, childFileName);
            return strVaultPath;
        }

        // returns vaultpath for rfa config file
        private string ProcessRFAAndSkippedFiles(string parentVaultPath, FileReference childRef, List<string> skipList)
        {
            // Returns a vault path only for a .txt reference flagged IsRFAConfig "true" under an
            // .rfa parent; anything else returns an empty string and is dropped by the caller.
            string strVaultPath = string.Empty;

            if (string.IsNullOrEmpty(parentVaultPath) || !parentVaultPath.EndsWith(".rfa", StringComparison.InvariantCultureIgnoreCase) ||
                string.IsNullOrEmpty(childRef.FilePath) || !childRef.FilePath.EndsWith(".txt", StringComparison.InvariantCultureIgnoreCase))
            {
                // Non-.txt files that cannot be placed are recorded once each in the tree's skip
                // list; .txt files that fail these checks are dropped without being listed.
                if (!string.IsNullOrEmpty(childRef.FilePath) &&
                    !childRef.FilePath.EndsWith(".txt", StringComparison.InvariantCultureIgnoreCase) &&
                    !skipList.Contains(childRef.FilePath))
                {
                    skipList.Add(childRef.FilePath);
                }

                return strVaultPath;
            }

            string strBool;
            bool isRFAConfigFile = false;
            // ReferenceData must be non-null here, unlike the null-checked access in
            // CreateFileReferenceTreeNode.
            if (childRef.ReferenceData.TryGetValue("IsRFAConfig", out strBool))
            {
                bool.TryParse(strBool, out isRFAConfigFile);
            }

            if (!isRFAConfigFile)
            {
                return strVaultPath;
            }

            // Places the config file beside its family: a parent "$/Families/Door.rfa" and a child
            // "C:\Temp\Door.txt" combine the parent's vault folder with "Door.txt".
            string vaultFolderPath = this._vaultPath.GetVaultFolderPath(parentVaultPath);
            string childFileName = this._fileSystem.GetFileName(childRef.FilePath);
            strVaultPath = this._vaultPath.GetVaultPath(vaultFolderPath, childFileName);

            return strVaultPath;
        }
    }
    #endregion
}
