using Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils.Objects;
using System.Collections.Generic;
namespace Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils
{
    /// <summary>
    /// Contains APIs for accessing file reference
    /// </summary>
    public interface IFileReferenceManager
    {
        /// <summary>
        /// Get all dependent file of the given file, build the relationship into a tree.
        /// </summary>
        /// <param name="rootFilePath">root file path</param>
        /// <param name="rootFileVaultPath">root file path in vault</param>
        /// <param name="rootNodeData">contains additional info of the root node</param>
        /// <returns></returns>
        FileReferenceTree GetFileReferenceTree(string rootFilePath, string rootFileVaultPath, Dictionary<string, string> rootNodeData);

        /// <summary>
        /// Validate the dependent files if the referencing path matches the file's physical path,
        /// if not, set the primaryProcessState of the file reference tree node  to Invalid
        /// </summary>
        /// <param name="refTree"></param>
        void ValidateFileReferernce(FileReferenceTree refTree);

        /// <summary>
        /// Recursive search for all revit server file nodes that their state 
        /// is Locked and return the list of them, if rootnode is revit file or cad file node
        /// </summary>
        /// <param name="tree">file reference tree</param>
        /// <returns>the list of the rs nodes</returns>
        List<FileReferenceTreeNode> GetLockedRSChildren(FileReferenceTree tree);

        /// <summary>
        /// Recursive search for all revit server file nodes that their state 
        /// is locked and copy its physical file to temp folder
        /// </summary>
        /// <param name="tempFolderPath"></param>
        /// <param name="tree"></param>
        void CopyModelForRSFilesInTree(string tempFolderPath, FileReferenceTree tree);

        /// <summary>
        /// if the given node is a revit file node and 
        /// its state is locked, copy its physical file to temp folder
        /// </summary>
        /// <param name="tempFolderPath"></param>
        /// <param name="currentNode"></param>
        void CopyModelForRSFile(string tempFolderPath, FileReferenceTreeNode currentNode);
    }
}
