using System.IO;
using Connectivity.Request.Common.Internal.Utils;
using Connectivity.Request.Runtime;
using Connectivity.Services.Document;
using File = Connectivity.Services.Document.File;

namespace Connectivity.Explorer.Document
{
    public static partial class RequestWrapper
    {
        /// <summary> Points the file at its latest version (checked-in ones only when asked). </summary>
        public static void UpdateToLatestFileVersionRequestWrapper(File file, bool checkedInOnly)
        {
            FileVersion latest = GetLatestFileVersionRequestWrapper(file, checkedInOnly);
            if (latest != null)
                file.FileVersion = latest;
        }

        /// <summary> A new, empty folder of the given name under the temporary folder. </summary>
        public static DirectoryInfo GetTemporaryDirectoryRequestWrapper(string name)
        {
            return new FolderUtils(new RequestContext()).GetTemporaryDirectory(name);
        }
    }
}
