namespace Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils.Objects
{
    using global::Connectivity.Services.Document;

    /// <summary>
    /// An object to describe the folder info on Vault.
    /// </summary>
    public class VaultFolderTreeNode
    {
        #region constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="vaultPath">vault path</param>
        /// <param name="vaultFolder">vault folder</param>
        public VaultFolderTreeNode(string vaultPath, Folder vaultFolder)
        {
            // A node starts as not existing on the vault until a caller confirms it. The folder
            // object may be passed as null.
            VaultPath = vaultPath;
            VaultFolder = vaultFolder;
            ExistsOnVault = false;
        }
        #endregion

        #region properties
        /// <summary>
        /// Folder's path on Vault
        /// </summary>
        public string VaultPath { get; set; }

        /// <summary>
        ///  Whether the folder exists on the Vault
        /// </summary>
        public bool ExistsOnVault { get; set; }

        /// <summary>
        /// Folder description on Vault
        /// </summary>
        public Folder VaultFolder { get; set; }
        #endregion
    }
}
