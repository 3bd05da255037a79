using System.Collections.Generic;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;

namespace Autodesk.DataManagement.Client.Framework.Vault.Results
{
    /// <summary>What became of one file of an acquisition.</summary>
    public partial class FileAcquisitionResult
    {
        public enum AcquisitionStatus
        {
            Success,
            Failure,
            // The statuses that the workspace sync reads: nothing to do, failed, refused by a restriction.
            NoOp,
            Error,
            Restricted,
            // The names later callers give the statuses.
            Successful = Success,
            Failed = Failure,
            Skipped = NoOp
        }

        public FileAcquisitionResult(FileIteration file, AcquisitionStatus status)
        {
            File = file;
            Status = status;
        }

        public FileIteration File { get; private set; }
        public AcquisitionStatus Status { get; private set; }
    }

    /// <summary>The results of FileManager.AcquireFilesAsync, one per file in order.</summary>
    public partial class AcquireFilesResults
    {
        public AcquireFilesResults(IEnumerable<FileAcquisitionResult> fileResults)
        {
            FileResults = new List<FileAcquisitionResult>(fileResults);
        }

        public IList<FileAcquisitionResult> FileResults { get; private set; }
    }
}
