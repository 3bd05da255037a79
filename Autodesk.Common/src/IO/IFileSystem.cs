/*
 * Gathers the file, directory and path operations that the directory helpers perform into one
 * interface, so each call reaches the disk through whichever implementation is supplied.
 */
using System.IO;

namespace Autodesk.Common.IO
{
    /// <summary>
    /// The file-system calls that <see cref="Implementation.Directory"/> makes (implemented by <see cref="FileSystem"/>).
    /// </summary>
    public interface IFileSystem
    {
        void DirectoryDelete(string path);
        bool DirectoryExists(string path);
        string[] DirectoryGetDirectories(string path);
        string[] DirectoryGetFiles(string path);
        void FileDelete(string path);
        string PathGetPathRoot(string path);
        string PathGetDirectoryName(string path);
        string PathCombine(string path1, string path2);
        bool IsPathRooted(string path);
        string GetFullPath(string path);
        string GetFileName(string path);
        void FileCopy(string source, string destination);
        FileAttributes FileGetAttributes(string path);
        void FileSetAttributes(string path, FileAttributes attributes);
        /// <summary>
        /// Directories have their own attribute getter and setter, apart from the file pair, though
        /// both pairs use the same FileAttributes flags.
        /// </summary>
        FileAttributes GetDirectoryAttributes(string path);
        void SetDirectoryAttribute(string path, FileAttributes attribute);
    }
}
