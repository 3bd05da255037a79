using Connectivity.Request.Runtime;

namespace Connectivity.Request.Common.Internal.Utils
{
    /// <summary> Folder helpers of the requests, bound to the request context they run in. </summary>
    public class FolderUtils
    {
        private readonly RequestContext m_rContext;

        public FolderUtils(RequestContext rContext)
        {
            m_rContext = rContext;
        }
    }
}
