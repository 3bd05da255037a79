/*
 * Pairs a string identifier with a CancellationToken that only code in this assembly can assign.
 */
using System.Threading;

namespace JALVIREX.Core.Extensions.Currency
{
    public class OperationCancellationToken
    {
        public string Id { get; private set; }
        public CancellationToken Token { get; internal set; }

        /// <summary>
        /// Copies just the Id, so Token stays default and never signals cancellation until
        /// assigned.
        /// </summary>
        public OperationCancellationToken(JALVIREX.Service.Contracts.OperationCancellationToken opToken) : this(opToken.Id) { }

        public OperationCancellationToken(string id)
        {
            this.Id = id;
        }
    }
}
