using System;
using System.Collections.Generic;
using System.IO;

namespace Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils
{
    /// <summary>
    /// This interface provides methods to access file system.
    /// </summary>
    public interface IFileSystem
    {
        /// <summary>
        /// Creates a temporary folder in %temp%
        /// </summary>
        /// <returns>Directory info of the temp folder created</returns>
        System.IO.DirectoryInfo CreateTempFolder();

        /// <summary>
        /// Deletes the specified directory and any subdirectories and files in the directory.
        /// </summary>
        /// <param name="directoryInfo">Directory info on the path that you want to delete</param>
        /// <param name="throwException">if true, an exception is thrown if the directory cannot be deleted</param>
        void DeleteTempFolder(System.IO.DirectoryInfo directoryInfo, bool throwException);

        /// <summary>
        /// Creates a text file for writing UTF-8 encoded text.
        /// </summary>
        /// <param name="filePath">The file to be created</param>
        /// <returns>A StreamWriter that writes to a new text file at the specified path</returns>
        StreamWriter CreateTextFile(string filePath);

        /// <summary>
        /// Determines whether the file referenced by localFilePath exists.
        /// </summary>
        /// <param name="localFilePath">The file to check</param>
        /// <returns>True if the caller has the required permissions and path contains the name of an existing file; otherwise, false.</returns>
        bool FileExists(string localFilePath);

        /// <summary>
        /// Determines whether the given path refers to an existing directory on disk.
        /// </summary>
        /// <param name="localFolderPath">Path to test</param>
        /// <returns>True if pathToFile points to an existing directory on disk.; otherwise, false.</returns>
        bool FolderExists(string localFolderPath);

        /// <summary>
        /// Returns the file name and extension of the specified path string.
        /// </summary>
        /// <param name="filePath">The path string from which to obtain the file name</param>
        /// <returns>The characters after the last directory character in path. If the last character of path is a directory or volume separator character, this method returns System.String.Empty.
        /// If null is returned, the file does not exist.</returns>
        string GetFileName(string filePath);

        /// <summary>
        /// Returns the file name of the specified path string without the extension.
        /// </summary>
        /// <param name="filePath">The path string from which to obtain the file name and extension</param>
        /// <returns>The characters after the last directory character in path. If the last character of path is a directory or volume separator character, this method returns System.String.Empty.
        /// If null is returned, the file does not exist.</returns>
        string GetFileNameWithoutExtension(string filePath);

        /// <summary>
        /// Returns the directory name of the file specified.
        /// </summary>
        /// <param name="filePath">The path of the file</param>
        /// <returns>The directory name of the file</returns>
        string GetDirectoryName(string filePath);

        /// <summary>
        /// Create a folder at the given path.
        /// </summary>
        /// <param name="localFolderPath">Path at which the folder should be created</param>
        void CreateFolder(string localFolderPath);

        /// <summary>
        /// Create a path by adding a file name to the end of a local path string.
        /// </summary>
        /// <param name="path">Local path string to add a filename to</param>
        /// <param name="fileName">filename to be added</param>
        /// <returns>Local path string with a filename added</returns>
        string CombinePath(string path, string fileName);

        /// <summary>
        /// Get the device path to UNC path map.
        /// </summary>
        /// <returns>Dictionary of device path and UNC path</returns>
        Dictionary<string, string> GetDrive2UNCPath();

        /// <summary>
        /// Determines if the path is a memeber of a NetWork Mapping Folder List.
        /// </summary>
        /// <param name="networkPath">the network path to check</param>
        /// <param name="targetFolderPath">the virtual location to check against for networkPath</param>
        /// <returns>Returns true if is a ; otherwise, returns false</returns>
        bool IsMatchNetWorkMappingFolder(string networkPath, string targetFolderPath);

        /// <summary>
        /// Return the extension of a given file path.
        /// </summary>
        /// <param name="filePath">The path string from which to get the extension</param>
        /// <returns>The extension of the specified path</returns>
        string GetFileExtension(string filePath);

        /// <summary>
        /// Change the file extension.
        /// </summary>
        /// <param name="filePath">File path.</param>
        /// <param name="newExt">New extension.</param>
        /// <returns>New file name.</returns>
        string ChangeFileExtension(string filePath, string newExt);

        /// <summary>
        /// Get checksum for a given file.
        /// </summary>
        /// <param name="localFilePath">Path of the file to return the checksum for</param>
        /// <returns>The checksum of the given file</returns>
        long GetFileCheckSum(string localFilePath);

        /// <summary>
        /// Get some identifiers of a given file.
        /// </summary>
        /// <param name="localFilePath">Path of the file to return the identifiers</param>
        /// <returns>The identifiers as a vector of string.</returns>
        object GetFileIdentity(string localFilePath);

        /// <summary>
        /// Get identity information for specific file.
        /// </summary>
        /// <param name="localFilePath">file full path</param>
        /// <param name="forceUseOfVaultedIdentity">whether to force use of vault identity</param>
        /// <returns>return identity information for specified file</returns>
        object GetFileIdentity(string localFilePath, bool forceUseOfVaultedIdentity);
        /// <summary>
        /// Determines whether the file is read only on disk.
        /// </summary>
        /// <param name="localFilePath">The file to check</param>
        /// <returns>True if the file is read only; otherwise, false</returns>
        bool IsFileReadonly(string localFilePath);

        /// <summary>
        /// Set readonly flag to a file.
        /// </summary>
        /// <param name="localFilePath">The file to set file readonly</param>
        /// <param name="readOnly">True if read only flag to set; otherwise, false</param>
        void SetFileReadonly(string localFilePath, bool readOnly);

        /// <summary>
        /// Set modified date of a file.
        /// </summary>
        /// <param name="sourceFilePath">The file to set the modification date</param>
        /// <param name="modifiedDate">The modification date</param>
        /// <returns>Success or not</returns>
        bool SetModifiedDate(string sourceFilePath, DateTime modifiedDate);

        /// <summary>
        /// Set creation date of a file.
        /// </summary>
        /// <param name="sourceFilePath">The file to set the creation date</param>
        /// <param name="creationDate">The creation date</param>
        /// <returns>Success or not</returns>
        bool SetCreationDate(string sourceFilePath, DateTime creationDate);

        /// <summary>
        /// Copies an existing file to a new file.
        /// </summary>
        /// <param name="sourceFile">The file to copy</param>
        /// <param name="destFile">The name of the destination file. This cannot be a directory</param>
        /// <param name="overwrite">True if the destination file can be overwritten; otherwise, false</param>
        void FileCopy(string sourceFile, string destFile, bool overwrite);

        /// <summary>
        /// Determines the attributes for the specified file.
        /// </summary>
        /// <param name="filePath">The file to set the creation date</param>
        /// <returns>A FileAttributes value for the specified file</returns>
        FileAttributes GetFileAttributes(string filePath);

        /// <summary>
        /// Get the common root folder path for a set of file paths.
        /// if it doesn't have common root folder for all files, return string.Empty
        /// </summary>
        /// <param name="filePaths">The file path list to find the common root folder path</param>
        /// <param name="trimTrailingDirectorySeparatorChar">Whether to trim trailing directory separator char or not</param>
        /// <returns>the common root folder path for a set of file paths.</returns>
        string GetCommonRootFolderPath(List<string> filePaths, bool trimTrailingDirectorySeparatorChar);

        /// <summary>
        /// Creates a temp file and returns a path for that file.
        /// </summary>
        /// <param name="localFilePath">The original file</param>
        /// <returns>The path to a newly created tempory file</returns>
        string CreateTempFile(string localFilePath);

        /// <summary>
        /// Delete a file.
        /// </summary>
        /// <param name="localFilePath">The file to delete</param>
        /// <returns>True if success; otherwise false</returns>
        bool DeleteFile(string localFilePath);

        /// <summary>
        /// Normalize the path and convert the path to lower case.
        /// </summary>
        /// <param name="path">The path to normalize</param>
        /// <returns>The normalized path</returns>
        string NormalizePath(string path);

        /// <summary>
        /// Normalize the path but doesn't convert the path to lower case.
        /// </summary>
        /// <param name="path">The path to normalize</param>
        /// <returns>The normalized path</returns>
        string NormalizePathKeepCase(string path);

        /// <summary>
        /// Get the folder structure of the given path.
        /// If the given path doesn't have a root, add ":\" as the root.
        /// </summary>
        /// <param name="path">The path to get the folder structure</param>
        /// <returns>The folder structure</returns>
        string GetFolderStructure(string path);

        /// <summary>
        /// Compute the relative path of a file against another file.
        /// </summary>
        /// <param name="sourceFilePath">The file to compute the relative path</param>
        /// <param name="refFilePath">The ref file to which the sourceFilePath is compared</param>
        /// <returns>The relative path of sourceFilePath against refFilePath</returns>
        string ComputeRelativePath(string sourceFilePath, string refFilePath);

        /// <summary>
        /// Get mapped path in terms of the mapping list.
        /// </summary>
        /// <param name="originalPath">The original path</param>
        /// <param name="mappingList">The mapping list</param>
        /// <returns>The target path</returns>
        string GetMappedPath(string originalPath, List<KeyValuePair<string, string>> mappingList);

        /// <summary>
        /// Get folder path of the file.
        /// </summary>
        /// <param name="filePath">The path of the file to get its parnet folder</param>
        /// <returns>The folder path</returns>
        string GetFolderPath(string filePath);

        /// <summary>
        /// Move file.
        /// </summary>
        /// <param name="originalFilePath">The original file path</param>
        /// <param name="targetFilePath">The target file path</param>
        /// <returns>True if file is moved, otherwise false</returns>
        bool MoveFile(string originalFilePath, string targetFilePath);

        /// <summary>
        /// Compare the path to see if the target path is contained by the target folder.
        /// Please pay attention that the comparison is case insensitive.
        /// </summary>
        /// <param name="targetPath">path to compare, if a directory, trailing directory separater char is ignored</param>
        /// <param name="targetFolder">the folder to compare, has to be no trailing directory separater char.</param>
        /// <returns>true - if the target is in the target folder, false - if not.</returns>
        bool IsContainedByFolder(string targetPath, string targetFolder);
    }
}
