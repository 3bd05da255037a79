/*
 * Base for the services. Core returns FileOperationManager.Instance on each access.
 * CancelOperation wraps a contract token (null stays null), asks CancellableServiceManager to
 * cancel, and maps the core result back to the contract type.
 */
using JALVIREX.Core.Extensions.CurrencyConverters;
using JALVIREX.Service.Contracts;

namespace JALVIREX.Core.Extensions.Services
{
    public abstract class ServiceBase
    {
        public FileOperationManager Core
        {
            get { return FileOperationManager.Instance; }
        }
        public static OperationCancellationResult CancelOperation(OperationCancellationToken cancellationToken)
        {
            var coreOpResut = CancellableServiceManager.CancelExecution(cancellationToken != null? new JALVIREX.Core.Extensions.Currency.OperationCancellationToken(cancellationToken) : null);
            return new OperationCurrencyConverter().ToOperationCancellationResult(coreOpResut);
        }
    }
}
