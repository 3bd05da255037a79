using System.IO;
using Connectivity.Request.Runtime;

namespace Connectivity.Request.Document.Internal.Services
{
    /// <summary>
    /// The local folder that mirrors a vault folder under a local root: the vault path's virtual
    /// root ("$") stands for the local root.
    /// </summary>
    public class LocalPathFromVirtualPath : RequestBase
    {
        private readonly string m_virtualPath;
        private readonly string m_virtualRoot;
        private readonly string m_localRoot;

        public LocalPathFromVirtualPath(string virtualPath, string virtualRoot, string localRoot)
        {
            m_virtualPath = virtualPath;
            m_virtualRoot = virtualRoot;
            m_localRoot = localRoot;
        }

        public string Result { get; private set; }

        public override void Execute(RequestContext context)
        {
            string relative = m_virtualPath.Substring(m_virtualRoot.Length).TrimStart('/', '\\');
            Result = Path.Combine(m_localRoot, relative.Replace('/', Path.DirectorySeparatorChar));
        }
    }
}
