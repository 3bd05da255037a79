using System;
using System.IO;
using Autodesk.DataManagement.Client.Framework.Currency;
using Autodesk.DataManagement.Client.Framework.Vault.Settings;

namespace Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections
{
    public partial class FileManager
    {
        /// <summary>
        /// When a DetermineCommonVaultPath handler names the vault folder that the settings' LocalPath
        /// stands for, each file added to go straight into LocalPath goes into the subfolder of
        /// LocalPath that its vault folder has below that folder (files outside it stay in LocalPath).
        /// </summary>
        private void PlaceUnderCommonVaultPath(AcquireFilesSettings settings)
        {
            if (settings.LocalPath == null)
                return;
            string common = settings.OptionsExtensibility.OnDetermineCommonVaultPath(this);
            if (string.IsNullOrEmpty(common))
                return;
            PathConverter converter = new PathConverter(new VaultFolderPathAbsolute(common), settings.LocalPath);
            foreach (AcquireFilesSettings.Entry entry in settings.Entries)
            {
                string flat = Path.Combine(settings.LocalPath.FullPath, entry.File.EntityName);
                if (entry.Path == null || !string.Equals(entry.Path.FullPath, flat, StringComparison.OrdinalIgnoreCase))
                    continue;
                string vaultFolder = m_connection.WebServiceManager.DocumentService.GetFolderById(entry.File.File.FolderId).FullName;
                try
                {
                    FolderPathAbsolute local = converter.ToLocalFolder(new VaultFolderPathAbsolute(vaultFolder));
                    entry.Path = new FilePathAbsolute(Path.Combine(local.FullPath, entry.File.EntityName));
                }
                catch (ArgumentException)
                {
                    // A file outside the common vault folder stays in LocalPath.
                }
            }
        }
    }
}
