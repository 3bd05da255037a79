using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Vault.EdmAddIn.Revit.AddinIOC;
using Connectivity.Application.VaultBase;
using Connectivity.Common;
using Connectivity.Request.Document.Request.File;
using Connectivity.Request.Document.Request.Folder;
using File = Connectivity.Services.Document.File;

namespace Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils.Impl
{
    [ActiveClass(typeof(IVaultPath))]
    public class VaultPath : IVaultPath
    {
        #region Fields

        private IFileSystem _fileSystem;

        const string VAULT_ROOT_PATH = "$";

        const string UP_DIRECTORY = "..";

        const string UP_DIRECTORY_WITH_SEPARATOR = "..\\";

        #endregion

        #region constructors

        public VaultPath(IFileSystem fileSystem)
        {
            _fileSystem = fileSystem;
        }

        #endregion

        #region IVaultFile interfaces

        /// <summary>
        /// Get Vault file by given Vault path
        /// </summary>
        /// <param name="vaultPath"></param>
        /// <returns>vault file at <paramref name="vaultPath"/></returns>
        public File GetVaultFileByVaultPath(string vaultPath)
        {
            var request = new FindFileByPath(ConnectionManager.Instance.Connection, vaultPath);
            RequestRuntimeManager.Instance.RequestExecutor.Execute(request);
            return request.Result;
        }

        /// <summary>
        /// Get Vault files by given Vault paths
        /// </summary>
        /// <param name="vaultPaths"></param>
        /// <returns>A list of vault files</returns>
        public List<File> GetVaultFilesByVaultPaths(List<String> vaultPaths)
        {
            var request = new FindFilesByPaths(ConnectionManager.Instance.Connection, vaultPaths);
            RequestRuntimeManager.Instance.RequestExecutor.Execute(request);
            return request.Result;
        }

        /// <summary>
        /// Get Vault path by the folder path and file name
        /// </summary>
        /// <param name="vaultFolder">Folder in Vault</param>
        /// <param name="fileName">The name of the file</param>
        /// <returns>Vault path including the folder path and file name</returns>
        public string GetVaultPath(string vaultFolder, string fileName)
        {
            vaultFolder = vaultFolder.Trim();
            // Adds "/" only when missing, so "$" and "$/" both give "$/file".
            if (!vaultFolder.EndsWith("/", StringComparison.InvariantCultureIgnoreCase))
            {
                vaultFolder = vaultFolder + "/";
            }
            return vaultFolder + fileName;
        }

        /// <summary>
        /// Get Vault path by the given <paramref name="file"/>
        /// </summary>
        /// <param name="file"></param>
        /// <returns>Vault path for the given <paramref name="file"/></returns>
        public string GetVaultPath(File file)
        {
            string vaultPath = String.Empty;
            if (file == null)
            {
                return vaultPath;
            }

            // If it's exists in vault, get the vault path by FilePath property.
            if (file.FilePath != null)
            {
                vaultPath = file.FilePath.FullName;
            }
            // It's a newly created file, get its vault path by its folder path and file name.
            else if (file.ParentFolders != null &&
                file.ParentFolders.Count() > 0 &&
                !String.IsNullOrEmpty(file.Name))
            {
                vaultPath = GetVaultPath(file.ParentFolders[0].FullName, file.Name);
            }
            return vaultPath;
        }

        /// <summary>
        /// Get vault paths of given files with lazy evaluate.
        /// </summary>
        /// <param name="files">File list to evaluate.</param>
        /// <returns>Vault path list.</returns>
        public IEnumerable<string> GetVaultPaths(List<File> files)
        {
            // Parent folders are fetched in one request, and each result is expected to line up by
            // index with files and hold at least one folder.
            var request = new GetParentFoldersByFiles(ConnectionManager.Instance.Connection, files);
            RequestRuntimeManager.Instance.RequestExecutor.Execute(request);
            // Lazy: nothing runs until enumeration, and each enumeration sends the request again.
            for (int index = 0; index < files.Count; index++)
            {
                yield return GetVaultPath(request.Result[index][0].FullName, files[index].Name);
            }
        }
        /// <summary>
        /// Get vault paths by given file version list.
        /// </summary>
        /// <param name="fileVersions">List of file version which can be used to get file and then the vault path.</param>
        /// <returns>Vault path list.</returns>
        public IEnumerable<string> GetVaultPaths(List<global::Connectivity.Services.Document.FileVersion> fileVersions)
        {
            List<global::Connectivity.Services.Document.File> files = new List<global::Connectivity.Services.Document.File>();
            foreach (var fileVersion in fileVersions)
            {
                files.Add(fileVersion.File);
            }
            return GetVaultPaths(files);
        }

        #endregion

        /// <summary>
        /// Replace the root folder with local working folder and replace front slash with back stroke.
        /// </summary>
        /// <param name="rootFolderPath">The root folder path of local working folder.</param>
        /// <param name="vaultPath">The Vault path begins with "$".</param>
        /// <returns>The local path of the vault path given.</returns>
        public string GetLocalFileFolderPath(string rootFolderPath, string vaultPath)
        {
            // Working folder must like "C:\Data" format without '\' at the end in later process.
            rootFolderPath = rootFolderPath.TrimEnd(Path.DirectorySeparatorChar);
            // Replaces every "$" in the path, not only the leading one.
            return vaultPath.Replace(VAULT_ROOT_PATH, rootFolderPath).Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar);
        }

        /// <summary>
        /// Calculate the relative path of the file.
        /// </summary>
        /// <param name="fileVaultPath">The Vault path of the file</param>
        /// <param name="refFileVaultPath">The Vault path of the reference file.</param>
        /// <returns>The directory relative path, eg "..\aaa\ccc\abc.ipt"</returns>
        public string GetRelativePathByVaultPaths(string fileVaultPath, string refFileVaultPath)
        {
            string refFileRelativePath = string.Empty;

            int ifile = fileVaultPath.LastIndexOf(Path.AltDirectorySeparatorChar);
            if (ifile < 0)
                return string.Empty;

            string fileDirPath = fileVaultPath.Substring(0, ifile);
            int iref = refFileVaultPath.LastIndexOf(Path.AltDirectorySeparatorChar);
            if (iref < 0)
                return string.Empty;

            string refFileDirPath = refFileVaultPath.Substring(0, iref);

            // Reference folder below the file folder: path relative without "..". For example
            // "$/A/f.rvt" and "$/A/B/r.rvt" give "B\r.rvt".
            if (refFileDirPath.Length > fileDirPath.Length &&
                _fileSystem.IsContainedByFolder(refFileDirPath, fileDirPath))
            {
                refFileRelativePath = refFileVaultPath.Substring(fileDirPath.Length + 1).Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar);
            }
            else
            {
                // Split the folder path to segments, the first section must be the same 
                string[] segments = fileDirPath.Split(Path.AltDirectorySeparatorChar);
                string[] refSegments = refFileDirPath.Split(Path.AltDirectorySeparatorChar);
                // Firstly, calculate the same path length begin with "$" in these two vault path strings. note the first one is mandatory.
                int i;
                // Counts shared leading segments, compared ignoring case; "$" is always the first
                // shared one.
                for (i = 0; i < segments.Length && i < refSegments.Length; i++)
                {
                    if (String.Compare(segments[i], refSegments[i], true) != 0)
                        break;
                }

                // Finally, get the absolute path for reference file.
                int length = 0;
                for (int j = 0; j < i; j++)
                {
                    // Plus one per segment for its "/", so length reaches the first differing
                    // segment.
                    length += refSegments[j].Length + 1;
                }

                // Go up one level for each remaining segment of the file folder path.
                i = segments.Length - i;
                System.Text.StringBuilder relativePath = new System.Text.StringBuilder();
                for (int j = 0; j < i; j++)
                {
                    relativePath.Append("..\\");
                }

                relativePath.Append(refFileVaultPath.Substring(length).Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar));
                refFileRelativePath = relativePath.ToString();
            }
            return refFileRelativePath;
        }

        /// <summary>
        /// Calculates the vault path of a reference file by relative path and Vault path of file.
        /// </summary>
        /// <param name="fileVaultPath">The Vault path of the indicator file.</param>
        /// <param name="refFileRelativePath">
        /// the relative path of reference file.
        /// </param>
        /// <returns>The vault path of reference file.</returns>
        public string GetVaultPathByRelativePath(string fileVaultPath, string refFileRelativePath)
        {
            string strRefVaultPath = string.Empty;
            // A leading back slash means the path starts at the root "$"; leading ".." climbs from
            // the file's folder.
            bool hasLeadingSlash = refFileRelativePath.StartsWith("\\");
            bool hasLeadingDots = refFileRelativePath.StartsWith("..");
            int ifile = fileVaultPath.LastIndexOf(Path.AltDirectorySeparatorChar);

            string refFileVaultFolderPath = string.Empty;
            string retRelativePath = string.Empty;

            // A path without "/" is treated as being in the root.
            if (ifile < 0)
            {
                strRefVaultPath = VAULT_ROOT_PATH;
            }
            else
            {
                strRefVaultPath = fileVaultPath.Substring(0, ifile);
            }

            if (hasLeadingSlash || hasLeadingDots)
            {
                //if leading \, then relative path starts from project root
                //VAULT_ROOT_PATH represents project root folder in Vault
                if (hasLeadingSlash)
                {
                    refFileVaultFolderPath = VAULT_ROOT_PATH;
                    retRelativePath = refFileRelativePath.Substring(1);
                }
                //the .. represents the parent folder
                //remove '..' references from vault path and update relative path accordingly
                else if (hasLeadingDots)
                {
                    string[] arrayVaultPath = strRefVaultPath.Split(Path.AltDirectorySeparatorChar);
                    string[] arrayRelPath = refFileRelativePath.Split(Path.DirectorySeparatorChar);

                    // Sum Dots
                    int dotRun = 0;
                    for (int i = 0; i < arrayRelPath.Length; i++)
                    {
                        if (arrayRelPath[i].CompareTo(UP_DIRECTORY) == 0)
                            dotRun++;
                        else
                            break;
                    }

                    // Remove Dot Dot String from Relative Path
                    int removeDotLength = dotRun * UP_DIRECTORY_WITH_SEPARATOR.Length;
                    string relativePath = refFileRelativePath.Substring(removeDotLength);

                    // Climbing is capped so the "$" segment is always kept.
                    int vaultSectionIndexToRemove = Math.Min(dotRun, arrayVaultPath.Length - 1);
                    // Length of partial Vault path to remove
                    int charLength = 0;
                    for (int i = 0; i < arrayVaultPath.Length - vaultSectionIndexToRemove; i++)
                    {
                        charLength = charLength + arrayVaultPath[i].Length + 1;
                    }

                    string refFileVaultFolderPathString = strRefVaultPath;
                    // Drops the trailing "/" counted above; for "$/A/B" with one ".." the result
                    // is "$/A".
                    if (charLength <= strRefVaultPath.Length)
                        refFileVaultFolderPathString = strRefVaultPath.Substring(0, charLength - 1);

                    refFileVaultFolderPath = refFileVaultFolderPathString;
                    retRelativePath = relativePath;
                }
            }
            else
            {
                // relative to the folder of the file
                refFileVaultFolderPath = strRefVaultPath;
                retRelativePath = refFileRelativePath;
            }

            return refFileVaultFolderPath + Path.AltDirectorySeparatorChar
                                          + retRelativePath.Replace(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
        }

        /// <summary>
        /// Retrieves the parent folder path of folder given.
        /// </summary>
        /// <param name="fileVaultPath">The bottom folder of which want to get the parent.</param>
        /// <returns>Parent folder path string.</returns>
        public string GetVaultFolderPath(string fileVaultPath)
        {
            if (string.IsNullOrEmpty(fileVaultPath))
                return null;

            int index = fileVaultPath.LastIndexOf('/');
            // Index 0 also returns null, so "/x" has no parent here.
            if (index > 0)
                return fileVaultPath.Substring(0, index);

            return null;
        }

        public string GetVaultFolderName(string folderPath)
        {
            if (string.IsNullOrEmpty(folderPath))
                return null;

            int index = folderPath.LastIndexOf('/');
            if (index > 0)
                return folderPath.Substring(index + 1, folderPath.Length - (index + 1));

            return null;
        }
    }
}
