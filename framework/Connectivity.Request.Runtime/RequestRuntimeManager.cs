using Connectivity.Request.Runtime;

namespace Connectivity.Common
{
    /// <summary> The process's one request runtime and the executor its callers share. </summary>
    public class RequestRuntimeManager
    {
        private static readonly RequestRuntimeManager s_instance = new RequestRuntimeManager();

        private RequestRuntimeManager()
        {
            Runtime = new RequestRuntime();
            RequestExecutor = Runtime.CreateExecutor();
        }

        public static RequestRuntimeManager Instance
        {
            get { return s_instance; }
        }

        public RequestRuntime Runtime { get; private set; }

        public RequestExecutor RequestExecutor { get; private set; }
    }
}
