/*
 * An immutable pair of a CancellationStatusEnum and a message, built once for each cancel request
 * by CancelOperationManager.CancelOperation.
 */
namespace JALVIREX.Core.Extensions.Currency
{
    public class OperationCancellationResult
    {
        public CancellationStatusEnum Status { get; private set; }
        public string Message { get; private set; }

        public OperationCancellationResult(CancellationStatusEnum status, string message)
        {
            Status = status;
            Message = message;
        }
    }
}
