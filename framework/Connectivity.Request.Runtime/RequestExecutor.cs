namespace Connectivity.Request.Runtime
{
    /// <summary> Runs requests, each in a context of its own. </summary>
    public class RequestExecutor
    {
        public void Execute(RequestBase request)
        {
            request.Execute(new RequestContext());
        }
    }
}
