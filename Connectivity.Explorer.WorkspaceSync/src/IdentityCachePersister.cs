using System;
using System.Linq;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Interfaces;
using Autodesk.DataManagement.Client.Framework.Currency;
using Autodesk.DataManagement.Client.Framework.Forms;
using Connectivity.Common.Vault;
using System.IO;

namespace Connectivity.Explorer.WorkspaceSync
{
    /// <summary>
    /// Serializes the identity cache to local disk, in the storage root of the connection.
    /// </summary>
    static class IdentityCachePersister
    {        
        public static void SaveCache(Connection vdfConn, IFileIdentityCache identityCache)
        {
            try
            {
                // The Objects folder is created on the first save.
                identityCache.Save(GetPersistentFileName(vdfConn, true));
            }
            catch (Exception ex)
            {
                // Save errors are shown to the user and then swallowed, so callers never learn
                // that the save failed.
                Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(ex, null);
            }           
        }

        // Construct a cache, pulling in data from a saved file if any
        public static IFileIdentityCache LoadOrCreate(Connection vdfConn)
        {
            // A private cache is returned even when loading fails, so callers always get a usable,
            // possibly empty, cache.
            IFileIdentityCache cache = new Autodesk.DataManagement.Client.Framework.Vault.Currency.FileSystem.FileIdentity.PrivateFileIdentityCache();
            try
            {
                cache.Load(GetPersistentFileName(vdfConn, false));
            }
            catch (Exception ex)
            {
                // A missing file on first use also ends up here and is shown as an error.
                Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(ex, null);
            }
            return cache;
        }

        // Local machine root folder for general storage
        private static FolderPathAbsolute GetPersistentStorageRoot(Connection vdfConn, bool createDirectoryIfNecessary)
        {
            string p = VaultPreferences.GetStorageRoot(
                VaultPreferences.StorageAppType.Explorer,
                VaultPreferences.StorageServerType.Vault,
                vdfConn.Server, vdfConn.Vault);
            // The cache lives in the Objects subfolder of each server and vault storage root,
            // which keeps connections apart.
            p += "\\Objects";
            if (createDirectoryIfNecessary && !Directory.Exists(p))
                Directory.CreateDirectory(p);
            return new FolderPathAbsolute(p);
        }

        // Full path to the saved cache file
        private static FilePathAbsolute GetPersistentFileName(Connection vdfConn, bool createDirectoryIfNecessary)
        {
            return new FilePathAbsolute(
                GetPersistentStorageRoot(vdfConn, createDirectoryIfNecessary).FullPath + "\\WorkspaceSyncIdentityCache.xml");
        }
    }
}
