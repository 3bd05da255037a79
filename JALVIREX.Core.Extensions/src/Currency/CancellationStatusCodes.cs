/*
 * Declares cancellation outcomes and operation status codes; members take implicit values from
 * zero in the order written, so reordering renumbers them.
 */
using JALVIREX.Core.Extensions.CurrencyExtension;

namespace JALVIREX.Core.Extensions.Currency
{
    #region CancellationStatus
    public enum CancellationStatusEnum
    {
        InvalidToken,
        Failed,
        Success
    }

    public enum StatusCode
    {
        Completed,
        Cancelled,
        Failed,
        CancellationTokenRegistrationFailed
    }

    #endregion
}
