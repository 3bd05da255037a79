using System.IO;
using Connectivity.Request.Runtime;

namespace Connectivity.Request.Common.Request.ResolveHelper
{
    /// <summary>
    /// Whether a local file is a helper that file resolution leaves beside the files it works on
    /// (a temporary copy whose name begins with '~'), rather than a document of its own.
    /// </summary>
    public class IsResolveHelperFile : RequestBase
    {
        private readonly string m_filePath;

        public IsResolveHelperFile(string filePath)
        {
            m_filePath = filePath;
        }

        public bool Result { get; private set; }

        public override void Execute(RequestContext context)
        {
            string name = Path.GetFileName(m_filePath ?? string.Empty);
            Result = name.StartsWith("~");
        }
    }
}
