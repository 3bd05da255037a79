using Connectivity.Request.Runtime;

namespace Connectivity.Request.Common
{
    /// <summary> A request that the request executor runs. </summary>
    public interface IRequest
    {
        void Execute(RequestContext context);
    }

    /// <summary> Runs requests given by their <see cref="IRequest"/> contract. </summary>
    public static class RequestExecutorExtensions
    {
        public static void Execute(this RequestExecutor executor, IRequest request)
        {
            RequestBase requestBase = request as RequestBase;
            if (requestBase != null)
                executor.Execute(requestBase);
            else
                request.Execute(new RequestContext());
        }
    }
}
