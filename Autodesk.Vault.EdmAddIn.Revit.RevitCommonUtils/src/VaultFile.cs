/*
 * Declares the Vault file contract and the two enums that its comparison methods return.
 * IVaultFile covers lookup by id, master id or local path, adding files, checking files in and
 * out, downloads, checksums and relationship queries. Upload identifiers of type ByteArray link
 * the steps: UploadExternalFile returns one, and AddUploadedFile and CheckinUploadedFile accept
 * one. GetVaultToLocalFileState and GetVaultFileMatchState report their results through
 * VaultToLocalFileState and VaultFileMatchState.
 */
namespace Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils
{
    using System;
    using System.Collections.Generic;

    using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
    using global::Connectivity.Services.Document;

    using ByteArray = Autodesk.Connectivity.WebServices.ByteArray;
    using FileClassification = Autodesk.Connectivity.WebServices.FileClassification;

    /// <summary>
    /// Unknown starts at 1, so Newer through SameCheckSum are 2 to 6.
    /// default(VaultToLocalFileState) is therefore 0, which matches no named member.
    /// </summary>
    public enum VaultToLocalFileState
    {
        Unknown = 1,

        Newer,

        Same,

        Older,

        Absent, 

        SameCheckSum,

        // The names the add-in utilities (021) give these states.
        NonExist = Absent,
        Overwritable = Older,
        /// <summary>
        /// Each alias shares the value of its target: Latest, VERSION_UTD and SameVersion_Readonly
        /// all equal Same (3). A switch cannot list two of them as separate cases, and ToString on
        /// the value 3 may return any of these names.
        /// </summary>
        Latest = Same,
        HasChanged = Newer,
        VERSION_UTD = Same,
        /// <summary>
        /// UPTODATE equals SameCheckSum (6), not Same (3), so it is distinct from Latest.
        /// </summary>
        UPTODATE = SameCheckSum,
        SameVersion_Readonly = Same,
        // States this version never reports.
        DoesNotMatch = 100,
        /// <summary>
        /// Conflict follows DoesNotMatch, so its value is 101.
        /// </summary>
        Conflict
    }

    /// <summary>
    /// Latest is 0, so an unassigned VaultFileMatchState field reads as Latest rather than
    /// NoMatched.
    /// </summary>
    public enum VaultFileMatchState
    {
        Latest,

        Historical,

        NoMatched
    }

    public interface IVaultFile
    {
        File GetVaultFileByLocalFilePath(string localFilePath);

        /// <summary>
        /// Takes the dependencies as a List, while the AddFile overloads take an array of
        /// FileVersion.Dependency.
        /// </summary>
        File SmartAddFile(string fileVaultPath, Folder parentFolder, string localFileOriginalPath, string localFilePath, string checkOutComment, string checkInComment, List<FileVersion.Dependency> dependFileVersions, BOMData bomData, FileClassification fileClass, bool hidden, bool keepOriginalReadWriteAttributes, bool isRootFile, bool excludeLinkedfiles, bool keepFileCheckedOut,ByteArray uploadIdentifier);

        File AddFile(Folder parentFolder,string localFilePath, string checkOutComment, string checkInComment, FileVersion.Dependency[] dependFileVersions, BOMData bomData, FileClassification fileClass, 
            bool hidden, bool keepOriginalReadWriteAttributes, ByteArray uploadIdentifier = null);

        /// <summary>
        /// Same as the previous overload, but it also takes an existing Vault File as its first
        /// argument.
        /// </summary>
        File AddFile(File orignalVaultFile, Folder parentFolder, string localFilePath, string checkOutComment, string checkInComment, FileVersion.Dependency[] dependFileVersions, BOMData bomData, FileClassification fileClass,
            bool hidden, bool keepOriginalReadWriteAttributes, ByteArray uploadIdentifier = null);

        File AddNewFile(Folder parentFolder, string localFilePath, string comment, FileVersion.Dependency[] dependFileVersions, BOMData bomData, FileClassification fileClass, bool hidden, ByteArray uploadIdentifier);

        /// <summary>
        /// When omitted, downloadPath defaults to null and allowSyncWithRemoteSite defaults to
        /// false.
        /// </summary>
        File CheckOutLastVersionFile(Folder parentFolder, File file, string machineName, string localSpec, string comment,
            string downloadPath = null, bool allowSyncWithRemoteSite = false);

        FileVersion CheckInFile(File file, string comment, bool keepCheckedOut,
            string fullPathFileName, FileVersion.Dependency[] fileVersionDependencies, string newName,
            BOMData bomData, bool incRevision, bool copyBOMForward,
            bool breakDwfLinks, ByteArray uploadIdentifier);

        FileVersion UndoCheckOut(File file, string downloadToFile);

        /// <summary>
        /// Settable, so it is state held on the implementing instance rather than an argument
        /// passed with each call.
        /// </summary>
        bool IgnoreCheckInMachineNameValidation { get; set; }

        DateTime GetCheckInUTCDateByLocalFilePath(string localFilePath);

        bool DownloadFileVersion(FileVersion fileVersion, string filePath);

        string DownloadFileVersionByDateBiased(FileVersion fileVersion, string rootFolderPath);

        string GetFileVersionUri(FileVersion fileVersion);

        void SetVizAttachmentStatus(FileVersion fileVersion, DesignVisualizationAttachmentStatus visualizationStatus);

        void AddDesignVisualizationFileAttachment(FileVersion fileVersion, FileVersion vizVersion);

        long GetVaultFileVersionChecksum(FileVersion fileVersion);

        VaultToLocalFileState GetVaultToLocalFileState(FileVersion fileVersion, string fileLocalDiskPath);

        bool IsCheckedOutByMe(File file, string checkOutPath = null);

        /// <summary>
        /// This overload receives no Vault File, unlike the next one, which compares against the
        /// file passed in.
        /// </summary>
        VaultFileMatchState GetVaultFileMatchState(string localFilePath, bool onlyCompareCheckSum);

        VaultFileMatchState GetVaultFileMatchState(string localFilePath, File vaultFile,
                                                   bool onlyCompareCheckSum);

        ByteArray UploadExternalFile(string revitServerModelUri);

        FileVersion AddUploadedFile(Folder parentFolder,
           string revitServerModelUri, string comment, FileVersion.Dependency[] dependFileVersions, BOMData bomData, FileClassification fileClass, bool hidden, ByteArray uploadIdentifier);

        FileVersion CheckinUploadedFile(File inFile, string comment, bool keepCheckedOut,
            FileVersion.Dependency[] dependFileVersions, BOMData bomData, bool copyBom, ByteArray uploadIdentifier, FileClassification fileClass, bool hidden);

        File GetFileById(long fileId);

        File GetLatestFileByMasterId(long masterId);

        List<File> GetLatestFilesByMasterIds(long[] masterIds);

        List<List<EntityRelationship>> GetLatestFileRelationships(
            List<FileVersion> initialSeletedFiles,
            FileAssociationTypeEnum parentAssociationType,
            bool parentRecurse,
            FileAssociationTypeEnum childAssociationType,
            bool childRecurse,
            bool includeRelatedDocuments,
            bool includeHidden,
            bool includeLinks,
            bool releasedBiased);

        /// <summary>
        /// Unlike the other members, it takes a Connection explicitly along with the file master
        /// ids.
        /// </summary>
        List<List<FileVersion.Path>> GetLatestAssociatedFilePaths(Connection vdfConn, long[] fileMasterIds,
            FileAssociationTypeEnum parentAssociationType,
            bool parentRecurse,
            FileAssociationTypeEnum childAssociationType,
            bool childRecurse,
            bool includeRelatedDocuments,
            bool includeHidden,
            bool releasedBiased);
    }
}
