using System.IO;
using Connectivity.Request.Runtime;

namespace Connectivity.Request.Common.Request.FileSystem
{
    /// <summary> Deletes a local file, read-only or not; the result is true once it is gone. </summary>
    public class DeleteLocalFile : RequestBase
    {
        private readonly string m_filePath;

        public DeleteLocalFile(string filePath)
        {
            m_filePath = filePath;
        }

        public bool Result { get; private set; }

        public override void Execute(RequestContext context)
        {
            if (System.IO.File.Exists(m_filePath))
            {
                System.IO.File.SetAttributes(m_filePath, FileAttributes.Normal);
                System.IO.File.Delete(m_filePath);
            }
            Result = !System.IO.File.Exists(m_filePath);
        }
    }
}
