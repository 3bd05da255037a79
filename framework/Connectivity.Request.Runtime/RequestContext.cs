namespace Connectivity.Request.Runtime
{
    /// <summary>
    /// The context a request runs in, handed to every handler the request reaches.
    /// </summary>
    public partial class RequestContext
    {
        public RequestContext()
        {
        }

        public RequestContext(object requestArgs)
        {
            RequestArgs = requestArgs;
        }

        /// <summary> The arguments of the running request (for document requests, the vault request arguments). </summary>
        public object RequestArgs { get; set; }
    }
}
