namespace Autodesk.DataManagement.Client.Framework.Vault.Models.ExtensionHandlers
{
    /// <summary> What became of one reference: its status and, on failure, why. </summary>
    public class FileReferenceUpdateStatus
    {
        /// <summary> Updated and Failed are the names newer handlers use for Success and Failure. </summary>
        public enum UpdateStatus
        {
            Success,
            Failure,
            Updated = Success,
            Failed = Failure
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
