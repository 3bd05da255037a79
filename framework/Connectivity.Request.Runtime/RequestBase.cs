namespace Connectivity.Request.Runtime
{
    /// <summary>
    /// A request: one unit of work that an executor runs in a <see cref="RequestContext"/>; what
    /// it produces is read from the request afterwards.
    /// </summary>
    public abstract class RequestBase
    {
        public abstract void Execute(RequestContext context);
    }
}
