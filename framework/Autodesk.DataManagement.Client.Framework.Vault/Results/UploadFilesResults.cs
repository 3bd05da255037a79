using System;
using System.Collections.Generic;
using Autodesk.DataManagement.Client.Framework.Currency;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Restrictions;

namespace Autodesk.DataManagement.Client.Framework.Vault.Results
{
    /// <summary> What became of one file of an upload. </summary>
    public class FileUploadResult
    {
        public enum UploadStatus
        {
            Success,
            Skipped,
            Unsynchronized,
            Error
        }

        public FileUploadResult(FilePathAbsolute localPath, UploadStatus status, Autodesk.Connectivity.WebServices.File file = null,
            Exception exception = null, IEnumerable<FileUploadRestriction> restrictions = null)
        {
            LocalPath = localPath;
            Status = status;
            File = file;
            Exception = exception;
            Restrictions = new List<FileUploadRestriction>(restrictions ?? new FileUploadRestriction[0]);
        }

        public FilePathAbsolute LocalPath { get; private set; }

        public UploadStatus Status { get; private set; }

        /// <summary> The version checked in; null when none was. </summary>
        public Autodesk.Connectivity.WebServices.File File { get; private set; }

        /// <summary> What failed (status Error). </summary>
        public Exception Exception { get; private set; }

        /// <summary> Why the file was not checked in (status Unsynchronized). </summary>
        public IList<FileUploadRestriction> Restrictions { get; private set; }
    }

    /// <summary> The results of FileManager.UploadFiles, one per file in order. </summary>
    public class UploadFilesResults
    {
        public UploadFilesResults(IEnumerable<FileUploadResult> fileResults)
        {
            FileResults = new List<FileUploadResult>(fileResults);
        }

        public IList<FileUploadResult> FileResults { get; private set; }
    }
}
