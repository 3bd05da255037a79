/*
 * Error codes carried by BUUException, naming which vault, file, project or scan step failed.
 */
namespace BulkUpload
{
    public enum BUUExceptionCode
    {
        OpenFileFailed,
        CheckinFailed,
        UndoCheckoutFailed,
        /// <summary>
        /// DesignInfo also raises this for any failure while reading or creating the BUU XML file.
        /// </summary>
        GetFolderRootFailed,
        SignOutFailed,
        GetIPJNameFailed,
        CreateBUUXMLFailed,
        AddFileToVaultFailed,
        CheckoutFileFailed,
        DownloadFileFromVault,
        AutoloaderInUse,
        AddNoSearchPathProject,
        AddNoValidateSearchPathProject,
        AddUnaccessibleSearchPathProject,
        CanNotFindUserSourceFileToCopy,
        CancelOrBackFailWhenFileIsUsed,
        NoBUUFileInVault,
        NoDesignFileInVault,
        ProjectFileChanged,
        UpdateFolderNameFailed,
        GetFoldersFailed,
        InvFilesFoundByScanWithNoInvInstalled,
        /// <summary>
        /// Raised when building, replacing or checking in the project file fails.
        /// </summary>
        CreateOrUpdateVaultDesignFileFailure,
        UnKnownError,
        SetProjectFileError,
    }
}
