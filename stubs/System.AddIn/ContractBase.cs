// Stand-in for System.AddIn.Pipeline.ContractBase and ContractHandle of the .NET Framework's
// System.AddIn, which Mono lacks: lifetime tokens of a contract and the handle that holds one.
using System.AddIn.Contract;
using System.Collections.Generic;

namespace System.AddIn.Pipeline
{
    public class ContractBase : MarshalByRefObject, IContract
    {
        private readonly HashSet<int> _tokens = new HashSet<int>();
        private int _nextToken;

        public virtual IContract QueryContract(string contractIdentifier)
        {
            if (contractIdentifier == null)
                throw new ArgumentNullException(nameof(contractIdentifier));
            foreach (var type in GetType().GetInterfaces())
            {
                if (type.AssemblyQualifiedName == contractIdentifier || type.FullName == contractIdentifier)
                    return this;
            }
            return null;
        }

        public virtual int GetRemoteHashCode() => GetHashCode();

        public virtual bool RemoteEquals(IContract contract) => Equals(contract);

        public virtual string RemoteToString() => ToString();

        public int AcquireLifetimeToken()
        {
            lock (_tokens)
            {
                var token = ++_nextToken;
                _tokens.Add(token);
                return token;
            }
        }

        public void RevokeLifetimeToken(int token)
        {
            lock (_tokens)
            {
                if (!_tokens.Remove(token))
                    throw new InvalidOperationException("Unknown lifetime token.");
                if (_tokens.Count == 0)
                    OnFinalRevoke();
            }
        }

        protected virtual void OnFinalRevoke()
        {
        }

        public override object InitializeLifetimeService() => null;
    }

    public class ContractHandle : IDisposable
    {
        private int? _token;

        public ContractHandle(IContract contract)
        {
            Contract = contract ?? throw new ArgumentNullException(nameof(contract));
            _token = contract.AcquireLifetimeToken();
        }

        public IContract Contract { get; }

        public void Dispose()
        {
            if (_token.HasValue)
            {
                try { Contract.RevokeLifetimeToken(_token.Value); } catch (InvalidOperationException) { }
                _token = null;
            }
            // This handle has no finalizer, so one that is never disposed keeps its lifetime token
            // and the contract's final revoke never runs, while the library's ContractHandle
            // revokes its token in its finalizer.
            GC.SuppressFinalize(this);
        }
    }
}
