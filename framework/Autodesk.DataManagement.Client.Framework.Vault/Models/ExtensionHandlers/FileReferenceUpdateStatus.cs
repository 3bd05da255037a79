using Autodesk.DataManagement.Client.Framework.Vault.Currency.FileSystem;

namespace Autodesk.DataManagement.Client.Framework.Vault.Models.ExtensionHandlers
{
    /// <summary> What became of one reference: its status and, on failure, why. </summary>
    public class FileReferenceUpdateStatus
    {
        /// <summary>
        /// Updated/SUCCEEDED/Processed and Failed/FAILED are the names other handlers use for Success
        /// and Failure; a reference marked Unprocessed still counts as unprocessed.
        /// </summary>
        public enum UpdateStatus
        {
            Success,
            Failure,
            Unprocessed,
            Processed = Success,
            Updated = Success,
            Failed = Failure,
            SUCCEEDED = Success,
            FAILED = Failure
        }

        public FileReferenceUpdateStatus(UpdateStatus status, string message)
        {
            Status = status;
            Message = message;
        }

        public UpdateStatus Status { get; private set; }
        public string Message { get; private set; }

        /// <summary> The reference the result is for (null when the model holds no reference with its id). </summary>
        public FileReference Reference { get; internal set; }

        /// <summary> The name other handlers use for Message. </summary>
        public string ResultDescription
        {
            get { return Message; }
        }
    }
}
