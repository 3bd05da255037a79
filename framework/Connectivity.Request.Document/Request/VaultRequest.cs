using Connectivity.Request.Runtime;

namespace Connectivity.Request.Vault
{
    /// <summary> A vault request (a request of the vault request library's namespace that the document requests hand back) whose outcome is read from <see cref="Result"/> once it has run. </summary>
    public abstract class VaultRequest<T> : RequestBase
    {
        public T Result { get; protected set; }
    }
}
