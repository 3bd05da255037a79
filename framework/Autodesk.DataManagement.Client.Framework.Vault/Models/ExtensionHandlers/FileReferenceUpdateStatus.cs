namespace Autodesk.DataManagement.Client.Framework.Vault.Models.ExtensionHandlers
{
    /// <summary> What became of one reference: its status and, on failure, why. </summary>
    public class FileReferenceUpdateStatus
    {
        /// <summary> Updated/SUCCEEDED and Failed/FAILED are the names other handlers use for Success and Failure. </summary>
        public enum UpdateStatus
        {
            Success,
            Failure,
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
    }
}
