/*
 * Mirrors a folder tree into another by copying each file, then recursing into each subfolder.
 * Target folders are created as needed, and files already at the target are overwritten.
 */
using System.IO;

namespace Connectivity.Common
{
    public static partial class FileSystemRequest
    {
        /// <summary> Copies the folder's files and subfolders into the target folder, replacing files there. </summary>
        public static void CopyDirectory(DirectoryInfo source, DirectoryInfo target)
        {
            Directory.CreateDirectory(target.FullName);
            foreach (FileInfo file in source.GetFiles())
            {
                string targetFile = Path.Combine(target.FullName, file.Name);
                // An existing target file is made Normal first, because overwriting a read-only
                // file fails.
                if (System.IO.File.Exists(targetFile))
                    System.IO.File.SetAttributes(targetFile, FileAttributes.Normal);
                file.CopyTo(targetFile, true);
            }
            foreach (DirectoryInfo folder in source.GetDirectories())
                CopyDirectory(folder, new DirectoryInfo(Path.Combine(target.FullName, folder.Name)));
        }
    }
}
