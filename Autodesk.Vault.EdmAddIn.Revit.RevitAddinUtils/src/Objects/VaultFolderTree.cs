namespace Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils.Objects
{
    using System;
    using System.Collections.Generic;
    using global::Connectivity.Services.Document;

    /// <summary>
    /// An object to record the folder info on Vault.
    /// </summary>
    public class VaultFolderTree
    {
        #region constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public VaultFolderTree()
        {
            // Starts empty; callers fill it in, keyed by vault folder path. The default string
            // comparer is case-sensitive.
            Folders = new Dictionary<string, VaultFolderTreeNode>();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Records all the folder description.(Key: VaultFolder path; Value: VaultFolder)
        /// </summary>
        public Dictionary<String, VaultFolderTreeNode> Folders { get; set; }
        #endregion
    }
}
