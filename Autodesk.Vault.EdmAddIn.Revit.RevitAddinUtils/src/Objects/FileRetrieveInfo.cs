namespace Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils.Objects
{
    using System;
    using System.Collections.Generic;
    using global::Connectivity.Services.Document;
    using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils;

    /// <summary>
    /// A class is used to record which file on Vault is retrieving and its target local path
    /// </summary>
    public class FileRetrieveInfo
    {
        /// <summary>
        /// Indicates the retrieve state of current file
        /// </summary>
        public enum RetrieveState
        {
            /// <summary>
            /// OK
            /// </summary>
            S_OK = 0,

            /// <summary>
            /// Error while download for open
            /// </summary>
            E_DownloadForOpen = 1,

            /// <summary>
            /// Error due to that the file is cloaked
            /// </summary>
            E_FileCloaked = 2
        };

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="depItem">the file which will be retrieved</param>
        /// <param name="vaultPath">vault path of the file</param>
        /// <param name="targetPathInfo">the target path info record the target path about the local file</param>
        /// <param name="isLatest">whether the file is latest.</param>
        public FileRetrieveInfo(FileVersion.Dependency depItem, string vaultPath, PathInfo targetPathInfo, bool isLatest)
        {
            // The retrieved file is the child of the dependency, and the dependency itself becomes
            // the first parent entry.
            this.FileVersion = depItem.Child;
            this.VaultPath = vaultPath;
            this.LinkType = depItem.LinkType;
            this.Islatest = isLatest;
            // Every entry starts in S_OK; retrieval code sets an error state later.
            this.State = RetrieveState.S_OK;
            this.TargetPathInfo = targetPathInfo;
            // A list rather than a single item, so one file reached through several dependencies
            // can record all of its parents.
            this.ParentDeps = new List<FileVersion.Dependency>() { depItem };
            // Auto-join defaults to true and is passed to the open call by FileOpener.
            this.IsAutoJoinElements = true;
        }

        /// <summary>
        /// The file version on Vault which will be retrieved.
        /// </summary>
        public FileVersion FileVersion { get; private set; }

        /// <summary>
        /// The file path on vault
        /// </summary>
        public String VaultPath { get; private set; }

        /// <summary>
        /// Whether create a RevitLink or just import the revit file
        /// </summary>
        public String LinkType { get; private set; }

        /// <summary>
        /// Whether is latest version
        /// </summary>
        public bool Islatest { get; private set; }

        /// <summary>
        /// The state after retrieve
        /// </summary>
        public RetrieveState State { get; set; }

        /// <summary>
        ///  The target path info
        /// </summary>
        public PathInfo TargetPathInfo { get; set; }

        /// <summary>
        /// The parent dependency items
        /// </summary>
        public List<FileVersion.Dependency> ParentDeps { get; private set; }

        /// <summary>
        /// whether the element should be auto joined
        /// </summary>
        public bool IsAutoJoinElements { get; set; }

        /// <summary>
        /// This class is for record the local path information.
        /// </summary>       
        public class PathInfo
        {
            /// <summary>
            /// Defaults take an optimistic view: accessible, downloadable, not opened, not
            /// workshared, not a Revit Server path, with a local copy matching the vault version as
            /// read-only.
            /// </summary>
            public PathInfo(string physicalPath, bool isMappingFolder)
            {
                this.PhysicalPath = physicalPath;
                this.IsMappingFolder = isMappingFolder;
                this.IsAccessible = true;
                this.IsOpened = false;
                this.IsWorkshared = false;
                this.IsRevitServerPath = false;
                this.IsDownloadPermit = true;
                this.LocaLFileState = VaultToLocalFileState.SameVersion_Readonly;
            }

            /// <summary>
            /// local physical path
            /// </summary>
            public string PhysicalPath { get; set; }

            /// <summary>
            /// whether the file physical path is under mapping folder in file system.
            /// </summary>
            public bool IsMappingFolder { get; set; }

            /// <summary>
            /// whether the file physical path is accessible 
            /// </summary>
            public bool IsAccessible { get; set; }

            /// <summary>
            /// whether the file physical path is opened in Revit
            /// </summary>
            public bool IsOpened { get; set; }

            /// <summary>
            /// whether the file physical path is workshared
            /// </summary>
            public bool IsWorkshared { get; set; }

            /// <summary>
            /// whether the file physical path is revit server path
            /// </summary>
            public bool IsRevitServerPath { get; set; }

            /// <summary>
            /// whether the file can be fully downloaded or not
            /// </summary>
            public bool IsDownloadPermit { get; set; }

            /// <summary>
            /// LcoalFile State compare to file on vault
            /// </summary>
            public VaultToLocalFileState LocaLFileState { get; set; }
        }
    }
}
