using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Vault.EdmAddIn.Revit.AddinIOC;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils.Objects;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils.Utils;

namespace Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils.Impl
{
    /// <summary>
    /// Maps local folders to server paths and back, using the custom folder mappings first and
    /// working folder mappings second.
    /// </summary>
    [ActiveClass(typeof(IVaultMapping))]
    public class VaultMapping : IVaultMapping
    {
        private const string REVITSEVERHEADER = "RSN:";
        private const string VAULTROOTPATH = "$";

        private IVaultOption _vaultOption;
        private IVaultProperty _vaultProperty;
        private IVaultWorkingFolder _vaultWorkingFolder;
        private IFileSystem _fileSystem;

        public VaultMapping(IVaultOption vaultOption, IVaultProperty vaultProperty, IVaultWorkingFolder vaultWorkingFolder, IFileSystem fileSystem)
        {
            _vaultOption = vaultOption;
            _vaultProperty = vaultProperty;
            _vaultWorkingFolder = vaultWorkingFolder;
            _fileSystem = fileSystem;
        }

        /// <summary>
        /// Get all valid working folder mappings.
        /// </summary>
        /// <returns>Valid working folder mappings.</returns>
        public Dictionary<string, string> GetAllWorkingFolderMappings()
        {
            // Source keys are server paths and values are local folders; the result is inverted so
            // local folders become keys.
            Dictionary<string, string> customWfDic = _vaultWorkingFolder.GetCustomWorkingFolderMappings();
            Dictionary<string, string> validWfDic = new Dictionary<string, string>();

            foreach (KeyValuePair<string, string> wf in customWfDic)
            {
                // Trailing slashes are trimmed so "C:\Data\" and "C:\Data" count as one key.
                string key = wf.Key.Trim().TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
                string value = wf.Value.Trim().TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);

                // Skip the duplicated ones.
                if (validWfDic.ContainsKey(value))
                    continue;
                else
                    validWfDic.Add(value, key);
            }
            // Add default folder if it's not exist.
            if (!customWfDic.ContainsKey(VAULTROOTPATH))
            {
                string defaultFolder = _vaultWorkingFolder.GetWorkingFolder().Trim().TrimEnd(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar);
                // A custom mapping already on the same local folder takes precedence over the
                // default working folder.
                if (!validWfDic.ContainsKey(defaultFolder))
                    validWfDic.Add(defaultFolder, VAULTROOTPATH);
            }

            return validWfDic;
        }

        /// <summary>
        /// Get Mapping Info from Vault Option
        /// </summary>
        /// <returns>List of key value pair of physical folder in local machine and Vault folder</returns>
        public List<KeyValuePair<string, string>> GetFolderMappings()
        {
            return _vaultOption.GetFolderMapping().MappingList;
        }

        /// <summary>
        /// Set Mapping Info to Vault Option
        /// </summary>
        /// <param name="mappingList">List of key value pair of physical folder in local machine and Vault folder</param>
        public void SetFolderMapping(List<KeyValuePair<string, string>> mappingList)
        {
            FolderMapping mapping = new FolderMapping() { MappingList = mappingList };
            _vaultOption.SetFolderMapping(mapping);
        }

        /// <summary>
        /// Return the vault path of given file path
        /// </summary>
        /// <param name="physicalPath"> physical path in local machine</param>
        /// <returns>Vault path of the given physical path</returns>
        public string GetVaultPath(string physicalPath)
        {
            List<KeyValuePair<string, string>> mappingList = GetFolderMappings();
            Dictionary<string, string> workingFoldersList = GetAllWorkingFolderMappings();
            return GetVaultPath(physicalPath, mappingList, workingFoldersList);
        }

        /// <summary>
        /// Return the vault path of given file path
        /// </summary>
        /// <param name="physicaPath">physical path in local machine</param>
        /// <param name="folderMappings"> The custom folder mappings in vault option</param>
        /// <param name="workingFolderMappings">The workingfolders list, which is  actually "workibfolder" mapping.</param>
        /// <returns>Vault path of the given physical path</returns>
        public string GetVaultPath(string physicaPath, List<KeyValuePair<string, string>> folderMappings, Dictionary<string, string> workingFolderMappings)
        {
            string vaultPath = string.Empty;

            // Custom folder mappings are tried before working folder mappings, so they take
            // precedence when both match.
            vaultPath = GetFileVaultPathFromMappings(physicaPath, folderMappings);
            if (!string.IsNullOrEmpty(vaultPath))
                return vaultPath;
            vaultPath = GetFileVaultPathFromMappings(physicaPath, workingFolderMappings.ToList());
            if (!string.IsNullOrEmpty(vaultPath))
                return vaultPath;
            return string.Empty;
        }

        /// <summary>
        /// Get Vault path of the given file path from the mapping list
        /// </summary>
        /// <param name="physicalFilePath">the file path to get Vault path</param>
        /// <param name="mappings">the mapping collection used to get Vault path</param>
        /// <returns>Vault path of the given file path</returns>
        public string GetFileVaultPathFromMappings(string physicalFilePath, List<KeyValuePair<string, string>> mappings)
        {
            // The first mapping that matches wins, so list order decides between overlapping
            // mappings.
            foreach (KeyValuePair<string, string> mapping in mappings)
            {
                // Get Vault folder with string matching
                string vaultPath = GetTargetPathByMapping(physicalFilePath, mapping);
                if (string.IsNullOrEmpty(vaultPath))
                {
                    //if not found string match & if physical path, check with mapped drive
                    if (Path.IsPathRooted(mapping.Key) && (!mapping.Key.StartsWith("\\")))
                    {
                        //get UNC path from mapped drive
                        string uncPath = MappedDriveResolver.GetUNCPathFromDrive(mapping.Key);
                        if (!string.IsNullOrEmpty(uncPath))
                        {
                            //now get target path by mapping
                            vaultPath = GetTargetPathByMapping(physicalFilePath,
                                                               new KeyValuePair<string, string>(uncPath, mapping.Value));
                        }
                    }
                    if (string.IsNullOrEmpty(vaultPath))
                    {
                        continue;
                    }
                }

                // Server paths always use "/" as separator.
                return vaultPath.Replace('\\', '/');
            }

            return string.Empty;
        }

        /// <summary>
        /// Get the corresponding physical folder of vault path.  
        /// Return the result which the mapping list gives at the first time.
        /// </summary>
        /// <param name="vaultPath">Vault folder path</param>
        /// <param name="folderMappings">Mapping list to get physical path from vault</param>
        /// <returns>The corresponding physical folder for the given folder in Vault</returns>
        public string GetMappingFolderByVaultPath(string vaultPath, List<KeyValuePair<string, string>> folderMappings)
        {
            return GetFilePhysicalPathFromMappings(vaultPath, folderMappings);
        }

        ///  <summary>
        /// Get the corresponding physical folder of vault path.  
        /// Return the result which the mapping list gives at the first time.
        /// </summary>
        /// <param name="vaultPath">Vault folder path</param>
        /// <param name="workingFolderMappings">Mapping list to get physical path from vault</param>
        /// <returns>The corresponding physical folder for the given folder in Vault</returns>
        public string GetWorkingFolderByVaultPath(string vaultPath, List<KeyValuePair<string, string>> workingFolderMappings)
        {
            return GetFilePhysicalPathFromMappings(vaultPath, workingFolderMappings);
        }


        /// <summary>
        /// Return the corresponding folder based on given mapping key-vlaue pair and original path string
        /// </summary>
        /// <param name="originalPath">the original path which will be updated to the target path</param>
        /// <param name="pathMapping">the mapping between source folder path and target folder path</param>
        /// <returns>the target path which depends on pathMapping</returns>
        public string GetTargetPathByMapping(string originalPath, KeyValuePair<string, string> pathMapping)
        {
            // An empty path or mapping side gives an empty result, which callers read as no match.
            if (string.IsNullOrEmpty(originalPath) || string.IsNullOrEmpty(pathMapping.Key) || string.IsNullOrEmpty(pathMapping.Value))
            {
                return string.Empty;
            }

            // Trim the path string to make sure they have the same format, e.g. like "C:/"
            originalPath = originalPath.Trim().TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            string basePath = pathMapping.Key.Trim().TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            string targetPath = pathMapping.Value.Trim().TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);

            // If the path is not a child of base folder, return string.Empty
            if (!_fileSystem.IsContainedByFolder(originalPath, basePath))
            {
                return string.Empty;
            }

            // Replaces the base prefix with the target; for example "C:\Data\P\a.rvt" with
            // "C:\Data" to "$/Proj" gives "$/Proj\P\a.rvt", with separators left to the caller to
            // normalize.
            return string.Format("{0}{1}", targetPath, originalPath.Substring(basePath.Length));
        }

        /// <summary>
        /// Get the corresponding physical folder or Vault path of Vault path or physical path using given mappings
        /// </summary>
        /// <param name="vaultPath">the Vault path or physical path which will be converted</param>
        /// <param name="mappings">the mappings between physical folder and Vault folder</param>
        /// <returns>the corresponding physical path in local machine or physical path in Vault</returns>
        public string GetFilePhysicalPathFromMappings(string vaultPath, List<KeyValuePair<string, string>> mappings)
        {
            foreach (KeyValuePair<string, string> mapping in mappings)
            {
                // Get Vault folder with string matching
                // Reverse the mapping
                string filePhysicalPath = GetTargetPathByRerveseMapping(vaultPath, mapping);

                if (!string.IsNullOrEmpty(filePhysicalPath))
                {
                    // Paths starting with "RSN:" keep forward slashes; all other local paths get
                    // back slashes.
                    if (filePhysicalPath.StartsWith(REVITSEVERHEADER, StringComparison.CurrentCultureIgnoreCase))
                    {
                        return filePhysicalPath.Replace(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
                    }
                    else
                    {
                        return filePhysicalPath.Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar);
                    }
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Get the corresponding folder or Vault path of physical path using reverse mapping instead
        /// </summary>
        /// <param name="originalPath">the physical path which will be updated to the corresponding Vault path</param>
        /// <param name="pathMapping">the reverse mapping between source folder path and target folder path</param>
        /// <returns>the target path which depends on pathMapping</returns>
        public string GetTargetPathByRerveseMapping(string originalPath, KeyValuePair<string, string> pathMapping)
        {
            // Swaps key and value so the same prefix logic maps server paths to local ones.
            KeyValuePair<string, string> reverseMapping = new KeyValuePair<string, string>(pathMapping.Value, pathMapping.Key);
            return GetTargetPathByMapping(originalPath, reverseMapping);
        }
    }
}
