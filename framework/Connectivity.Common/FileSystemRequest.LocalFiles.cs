/*
 * Thin wrappers over System.IO for creating a folder, setting a file's attributes and copying one
 * file.
 */
using System.IO;

namespace Connectivity.Common
{
    public static partial class FileSystemRequest
    {
        public static DirectoryInfo CreateLocalDirectory(string directory)
        {
            return Directory.CreateDirectory(directory);
        }

        public static void SetFileAttributes(string filePath, FileAttributes attributes)
        {
            File.SetAttributes(filePath, attributes);
        }

        /// <summary>
        /// With overwrite false, an existing destination makes File.Copy throw.
        /// </summary>
        public static void CopyLocalFile(string sourceFilePath, string destinationFilePath, bool overwrite)
        {
            File.Copy(sourceFilePath, destinationFilePath, overwrite);
        }
    }
}
