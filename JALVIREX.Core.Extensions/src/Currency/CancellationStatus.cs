/*
 * Describes how a cancellation attempt ended, as a status code plus a resource message. The three
 * static properties build the common outcomes.
 */
namespace JALVIREX.Core.Extensions.Currency
{
    public class CancellationStatus
    {
        public StatusCode Code { get; internal set; }
        public string Message { get; internal set; }

        public CancellationStatus(string msg, StatusCode code)
        {
            this.Code = code;
            this.Message = msg;
        }

        /// <summary>
        /// Each access builds a new instance, so a caller that changes Code or Message through the
        /// internal setters does not change what later callers get.
        /// </summary>
        public static CancellationStatus OperationCompleted
        {
            get { return new CancellationStatus(Resource.CancellationStatusMsg_Completed, StatusCode.Completed); }
        }

        public static CancellationStatus OperationCancelled
        {
            get { return new CancellationStatus(Resource.CancellationStatusMsg_Cancelled, StatusCode.Cancelled); }
        }

        public static CancellationStatus CancellationTokenRegistrationFailed
        {
            get { return new CancellationStatus(Resource.CancellationStatusMsg_TokenRegistrationFailed, StatusCode.CancellationTokenRegistrationFailed); }
        }
    }
}
