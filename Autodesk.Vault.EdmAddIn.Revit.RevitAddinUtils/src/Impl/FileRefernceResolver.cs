/*
 * Writes the ResolvedPath values computed on a reference tree back into the files themselves.
 * Resolve first checks that the root has a vault path and, where required, that its file exists.
 * It then walks the tree children first and handles each node once. For a node whose references
 * carry a ResolvedPath, it asks that file's handler to update those references, with the read-only
 * attribute lifted for the write. A progress callback, if given, is told about each file as it is
 * handled.
 */
namespace Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils.Impl
{
    using System;
    using System.Collections.Generic;
    using Autodesk.Vault.EdmAddIn.Revit.AddinIOC;
    using Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils.Objects;
    using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils;
    using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils.Objects;

    [ActiveClass(typeof(IFileReferenceResolver))]
    public class FileRefernceResolver : IFileReferenceResolver
    {
        private IFileSystem _fileSystem;
        private IFileReferenceHandlerManager _fileReferenceHandlerManager;
        private IVaultPath _vaultPath;
        private IVaultMapping _vaultMapping;

        public FileRefernceResolver(
            IFileSystem fileSystem, 
            IFileReferenceHandlerManager fileReferenceHandlerManager, 
            IVaultPath vaultPath,
            IVaultMapping vaultMapping)
        {
            this._fileSystem = fileSystem;
            this._fileReferenceHandlerManager = fileReferenceHandlerManager;
            this._vaultPath = vaultPath;
            this._vaultMapping = vaultMapping;
        }

        public void Resolve(FileReferenceTree tree, Action<int, string> updateProgressBarStatus)
        {
            var rootNode = tree.GetRoot();
            if (string.IsNullOrEmpty(rootNode.VaultPath))
            {
                throw new RevitAddinUtilsException("did not given the working file path, cannot figure out which path should copy to");
            }

            // Root paths beginning with "RSN", compared case-insensitively, are not checked on
            // disk; any other root path must exist as a file.
            if (!rootNode.FilePath.StartsWith("RSN", StringComparison.InvariantCultureIgnoreCase) && !this._fileSystem.FileExists(rootNode.FilePath))
            {
                throw new RevitAddinUtilsException(string.Format("source file {0} does not exist", rootNode.FilePath));
            }

            // Shared list of handled nodes, so a file reached through several parents is updated
            // only once.
            var processedNodes = new List<FileReferenceTreeNode>();
            this.ResolveFiles(rootNode, processedNodes, updateProgressBarStatus);
        }

        private void ResolveFiles(FileReferenceTreeNode currentNode, List<FileReferenceTreeNode> processedNodes, Action<int, string> updateProgressBarStatus)
        {
            // Children are handled before their parent; the subtree is walked even when
            // currentNode was already handled, and only the update step is skipped.
            if (currentNode.ChildrenFiles != null && currentNode.ChildrenFiles.Count > 0)
            {
                foreach (FileReferenceTreeNode childNode in currentNode.ChildrenFiles)
                {
                    this.ResolveFiles(childNode, processedNodes, updateProgressBarStatus);
                }
            }

            if (processedNodes.Contains(currentNode))
            {
                return;
            }

            processedNodes.Add(currentNode);

            // The callback receives 1 for every file plus a message formatted with the file's
            // name; a null callback simply skips reporting.
            if (updateProgressBarStatus != null)
            {
                int rangeProp = 1;
                updateProgressBarStatus(rangeProp, string.Format(Resource.UpdatingFileReferences, this._fileSystem.GetFileName(currentNode.FilePath)));
            }

            var fileRefHandler = this._fileReferenceHandlerManager.GetFileReferenceHandler(currentNode.FilePath);
            // A node with no handler or no recorded references is marked handled without any
            // change to its file.
            if (fileRefHandler != null && currentNode.FileReferences != null && currentNode.FileReferences.Count > 0)
            {
                var fileRefs = new List<FileReference>();
                foreach (List<FileReference> fileRefList in currentNode.FileReferences.Values)
                {
                    foreach (FileReference fileRef in fileRefList)
                    {
                        // Only references given a ResolvedPath by FileReferenceManager are passed
                        // on, so the handler sees just the links that need rewriting.
                        if (!string.IsNullOrEmpty(fileRef.ResolvedPath))
                        {
                            fileRefs.Add(fileRef);
                        }
                    }
                }

                if (fileRefs.Count > 0)
                {
                    // A read-only file has the attribute cleared for the update and set again
                    // afterwards; a writable file is left writable.
                    bool isReadOnly = this._fileSystem.IsFileReadonly(currentNode.FilePath);
                    if (isReadOnly)
                    {
                        this._fileSystem.SetFileReadonly(currentNode.FilePath, false);
                    }

                    fileRefHandler.UpdateFileReferences(currentNode.FilePath, fileRefs);

                    if (isReadOnly)
                    {
                        this._fileSystem.SetFileReadonly(currentNode.FilePath, true);
                    }
                }
            }
        }
    }
}
