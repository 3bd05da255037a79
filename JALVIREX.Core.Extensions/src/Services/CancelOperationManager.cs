/*
 * Keeps one process-wide table that maps operation ids to CancellationTokenSource objects, so a
 * running operation can be cancelled later by its id. TryRegisterToken must run first: it adds a
 * fresh source under the token's Id and hands that source's Token to the operation.
 * CancelOperation then removes the entry, cancels and disposes the source, and reports the outcome
 * as an OperationCancellationResult.
 */
using JALVIREX.Core.Extensions.Currency;
using System;
using System.Collections.Concurrent;
using System.Threading;

namespace JALVIREX.Core.Extensions.Services
{
    internal class CancelOperationManager
    {
        /// <summary>
        /// Lazy in its default mode creates the single instance only once, even when several
        /// threads ask for it at the same time.
        /// </summary>
        private static Lazy<CancelOperationManager> m_OperationManager 
            = new Lazy<CancelOperationManager>(()=> new CancelOperationManager());

        private ConcurrentDictionary<string, CancellationTokenSource> CancellationTokens { get; set; }

        private CancelOperationManager()
        {
            CancellationTokens = new ConcurrentDictionary<string, CancellationTokenSource>();
        }

        public static CancelOperationManager Instance
        {
            get
            {
                return m_OperationManager.Value;
            }
        }

        public bool TryRegisterToken(OperationCancellationToken operToken)
        {
            var cts = new CancellationTokenSource();
            // TryAdd fails when the Id is already registered; in that case the method returns
            // false and operToken.Token keeps its old value.
            if (CancellationTokens.TryAdd(operToken.Id, cts))
            {
                operToken.Token = cts.Token;
                return true;
            }

            return false;
        }

        public bool TryUnRegisterToken(OperationCancellationToken operToken, out CancellationTokenSource tokenSource)
        {
            tokenSource = null;
            // Removing the entry makes cancellation one-shot: a second CancelOperation with the
            // same Id finds nothing and reports InvalidToken.
            if (operToken == null || !CancellationTokens.TryRemove(operToken.Id, out tokenSource))
            {
                return false;
            }
            return true;
        }

        public OperationCancellationResult CancelOperation(OperationCancellationToken token)
        {
            CancellationStatusEnum status; string msg;

            try
            {
                CancellationTokenSource resultToken;
                if (!TryUnRegisterToken(token, out resultToken))
                {
                    status = CancellationStatusEnum.InvalidToken;
                    msg = Resource.CancelOperationMsg_InvalidToken;
                }
                else
                {
                    // Cancel runs the registered callbacks on this thread. If one of them throws,
                    // the catch below reports Failed, and the entry has already been removed.
                    resultToken.Cancel();
                    resultToken.Dispose();
                    status = CancellationStatusEnum.Success;
                    msg = Resource.CancelOperationMsg_Success;
                }
            }
            catch (Exception)
            {
                status = CancellationStatusEnum.Failed;
                msg = Resource.CancelOperationMsg_ExDuringCancellation;
            }

            return new OperationCancellationResult(status, msg);
        }
    }
}
