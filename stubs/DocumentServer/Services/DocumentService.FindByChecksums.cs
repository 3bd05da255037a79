// Stand-in for the document server's document service: finding the versions of files at vault
// paths by their content checksum and creation date (how a local copy is matched to the version
// it was downloaded as).
using System;
using System.Linq;

namespace Autodesk.Connectivity.WebServices
{
    public partial class DocumentService
    {
        /// <summary>
        /// For each path, the version of the file there with that checksum and creation date (to
        /// the second); a file with id -1 where none matches.
        /// </summary>
        public File[] FindFilesByDatesPathsAndChecksums(string[] paths, int[] checksums, DateTime[] createDates)
        {
            return Read((d, u) => paths.Select((path, i) =>
            {
                int slash = (path ?? "").LastIndexOf('/');
                Folder folder = slash < 0 ? null
                    : d.Folders.FirstOrDefault(f => string.Equals(f.FullName, path.Substring(0, slash), StringComparison.OrdinalIgnoreCase));
                string name = slash < 0 ? null : path.Substring(slash + 1);
                File match = folder == null ? null : d.Files.FirstOrDefault(f => f.FolderId == folder.Id
                    && string.Equals(f.Name, name, StringComparison.OrdinalIgnoreCase) && f.Cksum == checksums[i]
                    && Math.Abs((f.CreateDate.ToUniversalTime() - createDates[i].ToUniversalTime()).TotalSeconds) < 1);
                return match ?? new File { Id = -1, MasterId = -1 };
            }).ToArray());
        }
    }
}
