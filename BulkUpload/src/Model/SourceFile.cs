/*
 * Wraps one file found for upload and tracks its scan and upload state. The constructor captures a
 * FileInfo only if the path exists at that moment; otherwise size and time getters log an error
 * and return 0 or DateTime.MinValue. FullPath is rebuilt from ParentFolder whenever one is set,
 * while OldFullPath keeps the on-disk path captured at construction. Several members read or
 * change shared application state rather than fields: IsScanned uses DataCenter.ProcessedFiles,
 * DuplicateFiles fills FindDuplicateCommand's table, and the status methods read DataCenter
 * dependency data, with GetFileStatusString also pruning it.
 */
using System;
using System.IO;
using System.Collections.Generic;

using BulkUpload.Forms;
using BulkUpload.Upload;
using BulkUpload.BApp;


namespace BulkUpload.Model
{
    public class SourceFile
    {
        /// <summary>
        /// Type starts as EnumTypeUnknown; the predicates below group these values into differing
        /// sets, so adding a value means checking each of them.
        /// </summary>
        public enum DocumentType
        {
            EnumTypeUnknown,
            EnumTypeInventorAssembly,
            EnumTypeInventorPresentation,
            EnumTypeInventorDrawing,
            EnumTypeInventorPart,
            EnumTypeInventorProject,
            EnumTypeEverestDwg,
            EnumTypeNormalDwg,
            EnumTypeACADDWT,
            EnumTypeACADDWS,
            EnumTypeACADDXF,
            EnumTypeACADDGN,
            EnumTypeDWFATTACHMENT,
        }

        public enum FactoryType
        {
            None,
            PartFactoryObject,
            PartMemeberObject,
            AssemblyFactoryObject,
            AssemblyMemberObject,
        }

        /// <summary>
        /// File.Exists is false for missing paths and for directories, so both take the path-only
        /// branch.
        /// </summary>
        public SourceFile(string strFullPath)
        {
            ArchiveStatus = ArchiveStatus.Unknown;
            FileFactoryType = FactoryType.None;
            IsSubstitute = false;
            Id = -1;
            FileUploadResult = FileUploadResult.UnknownResult;

            // FileInfo.FullName resolves a relative input against the current directory, so
            // m_fullPath can differ from strFullPath.
            if (File.Exists(strFullPath))
            {
                m_fileInfo = new FileInfo(strFullPath);
                m_fullPath = m_fileInfo.FullName;
                Name = m_fileInfo.Name;
            }
            else
            {
                // The path is kept as given; Extension and OldFullPath then return empty strings.
                m_fileInfo = null;
                m_fullPath = strFullPath;
                Name = Path.GetFileName(m_fullPath);
            }
            IsForUpload = true;
            Type = DocumentType.EnumTypeUnknown;
        }

        public FactoryType FileFactoryType { get; set; }

        public bool IsSubstitute { get; set; }

        public string Name { get; private set; }

        /// <summary>
        /// FileInfo caches its data on first access, so this may not reflect later changes on disk,
        /// and Length throws if the file is gone by then.
        /// </summary>
        public long Size
        {
            get
            {
                if (null == m_fileInfo)
                {
                    // Logs and returns 0 instead of throwing, so a total size silently omits
                    // missing files.
                    BApplication.Instance.LogFile.Log("Getting file size from non-existed file", Logger.LogLevel.Error);
                    return 0;
                }
                return m_fileInfo.Length;
            }
        }

        public DateTime CreationTime
        {
            get
            {
                if (null == m_fileInfo)
                {
                    BApplication.Instance.LogFile.Log("Getting creation time from non-existed file", Logger.LogLevel.Error);
                    // DateTime.MinValue stands for "no file"; the other two time getters use the
                    // same value.
                    return DateTime.MinValue;
                }
                return m_fileInfo.CreationTime;
            }
        }

        public DateTime LastWriteTime
        {
            get
            {
                if (null == m_fileInfo)
                {
                    BApplication.Instance.LogFile.Log("Getting Last write time from non-existed file", Logger.LogLevel.Error);
                    return DateTime.MinValue;
                }
                return m_fileInfo.LastWriteTime;
            }
        }

        public DateTime LastAccessTime
        {
            get
            {
                if (null == m_fileInfo)
                {
                    BApplication.Instance.LogFile.Log("Getting last access time from non-existed file", Logger.LogLevel.Error);
                    return DateTime.MinValue;
                }
                return m_fileInfo.LastAccessTime;
            }
        }

        /// <summary>
        /// Set only by GetVaultMappingPath; it stays null until then, or when the parent lies
        /// outside the temp path.
        /// </summary>
        public string VaultMappingPath { get; private set; }

        /// <summary>
        /// file's upload status
        /// </summary>
        public FileUploadResult FileUploadResult { get; set; }

        public long Id { get; set; }

        /// <summary>
        /// <note>It may be null!</note>
        /// </summary>
        public SourceFolder ParentFolder { get; set; }

        /// <summary>
        /// new folder that must be created before uploading
        /// </summary>
        public SourceFolder NewParent { get; set; }

        public DocumentType Type { get; set; }

        /// <summary>
        /// Reference Revision ID
        /// </summary>
        public string RevisionId { get; set; }

        public string InternalName { get; set; }

        /// <summary>
        /// Appends Name directly with no separator, so the parent's FullPath must end with one, as
        /// RootFolder.FullPath does; e.g. parent C:\ and a.ipt give C:\a.ipt.
        /// </summary>
        public string FullPath
        {
            get
            {
                if (ParentFolder == null)
                {
                    return m_fullPath;
                }
                else
                {
                    return ParentFolder.FullPath + Name;
                }
            }
        }

        /// <summary>
        /// Unlike FullPath, this ignores ParentFolder and reports where the file was found on disk.
        /// </summary>
        public string OldFullPath
        {
            get
            {
                if (m_fileInfo == null)
                {
                    return string.Empty;
                }
                return m_fileInfo.FullName;
            }
        }

        /// <summary>
        /// FileInfo.Extension includes the leading dot, e.g. ".ipt".
        /// </summary>
        public string Extension
        {
            get
            {
                if (null == m_fileInfo)
                {
                    return string.Empty;
                }
                return m_fileInfo.Extension;
            }
        }

        /// <summary>
        /// used to monitor whether the file is processed or not
        /// </summary>
        public bool IsScanned
        {
            // SourceFile does not override Equals, so membership is by reference: two objects for
            // the same path are tracked separately.
            get { return BApplication.Instance.DataCenter.ProcessedFiles.Contains(this); }

            set
            {
                if (value)
                {
                    BApplication.Instance.DataCenter.ProcessedFiles.Add(this);
                }
                else
                {
                    BApplication.Instance.DataCenter.ProcessedFiles.Remove(this);
                }
            }
        }

        /// <summary>
        /// used to monitor whether the file is public or not
        /// </summary>
        public bool IsUploaded { get; set; }

        /// <summary>
        /// used to monitor whether the file will be public or not
        /// </summary>
        public bool IsForUpload { get; set; }

        /// <remarks>
        /// ArchiveStatus appropriately defines whether or not files has been set for archiving
        /// </remarks>
        public bool IsArchived
        {
            get
            {
                // Only the Archived value of ArchiveStatus counts; the constructor starts at
                // Unknown.
                return (ArchiveStatus == ArchiveStatus.Archived);
            }
        }

        public ArchiveStatus ArchiveStatus { get; set; }

        // Inventor files only include dwg and normal inventor file types
        //
        public bool IsInventorFile
        {
            get
            {
                // EverestDwg counts as Inventor 2D, but NormalDwg and the AutoCAD formats are not
                // Inventor files.
                return (DocumentType.EnumTypeInventorProject == Type || IsInventor2DFile || IsInventor3DFile);
            }
        }

        public bool IsInventor2DFile
        {
            get
            {
                return (DocumentType.EnumTypeInventorDrawing == Type || DocumentType.EnumTypeEverestDwg == Type);
            }
        }

        private bool IsInventor3DFile
        {
            get
            {
                return (DocumentType.EnumTypeInventorAssembly == Type || DocumentType.EnumTypeInventorPart == Type || DocumentType.EnumTypeInventorPresentation == Type);
            }
        }

        public bool SupportDWFPublish
        {
            get
            {
                // Differs from CanHaveDependencies only in leaving out DGN; project, DWT, DWS, DWF
                // attachment and unknown types are in neither set.
                return (DocumentType.EnumTypeInventorPart == Type || DocumentType.EnumTypeInventorAssembly == Type
                        || DocumentType.EnumTypeInventorDrawing == Type || DocumentType.EnumTypeInventorPresentation == Type
                        || DocumentType.EnumTypeEverestDwg == Type
                        || DocumentType.EnumTypeNormalDwg == Type
                        || DocumentType.EnumTypeACADDXF == Type);
            }
        }

        public ICollection<SourceFile> DuplicateFiles
        {
            get
            {
                // The lookup must yield a FindDuplicateCommand, because the result of the as-cast
                // is dereferenced without a null check.
                var dupTable = (CommandMgr.Instance.LookupCommand(typeof(FindDuplicateCommand)) as FindDuplicateCommand).DuplicateFileTable;
                if (dupTable != null)
                {
                    HashSet<SourceFile> dupFiles;
                    // Even this getter changes shared state: a file with no entry gets a
                    // one-member set holding itself, stored in the table.
                    if (!dupTable.TryGetValue(this, out dupFiles))
                    {
                        dupFiles = new HashSet<SourceFile>() { this };
                        dupTable[this] = dupFiles;
                    }
                    return dupFiles;
                }
                return null;
            }
        }

        public bool HasDuplicate
        {
            get
            {
                var dfs = DuplicateFiles;
                // A set holding only this file means no duplicate; e.g. {this} gives false and
                // {this, other} gives true.
                return (dfs != null && dfs.Count > 1 && dfs.Contains(this));
            }
        }

        public bool IsScanSuccessful
        {
            get
            {
                // Unlike GetFileStatusString, the dependency data is dereferenced without a null
                // check, so it must exist for this file.
                return (BApplication.Instance.DataCenter.GetDependencyData(this).ScanStatus == CADDependencyData.ScanStatusType.enumSucessfullyScanned);
            }
        }

        // full path of file, for file access, no "/" at the end
        private readonly string m_fullPath = string.Empty;

        private readonly FileInfo m_fileInfo;

        /// <summary>
        /// Project, template, sheet set, DWF attachment and unknown types return false.
        /// </summary>
        public bool CanHaveDependencies()
        {
            switch (Type)
            {
                case SourceFile.DocumentType.EnumTypeInventorAssembly:
                case SourceFile.DocumentType.EnumTypeInventorPresentation:
                case SourceFile.DocumentType.EnumTypeInventorDrawing:
                case SourceFile.DocumentType.EnumTypeInventorPart:
                case SourceFile.DocumentType.EnumTypeEverestDwg:
                case SourceFile.DocumentType.EnumTypeNormalDwg:
                case SourceFile.DocumentType.EnumTypeACADDXF:
                case SourceFile.DocumentType.EnumTypeACADDGN:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Get the path used to map the temp folder in apprentice server
        /// </summary>
        /// <param name="tempPath">Temp path</param>
        /// <remarks>
        /// like: $/a/b/
        /// </remarks>
        public void GetVaultMappingPath(string tempPath)
        {
            // ParentFolder must be set. StartsWith here is case-sensitive, so a temp path
            // differing only in case counts as outside. Example: tempPath C:\tmp and parent
            // C:\tmp\a\b\ leave \a\b\, giving $\a\b\x.ipt and then $/a/b/x.ipt.
            string strRelativePath;
            if (ParentFolder.FullPath.StartsWith(tempPath))
            {
                // Keeps everything after the temp prefix; a tempPath ending in a separator drops
                // the leading slash, giving $a/b/x.ipt.
                strRelativePath = ParentFolder.FullPath.Substring(tempPath.Length, ParentFolder.FullPath.Length - tempPath.Length);
            }
            else
            {
                //isn't in temp folder(may copy failed), so don't need to set vault mapping path.
                return;
            }
            // An early return leaves any value from an earlier call in place.
            VaultMappingPath = "$" + strRelativePath + this.Name;
            VaultMappingPath = VaultMappingPath.Replace("\\", "/");
        }

        /// <summary>
        /// Archived files short-circuit. Otherwise, with no duplicate only the file status is
        /// shown; a successful open shows just the duplicate text; any other status is joined as
        /// "status/duplicated".
        /// </summary>
        public string GetScanStatusString()
        {
            if (IsArchived)
            {
                return GeneralUtils.ResourceUtil.GetString("IDS_FILESTATUS_ARCHIVED");
            }

            string retFileStatus = GetFileStatusString();
            string retDuplicateStatus = GetDuplicateStatusString();

            if (string.IsNullOrEmpty(retDuplicateStatus))
            {
                return retFileStatus;
            }
            // Compares against the localized text that GetFileStatusString returns for a
            // successful scan.
            if (retFileStatus == GeneralUtils.ResourceUtil.GetString("IDS_OPENED_SUCCESSFULLY"))
            {
                return retDuplicateStatus;
            }
            return retFileStatus + "/" + retDuplicateStatus;
        }

        public string GetDuplicateStatusString()
        {
            if (!this.HasDuplicate)
            {
                return string.Empty;
            }
            return GeneralUtils.ResourceUtil.GetString("IDS_FILESTATUS_DUPLICATED");
        }

        /// <summary>
        /// Null dependency data yields an empty string. Through the final else, this only handles
        /// enumUnscanned, which reads as not validated.
        /// </summary>
        public string GetFileStatusString()
        {
            if (IsArchived)
            {
                return GeneralUtils.ResourceUtil.GetString("IDS_FILESTATUS_ARCHIVED");
            }

            var badDependencyData = BApplication.Instance.DataCenter.GetDependencyData(this);
            var retFileStatus = string.Empty;
            if (badDependencyData == null)
            {
                return retFileStatus;
            }

            // Any status other than unscanned, success or issues-in-children is treated as a
            // failure.
            if (CADDependencyData.ScanStatusType.enumUnscanned != badDependencyData.ScanStatus
                        && CADDependencyData.ScanStatusType.enumSucessfullyScanned != badDependencyData.ScanStatus
                        && CADDependencyData.ScanStatusType.enumIssuesInChildren != badDependencyData.ScanStatus)
            {
                // A failure status outside these five leaves the text empty but still reaches the
                // removal below.
                if (CADDependencyData.ScanStatusType.enumMissingReference == badDependencyData.ScanStatus)
                {
                    retFileStatus = GeneralUtils.ResourceUtil.GetString("IDS_FILE_RESOLVE_MISSING");
                }
                else if (CADDependencyData.ScanStatusType.enumInternalError == badDependencyData.ScanStatus)
                {
                    retFileStatus = GeneralUtils.ResourceUtil.GetString("IDS_FILESTATUS_INTERNALOPENERROR");
                }
                else if (CADDependencyData.ScanStatusType.enumFailedToOpen == badDependencyData.ScanStatus)
                {
                    retFileStatus = GeneralUtils.ResourceUtil.GetString("IDS_FILESTATUS_FAILEDTOOPEN");
                }
                else if (CADDependencyData.ScanStatusType.enumVersionNotSupported == badDependencyData.ScanStatus)
                {
                    retFileStatus = GeneralUtils.ResourceUtil.GetString("IDS_FILESTATUS_VERSIONNOTSUPPORTED");
                }
                else if (CADDependencyData.ScanStatusType.enumUnproductionVersion == badDependencyData.ScanStatus)
                {
                    retFileStatus = GeneralUtils.ResourceUtil.GetString("IDS_FILESTATUS_UNPRODUCTIONVERSION");
                }

                // Calling this, even just for display, drops a failed file's parent-to-child
                // dependency entry from the shared data.
                if (badDependencyData.Dependencies.ParentFileToChildDependencies.ContainsKey(this))
                {
                    badDependencyData.Dependencies.ParentFileToChildDependencies.Remove(this);
                }
            }
            else if (CADDependencyData.ScanStatusType.enumIssuesInChildren == badDependencyData.ScanStatus)
            {
                retFileStatus = GeneralUtils.ResourceUtil.GetString("IDS_FILE_RESOLVE_ISSUEINCHILDREN");
            }
            else if (CADDependencyData.ScanStatusType.enumSucessfullyScanned == badDependencyData.ScanStatus)
            {
                retFileStatus = GeneralUtils.ResourceUtil.GetString("IDS_OPENED_SUCCESSFULLY");
            }
            else
            {
                retFileStatus = GeneralUtils.ResourceUtil.GetString("IDS_FILESTATUS_NOTVALIDATED");
            }
            return retFileStatus;
        }
    }
}
