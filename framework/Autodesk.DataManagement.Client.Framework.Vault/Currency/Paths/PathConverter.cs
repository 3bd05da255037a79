using System;
using System.IO;
using System.Linq;

namespace Autodesk.DataManagement.Client.Framework.Currency
{
    /// <summary>
    /// Maps vault folders under a vault root folder to the local folders under a local root folder
    /// (the same relative path), and back.
    /// </summary>
    public class PathConverter
    {
        private readonly VaultFolderPathAbsolute m_vaultRoot;
        private readonly FolderPathAbsolute m_localRoot;

        public PathConverter(VaultFolderPathAbsolute vaultRoot, FolderPathAbsolute localRoot)
        {
            m_vaultRoot = vaultRoot;
            m_localRoot = localRoot;
        }

        /// <summary>The local folder of a vault folder at or under the vault root.</summary>
        public FolderPathAbsolute ToLocalFolder(VaultFolderPathAbsolute vaultFolder)
        {
            string relative = Relative(vaultFolder.FullPath, m_vaultRoot.FullPath, VaultFilePathAbsolute.Separator);
            string[] parts = relative.Split(new[] { VaultFilePathAbsolute.Separator }, StringSplitOptions.RemoveEmptyEntries);
            return new FolderPathAbsolute(parts.Aggregate(m_localRoot.FullPath, Path.Combine));
        }

        /// <summary>The vault folder of a local folder at or under the local root.</summary>
        public VaultFolderPathAbsolute ToVaultFolder(FolderPathAbsolute localFolder)
        {
            string relative = Relative(Path.GetFullPath(localFolder.FullPath), Path.GetFullPath(m_localRoot.FullPath), Path.DirectorySeparatorChar);
            string[] parts = relative.Split(new[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar }, StringSplitOptions.RemoveEmptyEntries);
            return new VaultFolderPathAbsolute(string.Join(VaultFilePathAbsolute.Separator.ToString(), new[] { m_vaultRoot.FullPath }.Concat(parts)));
        }

        private static string Relative(string path, string root, char separator)
        {
            string trimmedRoot = root.TrimEnd(separator);
            if (string.Equals(path.TrimEnd(separator), trimmedRoot, StringComparison.OrdinalIgnoreCase))
                return string.Empty;
            if (!path.StartsWith(trimmedRoot + separator, StringComparison.OrdinalIgnoreCase))
                throw new ArgumentException("The path " + path + " is not under " + root + ".");
            return path.Substring(trimmedRoot.Length + 1);
        }
    }
}
