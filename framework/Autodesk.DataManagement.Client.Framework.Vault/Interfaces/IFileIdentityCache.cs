using Autodesk.DataManagement.Client.Framework.Currency;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.FileSystem.FileIdentity;

namespace Autodesk.DataManagement.Client.Framework.Vault.Interfaces
{
    /// <summary>
    /// Identities of local files together with the vaulted identity recorded when each was
    /// downloaded; kept in a file between sessions.
    /// </summary>
    public interface IFileIdentityCache
    {
        FileIdentityInfo GetFileIdentity(FilePathAbsolute path, bool forceRefresh);

        /// <summary> Records that the local file now holds the vaulted version with this checksum. </summary>
        void UpdateFileIdentity(FilePathAbsolute path, int vaultedChecksum);

        void DeleteFileIdentity(FilePathAbsolute path);

        void Save(FilePathAbsolute file);

        void Load(FilePathAbsolute file);
    }
}
