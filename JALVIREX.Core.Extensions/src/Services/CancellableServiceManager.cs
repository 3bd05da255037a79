/*
 * Runs a reference lookup synchronously with optional cancellation and reports every outcome as a
 * status on GetReferencesResults; the only exception thrown is for a missing converter. A supplied
 * token is registered with CancelOperationManager before the lookup and unregistered afterwards,
 * so CancelExecution can cancel the same token object while the lookup runs.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using JALVIREX.Core.Extensions.Currency;
using JALVIREX.Core.Extensions.CurrencyConverters;
using JALVIREX.Service.Contracts;
using OperationCancellationResult = JALVIREX.Core.Extensions.Currency.OperationCancellationResult;
using OperationCancellationToken = JALVIREX.Core.Extensions.Currency.OperationCancellationToken;

namespace JALVIREX.Core.Extensions.Services
{
    public class CancellableServiceManager
    {

        public static GetReferencesResults ExecuteGetReferences(string file, IDictionary<string, string> properties, OperationCancellationToken cancellationToken, bool goDeep, FileRefsCurrencyConverter fileRefsCurncyCnvrtr)
        {
            if (fileRefsCurncyCnvrtr == null)
                throw new ArgumentNullException("FileRefsCurrencyConverter");

            OperationCurrencyConverter operCurncyCnvrtr = new OperationCurrencyConverter();
            // The result starts with FileName set and status OperationCompleted, which is what the
            // caller receives when the lookup returns null.
            GetReferencesResults result = new GetReferencesResults();
            result.FileName = file;
            result.Status = operCurncyCnvrtr.ToCancellationStatus(Core.Extensions.Currency.CancellationStatus.OperationCompleted);
            // With no caller token, CancellationToken.None is used, so the lookup cannot be
            // cancelled.
            CancellationToken token = CancellationToken.None;

            if (cancellationToken != null)
            {
                // A failed registration returns before any work starts, and so before the
                // unregistration below.
                if (!CancelOperationManager.Instance.TryRegisterToken(cancellationToken))
                {
                    result.Status = operCurncyCnvrtr.ToCancellationStatus(Core.Extensions.Currency.CancellationStatus.CancellationTokenRegistrationFailed);
                    return result;
                }
                token = cancellationToken.Token;
            }

            try
            {
                var fileOperationRefs = FileOperationManager.Instance.References;
                // Result blocks until the task finishes and wraps task failures in an
                // AggregateException, which is why that exception is caught separately.
                var refsResult  = fileOperationRefs.GetReferences(file, properties, token, goDeep).Result;
                if (refsResult != null)
                {
                   
                    // The converter's output replaces the initial result object, so Status is set
                    // again afterwards.
                    result = fileRefsCurncyCnvrtr.ToGetReferencesResults(refsResult);
                    result.Status = operCurncyCnvrtr.ToCancellationStatus(Core.Extensions.Currency.CancellationStatus.OperationCompleted);

                }
            }
            catch (OperationCanceledException)
            {
                result.Status = operCurncyCnvrtr.ToCancellationStatus(Core.Extensions.Currency.CancellationStatus.OperationCancelled);
            }
            catch (AggregateException ex)
            {
                // The handler returns true for every inner exception, so none is rethrown; when
                // there are several, the status written last wins.
                ex.Handle((x) =>
                {
                    if (x is System.Threading.Tasks.TaskCanceledException)
                    {
                        result.Status = operCurncyCnvrtr.ToCancellationStatus(Core.Extensions.Currency.CancellationStatus.OperationCancelled);
                    }
                    else
                    {
                        result.Status = operCurncyCnvrtr.ToCancellationStatus(new Core.Extensions.Currency.CancellationStatus(x.ToString(), Core.Extensions.Currency.StatusCode.Failed));
                    }
                    return true;
                });
            }
            catch (Exception exp1)
            {
                result.Status = operCurncyCnvrtr.ToCancellationStatus(new Core.Extensions.Currency.CancellationStatus(exp1.ToString(), Core.Extensions.Currency.StatusCode.Failed));
            }

            // All exceptions are caught above, so every path that got past registration reaches
            // this unregistration, and the same cancellationToken object is used here.
            CancellationTokenSource cts = null;
            CancelOperationManager.Instance.TryUnRegisterToken(cancellationToken, out cts);

            return result;
        }

        /// <summary>
        /// Cancellation is delegated to CancelOperationManager and matched against the token
        /// registered by ExecuteGetReferences.
        /// </summary>
        public static OperationCancellationResult CancelExecution(OperationCancellationToken token)
        {
            return CancelOperationManager.Instance.CancelOperation(token);
        }
    }
}
