namespace Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils
{
    using System.Collections.Generic;

    using global::Connectivity.Services.Document;

    /// <summary>
    /// Resolves vault files from vault paths and converts between vault paths, relative paths and
    /// local paths. Vault paths are rooted at "$/".
    /// </summary>
    public interface IVaultPath
    {
        /// <summary>
        /// Get vault file by vault (full) path, if not found, return null.
        /// </summary>
        /// <param name="vaultPath">Path in vault for get file</param>
        File GetVaultFileByVaultPath(string vaultPath);

        /// <summary>
        /// Takes a list of paths and returns a list of files.
        /// </summary>
        List<File> GetVaultFilesByVaultPaths(List<string> vaultPath);

        /// <summary>
        /// Builds a full vault path from a folder path and a file name.
        /// </summary>
        string GetVaultPath(string vaultFolder, string fileName);

        string GetVaultPath(File file);

        IEnumerable<string> GetVaultPaths(List<File> files);

        IEnumerable<string> GetVaultPaths(List<FileVersion> fileVersions);

        /// <summary>
        /// Get the sub folder path (excluding the common part of vaultFilePath),
        /// for Example: C:\Temp\5555;  $/1/2/3/a.txt  ===>  a
        /// </summary>
        /// <param name="rootFolderPath">Local download root path</param>
        /// <param name="vaultPath">Revit vault path(full path)</param>
        string GetLocalFileFolderPath(string rootFolderPath, string vaultPath);

        /// <summary>
        /// Get the relative path,
        /// for Example:
        /// fileVaultPath:$/Design Data/Families/Generic/Lumens/DochEgg.rfa;
        /// refFileVaultPath:$/Design Data/test.rvt
        /// Return：$/../Families/Generic/Lumens/DochEgg.rfa
        /// </summary>
        string GetRelativePathByVaultPaths(string fileVaultPath, string refFileVaultPath);

        /// <summary>
        /// Get vault path by relative path, for example:
        /// fileVaultPath: $/a/b/c/d.rvt;
        /// refFileRelativePath:../../a1/b1/c1/e.rvt
        /// Returns: $/a/a1/b1/c1/e.rvt
        /// </summary>
        string GetVaultPathByRelativePath(string fileVaultPath, string refFileRelativePath);

        /// <summary>
        /// Get vault file path by full path,
        /// for example incoming: $/1/2/3/a.rvt, Return $/1/2/3
        /// </summary>
        string GetVaultFolderPath(string fileVaultPath);

        /// <summary>
        /// Return folder name,for example incoming: $/1/2/3/a.rvt, Return 3
        /// </summary>
        string GetVaultFolderName(string folderPath);
    }
}
