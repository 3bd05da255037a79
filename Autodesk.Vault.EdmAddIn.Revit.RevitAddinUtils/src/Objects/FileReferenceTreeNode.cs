namespace Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils.Objects
{
    using System;
    using System.Collections.Generic;
    using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils.Objects;

    /// <summary>
    /// Record the relationship about file, include children files and parent files.
    /// </summary>
    public class FileReferenceTreeNode
    {
        #region constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="filePath">The file path on the disk</param>
        public FileReferenceTreeNode(string filePath)
        {
            // Collections start empty, not null, so new nodes can be used without checks.
            FilePath = filePath;
            CopyModelForRS = string.Empty;
            VaultPath = string.Empty;
            // Keyed by child node, using reference equality, so each entry should use the same
            // node instance the tree holds.
            FileReferences = new Dictionary<FileReferenceTreeNode, List<FileReference>>();
            ParentFiles = new List<FileReferenceTreeNode>();
            ChildrenFiles = new List<FileReferenceTreeNode>();
            ChildrenParentFiles = new List<FileReferenceTreeNode>();
            NodeData = new Dictionary<string, string>();
        }
        #endregion

        #region public properties

        /// <summary>
        /// Store local path
        /// </summary>
        public String FilePath { get; set; }

        /// <summary>
        /// If the local file path is revit server path, retrieve it to disk.
        /// </summary>
        public String CopyModelForRS { get; set; }

        /// <summary>
        /// Store vault path
        /// </summary>
        public String VaultPath { get; set; }

        /// <summary>
        /// The flies which child files referenced from the parent file. The key of is the refereced file, the value is the FileReferences.
        /// </summary>
        public Dictionary<FileReferenceTreeNode, List<FileReference>> FileReferences { get; set; }

        /// <summary>
        /// It refered this file as reference file
        /// </summary>
        public List<FileReferenceTreeNode> ParentFiles { get; set; }

        /// <summary>
        /// This file is refered by other file as reference file
        /// </summary>
        public List<FileReferenceTreeNode> ChildrenFiles { get; set; }

        /// <summary>
        /// This file is refered by other file as reference file, However, it will create a reference loop in this tree. 
        /// For example, Main referenced ReferenceA, ReferenceA referenced ReferenceB, ReferenceB referenced ReferenceA(circular). 
        /// Then the Main: {Reference A { Reference B: { ChildrenParentFiles ReferenceA }}}.
        /// </summary>
        public List<FileReferenceTreeNode> ChildrenParentFiles { get; set; }

        /// <summary>
        /// The data relative with this Tree node.
        /// </summary>
        public Dictionary<String, String> NodeData { get; set; }

        #endregion
    }
}
