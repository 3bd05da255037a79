/*
 * Wraps local file and path work for the add-in behind IFileSystem: a few operations run as
 * requests on the shared request runtime, file identities come from the file identity cache
 * service, drive mappings come from the Windows WNetGetConnection call, and the rest uses
 * System.IO directly. The path helpers build on one another. NormalizePathKeepCase is the common
 * first step, NormalizePath lowercases its result, IsContainedByFolder uses NormalizePath, and
 * GetMappedPath, GetFolderStructure and ComputeRelativePath each build on these. The class keeps
 * no state of its own, so every call reads the file system or cache at that moment.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using Autodesk.DataManagement.Client.Framework;
using Autodesk.DataManagement.Client.Framework.Currency;
using Autodesk.DataManagement.Client.Framework.Internal;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.FileSystem.FileIdentity;
using Autodesk.DataManagement.Client.Framework.Vault.Library;
using Autodesk.Vault.EdmAddIn.Revit.AddinIOC;
using Connectivity.Common;
using FileSystemUtils = Connectivity.Common.FileSystemUtils;
using Connectivity.Request.Common.Request.FileSystem;

namespace Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils.Impl {
    [ActiveClass(typeof(IFileSystem))]
    public class FileSystem :IFileSystem {
        #region operation

        //
        // return true, if successful. Otherwise, throw exception
        //
        public bool DeleteFile(string localFilePath) {
            // The delete goes through the shared request executor, and the result comes from the
            // request after Execute returns.
            var request = new DeleteLocalFile(localFilePath);
            RequestRuntimeManager.Instance.RequestExecutor.Execute(request);
            return request.Result;
        }

        public DirectoryInfo CreateTempFolder() {
            // A new GUID names the folder, so repeated calls get distinct folders.
            return FileSystemRequest.GetTemporaryDirectory(Guid.NewGuid().ToString());
        }

        public void DeleteTempFolder(DirectoryInfo directoryInfo, bool throwException) {
            try {
                FileSystemRequest.DeleteLocalDirectory(directoryInfo);
            }
            catch {
                if (throwException) {
                    throw;
                }
            }
        }

        public StreamWriter CreateTextFile(string filePath) {
            return File.CreateText(filePath);
        }

        public bool FileExists(string localFilePath) {
            return File.Exists(localFilePath);
        }

        public string GetFileName(string filePath) {
            return Path.GetFileName(filePath);
        }

        public string GetFileNameWithoutExtension(string filePath) {
            return Path.GetFileNameWithoutExtension(filePath);
        }

        public string GetDirectoryName(string filePath) {
            return Path.GetDirectoryName(filePath);
        }

        public string CombinePath(string path, string fileName) {
            return Path.Combine(path, fileName);
        }

        public bool FolderExists(string localFolderPath) {
            return Directory.Exists(localFolderPath);
        }

        public void CreateFolder(string localFolderPath) {
            Directory.CreateDirectory(localFolderPath);
        }

        //
        // return e.g. {c, "\\Server\Share1"}, {d, "\\Server\Share2"}
        //
        public Dictionary<string, string> GetDrive2UNCPath() {
            var drive2UNCPathDict = new Dictionary<string, string>();
            // Only ready network drives are kept. Each key is the drive root name as DriveInfo
            // reports it, such as "Z:\", and each value is the remote path of that drive.
            foreach (var drive in DriveInfo.GetDrives()) {
                if (!drive.IsReady) {
                    continue;
                }

                if (drive.DriveType != DriveType.Network) {
                    continue;
                }

                if (drive2UNCPathDict.ContainsKey(drive.Name)) {
                    continue;
                }

                // The connection lookup wants the bare drive letter and colon, so "Z:\" becomes
                // "Z:".
                string uncPath = GetUNCPathByDriveName(drive.Name.Substring(0, 2));

                drive2UNCPathDict.Add(drive.Name, uncPath);
            }
            return drive2UNCPathDict;
        }

        /// <summary>
        /// Checks whether a UNC path, once moved onto a mapped drive letter, names the target
        /// folder. For example, "\\srv\share\proj\a" with Z: mapped to "\\srv\share" gives the
        /// remainder "proj\a" and then "Z:\proj\a". That result is compared with the target folder
        /// without regard to case.
        /// </summary>
        public bool IsMatchNetWorkMappingFolder(string networkPath, string targetFolderPath) {
            Dictionary<string, string> drive2UNCPathDict = GetDrive2UNCPath();
            foreach (string key in drive2UNCPathDict.Keys) {
                string uncPath = drive2UNCPathDict[key];
                // The UNC root is matched as a case-insensitive prefix. Mappings that don't prefix
                // the path are skipped, and each remaining drive is tried in turn.
                if (!networkPath.ToLower().StartsWith(uncPath.ToLower())) {
                    continue;
                }
                string relativeFilePath = networkPath.Substring(uncPath.Length).Trim(Path.DirectorySeparatorChar);
                string mappedPath = Path.Combine(key, relativeFilePath);

                if (string.Compare(mappedPath, targetFolderPath, true) == 0) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the extension with its leading dot, or an empty string.
        /// </summary>
        public string GetFileExtension(string filePath) {
            string ext = string.Empty;

            // For paths starting with "RSN" in any case, no FileInfo is built. The text from the
            // last dot onward is taken instead, and a path with no dot gives an empty string.
            if (filePath.StartsWith("RSN", true, null)) {
                int lastDotIndex = filePath.LastIndexOf('.');
                if (lastDotIndex >= 0) {
                    ext = filePath.Substring(lastDotIndex);
                }
            }
            else {
                var fileInfo = new FileInfo(filePath);
                ext = fileInfo.Extension;
            }

            return ext;
        }

        public string ChangeFileExtension(string filePath, string newExt) {
            return Path.ChangeExtension(filePath, newExt);
        }

        public long GetFileCheckSum(string localFilePath) {
            // Reads the identity from the file identity cache and returns only its checksum.
            Identity identity = FileIdentityCacheService.Cache
                .GetFileIdentity(new FilePathAbsolute(localFilePath), false).GetCorrectIdentity(false);

            return identity.Checksum;
        }

        public dynamic GetFileIdentity(string localFilePath) {
            return this.GetFileIdentity(localFilePath, false);
        }

        public dynamic GetFileIdentity(string localFilePath, bool forceUseOfVaultedIdentity) {

            Identity identity = FileIdentityCacheService.Cache
                .GetFileIdentity(new FilePathAbsolute(localFilePath), false).GetCorrectIdentity(forceUseOfVaultedIdentity);

            // Callers get a dynamic object with exactly three members. LastWriteTime and
            // CreationTime are filled from the identity's ModifiedTime and CreateTime.
            dynamic identityMap = new ExpandoObject();

            identityMap.Checksum = identity.Checksum;
            identityMap.LastWriteTime = identity.ModifiedTime;
            identityMap.CreationTime = identity.CreateTime;

            return identityMap;
        }

        public bool IsFileReadonly(string localFilePath) {
            var fileInfo = new FileInfo(localFilePath);
            return fileInfo.IsReadOnly;
        }

        public void SetFileReadonly(string localFilePath, bool readOnly) {
            var fileInfo = new FileInfo(localFilePath);
            fileInfo.IsReadOnly = readOnly;
        }

        public void FileCopy(string sourceFile, string destFile, bool overwrite) {
            // The destination folder is created first when it is missing, so File.Copy doesn't
            // fail for lack of a parent directory.
            string destFolderPath = GetFolderPath(destFile);
            if (!this.FolderExists(destFolderPath)) {
                this.CreateFolder(destFolderPath);
            }
            File.Copy(sourceFile, destFile, overwrite);
        }

        public string GetCommonRootFolderPath(List<string> filePaths, bool trimTrailingDirectorySeparatorChar) {
            // Finding the common root runs as a request on the shared executor, like DeleteFile.
            var request = new FindCommonRoot(filePaths, trimTrailingDirectorySeparatorChar);
            RequestRuntimeManager.Instance.RequestExecutor.Execute(request);
            return request.Result;
        }

        //
        // Return the temp file in the temp folder
        // "Temp/{guid}/fileName"
        //
        public string CreateTempFile(string localFilePath) {

            // The temp path keeps only the file name of the source, so files with the same name
            // from different folders would collide.
            string fileName = this.GetFileName(localFilePath);
            using (TempFolderScope temp = new TempFolderScope()) {
                string tempDirectory = temp.Directory.FullName;
                string tempFilePath =Path.Combine(tempDirectory, fileName); 

                // the file is alreay in the temp folder, just return it
                if (tempFilePath == localFilePath) {
                    return tempFilePath;
                }

                // The file already in the folder, throw exception
                if (this.FileExists(tempFilePath)) {
                    throw new RevitCommonUtilsException("file already in the temp folder");
                }

                // Copy the file to the temp folder
                this.FileCopy(localFilePath, tempFilePath, false);
                return tempFilePath;
            }
        }

        public FileAttributes GetFileAttributes(string filePath) {
            var fileInfo = new FileInfo(filePath);
            return fileInfo.Attributes;
        }

        /// <summary>
        /// Gives the same result as NormalizePathKeepCase, lowercased, so paths can be compared
        /// without regard to case. Null or empty input comes back unchanged.
        /// </summary>
        public string NormalizePath(string path) {
            if (string.IsNullOrEmpty(path)) {
                return path;
            }
            return this.NormalizePathKeepCase(path).ToLower();
        }

        public string NormalizePathKeepCase(string path) {
            if (string.IsNullOrEmpty(path)) {
                return path;
            }
            // Trims whitespace, turns '/' into '\\' and removes trailing separators. For example,
            // " C:/A/B/ " becomes "C:\A\B", and "C:\" becomes "C:".
            return path.Trim().Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar)
                .TrimEnd(Path.DirectorySeparatorChar);
        }

        //
        // "$/folder1/model.rvt" => "folder1\model.rvt"
        // "C:\folder1\model.rvt" => "folder1\model.rvt"
        //
        public string GetFolderStructure(string path) {
            if (string.IsNullOrEmpty(path)) {
                return path;
            }

            string folderStructure = string.Empty;

            // After normalizing, the first non-empty segment is dropped as the root, whether that
            // is a drive such as "C:" or a vault root such as "$".
            string[] folders = this.NormalizePathKeepCase(path).Split(new[] {Path.DirectorySeparatorChar});
            bool foundFolder = false;
            foreach (string folder in folders) {
                if (string.IsNullOrEmpty(folder)) {
                    continue;
                }

                if (!foundFolder && folder.EndsWith(":") && folder.Length > 2) {
                    continue;
                }
                else {
                    if (!foundFolder) {
                        foundFolder = true; // first folder
                    }
                    else {
                        folderStructure = folderStructure + Path.DirectorySeparatorChar + folder;
                    }
                }
            }

            folderStructure = folderStructure.TrimStart(Path.DirectorySeparatorChar);

            return folderStructure;
        }

        //
        // x := ComputeRelativePath("d:\lv2\a\b\source.rvt", "d:\lv2\c\ref.rvt")
        // x is "..\..\c\ref.rvt"
        //
        // If refFilePath is empty, reutrn string.Empty
        //
        public string ComputeRelativePath(string sourceFilePath, string refFilePath) {
            if (string.IsNullOrEmpty(sourceFilePath) || string.IsNullOrEmpty(refFilePath)) {
                return string.Empty;
            }

            string parentString = "..";
            string relativeString = string.Empty;

            string normalizedSourcePath = this.NormalizePathKeepCase(sourceFilePath);
            string normalizedRefPath = this.NormalizePathKeepCase(refFilePath);
            
            // Both paths are compared segment by segment after normalizing. Empty segments, such
            // as those from a "//" in the path, are kept in the arrays.
            string[] source = normalizedSourcePath.Split(new[] {Path.DirectorySeparatorChar});
            string[] @ref = normalizedRefPath.Split(new[] {Path.DirectorySeparatorChar});

            // Get the index how many folders are the same.
            int sameIndex = 0;
            bool foundFolder = false;
            // Only up to the shorter path's segment count minus one is compared, so the last
            // segment (the file name) is never counted as shared. Trace for the example above:
            // "d:" and "lv2" match, so sameIndex is 2, and "a" against "c" ends the loop.
            for (int i = 0, j = Math.Min(source.Length - 1, @ref.Length - 1); i < j; i++) {
                string s = source[i];
                string r = @ref[i];

                if (string.Compare(s, r, true) != 0) {
                    break;
                }

                if (!string.IsNullOrEmpty(r)) {
                    // A two-letter drive such as "d:" counts as a real shared folder, but a longer
                    // scheme segment such as "RSN:" does not. Paths that share nothing beyond that
                    // get an empty result.
                    if (i == 0 && r.EndsWith(":") && r.Length > 2) {
                        // Can not be foundFlder = true.
                    }
                    else {
                        foundFolder = true;
                    }
                }
                sameIndex++;

            }

            // To support Revit file paths like the following
            //
            //sourceFilePath: D:\Test
            //refFilePath: D:\Test\Library\Sub\test
            //
            // Support modified folder structure
            if (foundFolder) {
                // how many .. are required
                for (int i = 0, j = source.Length - 1 - sameIndex; i < j; ++i) {
                    relativeString = relativeString + parentString + Path.DirectorySeparatorChar;
                }

                relativeString = relativeString.TrimEnd(Path.DirectorySeparatorChar);

                for (int i = sameIndex; i< @ref.Length; ++i) {
                    relativeString = relativeString + Path.DirectorySeparatorChar + @ref[i];
                }

                relativeString = relativeString.TrimStart(Path.DirectorySeparatorChar);
            }
            return relativeString;
        }

        //
        // String comparion is not case sensitive
        //
        public string GetMappedPath(string originalPath, List<KeyValuePair<string, string>> mappingList) {
            // The first mapping whose old folder contains the path wins, so list order matters.
            // For example, "C:\old\sub\f.rvt" with ("C:\old", "D:\new") becomes
            // "D:\new\sub\f.rvt". When nothing matches, the result is an empty string.
            string normalizedTargetPath = this.NormalizePathKeepCase(originalPath);
            foreach (KeyValuePair<string, string> pair in mappingList) {
                string normalizedOldPath = this.NormalizePathKeepCase(pair.Key);
                if (this.IsContainedByFolder(normalizedTargetPath, normalizedOldPath)) {
                    string relativePath = this.NormalizePathKeepCase(normalizedTargetPath.Substring(normalizedOldPath.Length));
                    string normalizedNewPath = this.NormalizePathKeepCase(pair.Value);
                    return normalizedNewPath + Path.DirectorySeparatorChar +
                           relativePath.TrimStart(Path.DirectorySeparatorChar);
                }
            }
            return string.Empty;
        }

        //
        // Return Empty: 
        // "model.rvt"
        //
        public string GetFolderPath(string filePath) {
            string folderPath = string.Empty;
            // Both separator styles count. "C:\model.rvt" gives "C:\", keeping the separator after
            // the drive colon, while "a\b\c.rvt" gives "a\b". A separator at index 0 gives an
            // empty string.
            var lastSeparatorIndex = filePath.LastIndexOfAny(new[] {'\\', '/'});
            if (lastSeparatorIndex > 0) {
                if (filePath[lastSeparatorIndex - 1] == ':') {
                    folderPath = filePath.Substring(0, lastSeparatorIndex + 1);
                }
                else {
                    folderPath = filePath.Substring(0, lastSeparatorIndex);
                }
            }
            return folderPath;
        }

        public bool SetModifiedDate(string sourceFilePath, DateTime modifiedDate) {
            // fail to find the file
            if (!File.Exists(sourceFilePath)) {
                return false;
            }

            try {
                var randomFileInfo = new FileInfo(sourceFilePath);
                // The local time is converted to UTC before it is stored as the UTC last-write
                // time.
                randomFileInfo.LastWriteTimeUtc = modifiedDate.ToUniversalTime();
                return true;
            }
            catch {
                // File doesn't exist.  Return true in this case because the file we are looking for doesn't exist anyway.
                return true;
            }
        }

        public bool SetCreationDate(string sourceFilePath, DateTime creationDate) {
            // Returns false for an empty path or a missing file; otherwise it returns the result
            // of ApplyDateTimeToFile.
            if (string.IsNullOrEmpty(sourceFilePath)) {
                return false;
            }

            var fileInfo = new FileInfo(sourceFilePath);
            if (!fileInfo.Exists) {
                return false;
            }
            return FileSystemUtils.ApplyDateTimeToFile(fileInfo, creationDate);
        }

        //
        // Return true, if successful. Return false otherwise.
        //
        public bool MoveFile(string originalFilePath, string targetFilePath) {
            try {
                if (!File.Exists(originalFilePath)) {
                    return false;
                }

                // no need to move
                if (string.Compare(originalFilePath, targetFilePath, true) == 0) {
                    return true;
                }

                // delete target file
                if (File.Exists(targetFilePath)) {
                    // delete target
                    File.Delete(targetFilePath);
                }

                string destFolderPath = this.GetFolderPath(targetFilePath);
                if (!this.FolderExists(destFolderPath)) {
                    this.CreateFolder(destFolderPath);
                }

                File.Move(originalFilePath, targetFilePath);
                return true;
            }
            catch {
                return false;
            }
        }

        /// <summary>
        /// Both paths are lowercased by NormalizePath before comparing. Equal paths count as
        /// contained.
        /// </summary>
        public bool IsContainedByFolder(string targetPath, string targetFolder) {
            string normalizeTargetPath = this.NormalizePath(targetPath);
            string normalizedTargetFolder = this.NormalizePath(targetFolder);

            if (normalizedTargetFolder.Length < normalizedTargetFolder.Length) {
                return false;
            }

            if (normalizeTargetPath.Length == normalizedTargetFolder.Length) {
                if (string.Compare(normalizedTargetFolder, normalizeTargetPath, true) == 0) {
                    return true;
                }
            }
            else if (normalizeTargetPath.Length > normalizedTargetFolder.Length) {
                // A separator is appended before the prefix test, so "c:\old" contains "c:\old\x"
                // but not "c:\older\x".
                string folder = normalizedTargetFolder + Path.DirectorySeparatorChar;
                if (normalizeTargetPath.StartsWith(folder, StringComparison.CurrentCultureIgnoreCase)) {
                    return true;
                }
            }

            return false;
        }

        #endregion

        #region Private


        /// <summary>
        /// Windows networking call that writes the remote name for a local drive into the caller's
        /// buffer.
        /// </summary>
        [DllImport("mpr.dll", EntryPoint = "WNetGetConnection", CharSet = CharSet.Auto)]
        private static extern uint WNetGetConnection(
            string lpLocalName,
            StringBuilder lpRemoteName, ref int lpnLength);

        private static string GetUNCPathByDriveName(string driveName) {
            // The buffer holds 256 characters. The call's return code isn't checked, so on failure
            // the result is whatever is in the buffer, which may be an empty string.
            int charSize = 256;
            var remotePath = new StringBuilder(charSize);
            WNetGetConnection(driveName, remotePath, ref charSize);

            return remotePath.ToString();
        }

        #endregion
    }
}
