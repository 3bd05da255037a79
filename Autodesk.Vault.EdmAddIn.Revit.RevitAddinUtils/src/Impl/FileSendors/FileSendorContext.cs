namespace Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils.Impl.FileSendors
{
    #region Using Directives

    using global::Connectivity.Services.Document;
    using System.Collections.Generic;

    #endregion

    #region Implementation
    /// <summary>
    /// File sendor context
    /// </summary>
    public class FileSendorContext
    {
        public FileSendorContext(Folder vaultFolder, string localFilePath, List<FileVersion.Dependency> dependencies)
        {
            this.VaultFolder = vaultFolder;
            this.LocalFilePath = localFilePath;

            // A null dependency list becomes empty so later code can add to and enumerate it
            // without null checks.
            this.Dependencies = dependencies ?? new List<FileVersion.Dependency>();

            // This property only stores the manual added nondrawing reference file.
            this.OrignalDependencies = new List<FileVersion.Dependency>();
            // The vault file is unknown at construction and must be set before UpdatedFileSendor
            // uses it.
            this.VaultFile = null;
            this.IsNewFile = false;
        }

        /// <summary>
        /// Vault folder
        /// </summary>
        public Folder VaultFolder { get; set; }

        /// <summary>
        /// Local file path
        /// </summary>
        public string LocalFilePath { get; set; }

        /// <summary>
        /// Dependencies
        /// </summary>
        public List<FileVersion.Dependency> Dependencies { get; set; }

        /// <summary>
        /// Orignal dependencies
        /// </summary>
        public List<FileVersion.Dependency> OrignalDependencies { get; set; }

        /// <summary>
        /// Vault file
        /// </summary>
        public File VaultFile { get; set; }

        /// <summary>
        /// Is new file
        /// </summary>
        public bool IsNewFile { get; set; }
    }

    #endregion Implementation
}
