/*
 * Records one upload run and turns result codes into report text. The progress control creates one
 * UploadRequest per run. It appends a started activity and then a stopped or completed one, adds a
 * single store of the files whose paths were queued, and passes the request to the report writer.
 * The two static methods map each upload result and each viewing-file result to a localized
 * resource string.
 */
using System;
using System.Collections.Generic;
using DWFGenerator;

namespace BulkUpload.Upload
{
    /// <summary>
    /// One upload run: the files it handled with their results, and when it started, stopped and
    /// finished. The upload report is written from it.
    /// </summary>
    public class UploadRequest
    {
        /// <summary>
        /// Both lists start empty, so a run can add to them at once. The setters are private, so
        /// the list objects stay the same for the life of the request.
        /// </summary>
        public UploadRequest()
        {
            UploadRequestStore = new List<UploadRequestStore>();
            UploadActivities = new List<Activity>();
        }

        /// <summary>The files of the run with their results, one store per upload pass.</summary>
        public List<UploadRequestStore> UploadRequestStore { get; private set; }

        /// <summary>
        /// Activities with their times, in the order they were added. A run adds UploadStarted
        /// first and then either UploadStopped or UploadCompleted.
        /// </summary>
        public List<Activity> UploadActivities { get; private set; }

        /// <summary>The report text of an upload result.</summary>
        public static string UploadResultToString(FileUploadResult result)
        {
            // Several results share a text: both successful results read as upload complete, and
            // an identical file reads the same as one already in the vault. Any value not listed
            // falls to the unknown-error text.
            switch (result)
            {
                case FileUploadResult.UploadSuccessful:
                case FileUploadResult.CircuralUpdatedSuccessful:
                    return GeneralUtils.ResourceUtil.GetString("IDS_REPORT_UPLOAD_COMPLETE");
                case FileUploadResult.FileIdentical:
                case FileUploadResult.AlreadyInVault:
                    return GeneralUtils.ResourceUtil.GetString("IDS_IVCAlreadyInVault");
                case FileUploadResult.ServerError:
                    return GeneralUtils.ResourceUtil.GetString("IDS_IVCServerError");
                case FileUploadResult.VaultVersionConflict:
                    return GeneralUtils.ResourceUtil.GetString("IDS_IVCVaultVersionConflict");
                case FileUploadResult.ChildCannotCheckIn:
                    return GeneralUtils.ResourceUtil.GetString("IDS_IVCVaultChildUnresolved");
                case FileUploadResult.FileNotFoundError:
                    return GeneralUtils.ResourceUtil.GetString("IDS_FILENOTFOUND");
                case FileUploadResult.GenericError:
                    return GeneralUtils.ResourceUtil.GetString("IDS_GENERIC_ERROR");
                default:
                    return GeneralUtils.ResourceUtil.GetString("IDS_IVCUnknownError");
            }
        }

        /// <summary>The report text of a viewing-file (DWF) creation result.</summary>
        public static string DWFCreatingResultToString(DWFGeneratorStatusEnum status)
        {
            // UNSUPPORTED_PART and NoInstalledApplication both read as an unsupported file type.
            // Any status not listed gets the unknown-error text.
            switch (status)
            {
                case DWFGeneratorStatusEnum.Success:
                    return GeneralUtils.ResourceUtil.GetString("IDS_DWFCREATE_STATUS_SUCCESS");
                case DWFGeneratorStatusEnum.UNSUPPORTED_PART:
                case DWFGeneratorStatusEnum.NoInstalledApplication:
                    return GeneralUtils.ResourceUtil.GetString("IDS_DWFCREATE_STATUS_FILETYPENOTSUPPORT");
                case DWFGeneratorStatusEnum.NoLayoutPresent:
                    return GeneralUtils.ResourceUtil.GetString("IDS_DWFCREATE_STATUS_LAYOUTNOTINITIALIZED");
                case DWFGeneratorStatusEnum.FAILED_IO_CANT_READ_SOURCE:
                    return GeneralUtils.ResourceUtil.GetString("IDS_DWFCREATE_STATUS_SRCFILENOTFOUND");
                default:
                    return GeneralUtils.ResourceUtil.GetString("IDS_DWFCREATE_STATUS_UNKNOWNERROR");
            }
        }
    }

    /// <summary>What the upload reports about one file as it handles it.</summary>
    public class UploadFileInfo : EventArgs
    {
        public string FileName { get; set; }

        public string UploadLocation { get; set; }

        public FileUploadResult Result { get; set; }

        /// <summary>
        /// The progress list uses this path as the key that finds the file's row, so repeated
        /// reports for one file update the same row.
        /// </summary>
        public string FullPath { get; set; }
    }
}
