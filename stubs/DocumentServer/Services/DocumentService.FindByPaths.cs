// Stand-in for the document server's document service: finding the latest versions of files by
// their full paths in the vault ("$/Folder/File.ipt").
using System;
using System.Linq;

namespace Autodesk.Connectivity.WebServices
{
    public partial class DocumentService
    {
        /// <summary>The latest version of the file at each path, null where no such file is.</summary>
        public File[] FindLatestFilesByPaths(string[] filePaths)
        {
            return Read((d, u) => filePaths.Select(path =>
            {
                int slash = (path ?? "").LastIndexOf('/');
                if (slash < 0)
                    return null;
                string folderPath = path.Substring(0, slash);
                string name = path.Substring(slash + 1);
                Folder folder = d.Folders.FirstOrDefault(f => string.Equals(f.FullName, folderPath, StringComparison.OrdinalIgnoreCase));
                if (folder == null)
                    return null;
                return LatestFiles(d).FirstOrDefault(f => f.FolderId == folder.Id && string.Equals(f.Name, name, StringComparison.OrdinalIgnoreCase));
            }).ToArray());
        }
    }
}
