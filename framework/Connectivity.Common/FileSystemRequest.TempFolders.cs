using System.IO;

namespace Connectivity.Common
{
    public static partial class FileSystemRequest
    {
        /// <summary> A new folder of that name under the user's temporary folder. </summary>
        public static DirectoryInfo GetTemporaryDirectory(string name)
        {
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), name));
        }

        /// <summary> Deletes the folder and all it holds, read-only files included. </summary>
        public static void DeleteLocalDirectory(DirectoryInfo directory)
        {
            directory.Refresh();
            if (!directory.Exists)
                return;
            foreach (FileInfo file in directory.GetFiles("*", SearchOption.AllDirectories))
                file.Attributes = FileAttributes.Normal;
            directory.Delete(true);
        }
    }
}
