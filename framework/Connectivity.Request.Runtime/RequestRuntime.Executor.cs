namespace Connectivity.Request.Runtime
{
    public partial class RequestRuntime
    {
        /// <summary> A new executor for running requests. </summary>
        public RequestExecutor CreateExecutor()
        {
            return new RequestExecutor();
        }
    }
}
