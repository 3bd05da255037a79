using Connectivity.Request.Runtime;

namespace Connectivity.Request.Common.Internal.Utils
{
    /// <summary> File helpers of the requests, bound to the request context they run in. </summary>
    public class FileUtils
    {
        private readonly RequestContext m_rContext;

        public FileUtils(RequestContext rContext)
        {
            m_rContext = rContext;
        }
    }
}
