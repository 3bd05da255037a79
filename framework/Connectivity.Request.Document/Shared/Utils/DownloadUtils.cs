/*
 * Downloads a version through the document service into the target's folder, where it lands under
 * its vault name, then renames it to the requested path if that differs. DownloadFile is a thin
 * pass-through that supplies the record's local path.
 */
using System.IO;
using Connectivity.Request.Document.Currency;
using Connectivity.Request.Runtime;
using Connectivity.Services.Document;

namespace Connectivity.Request.Document.Shared.Utils
{
    /// <summary> Downloads file versions from the document server to their local paths. </summary>
    public class DownloadUtils
    {
        private readonly RequestContext m_context;

        public DownloadUtils(RequestContext rContext)
        {
            m_context = rContext;
        }

        /// <summary> Writes the record's version to its local path, replacing a read-only copy there. </summary>
        public void DownloadFile(FileOperationRecord record, FileResolutionSettings settings)
        {
            DownloadFileVersion(record.FileVersion, record.LocalPath);
        }

        public void DownloadFileVersion(FileVersion fileVersion, string localPath)
        {
            string folder = Path.GetDirectoryName(localPath);
            // Creates the folder and any missing parents; it is a no-op when the folder already
            // exists.
            Directory.CreateDirectory(folder);
            string downloaded = Path.Combine(folder, fileVersion.Name);
            // Clears attributes on both the target and the name the service writes to, so
            // overwriting, deleting or moving a read-only leftover does not fail.
            foreach (string path in new[] { localPath, downloaded })
            {
                if (System.IO.File.Exists(path))
                    System.IO.File.SetAttributes(path, FileAttributes.Normal);
            }
            DocServices.Instance.DownloadFileVersion(fileVersion, folder, null);
            // The comparison ignores case, so "C:\W\part.ipt" and "c:\w\Part.ipt" count as equal
            // and nothing moves. For a target C:\W\copy.ipt and a version named part.ipt, the file
            // is written as C:\W\part.ipt and then moved.
            if (!string.Equals(downloaded, localPath, System.StringComparison.OrdinalIgnoreCase))
            {
                // File.Move without an overwrite flag throws if the destination exists, so an old
                // copy is removed first.
                if (System.IO.File.Exists(localPath))
                    System.IO.File.Delete(localPath);
                System.IO.File.Move(downloaded, localPath);
            }
        }
    }
}
