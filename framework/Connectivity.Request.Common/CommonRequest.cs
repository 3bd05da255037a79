using Connectivity.Request.Runtime;

namespace Connectivity.Request.Common
{
    /// <summary> A request that produces a result of type T, read from Result after it ran. </summary>
    public abstract class CommonRequest<T> : RequestBase, IRequest
    {
        public T Result { get; protected set; }
    }
}
