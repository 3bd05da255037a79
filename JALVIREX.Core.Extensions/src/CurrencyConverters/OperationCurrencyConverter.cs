/*
 * Maps cancellation tokens, results and statuses from the Currency namespace to the
 * Service.Contracts types, with no exception conversion involved.
 */
using System;
using System.Linq.Expressions;
using F = JALVIREX.Core.Extensions.Currency;
using S = JALVIREX.Service.Contracts;

namespace JALVIREX.Core.Extensions.CurrencyConverters
{
    public class OperationCurrencyConverter
    {
        #region Convert Method

        /// <summary>
        /// Only the Id is copied to the contract token.
        /// </summary>
        public S.OperationCancellationToken ToOperationCancellationToken(F.OperationCancellationToken token)
        {
            return new S.OperationCancellationToken()
            {
                Id = token.Id
            };
        }

        /// <summary>
        /// Status is cast by underlying value, as is Code below, so each pair of enums must keep
        /// matching numeric values; a number with no member passes through unchecked.
        /// </summary>
        public S.OperationCancellationResult ToOperationCancellationResult(F.OperationCancellationResult result)
        {
            return new S.OperationCancellationResult()
            {
                Status = (S.CancellationStatusEnum)result.Status,
                Message = result.Message
            };
        }

        public S.CancellationStatus ToCancellationStatus(F.CancellationStatus status)
        {
            return new S.CancellationStatus()
            {
                Message = status.Message,
                Code = (S.StatusCode)status.Code
            };
        }
        #endregion
    }
}
