using System;
using System.Collections.Generic;
using System.IO;
using Autodesk.DataManagement.Client.Framework.Currency;

namespace Autodesk.DataManagement.Client.Framework.Vault.Currency.FileSystem.FileIdentity
{
    /// <summary>
    /// The identities of local files (checksum and dates), kept per path and read again when the
    /// file's size or write time changed.
    /// </summary>
    public class FileIdentityCacheService
    {
        private static readonly FileIdentityCacheService s_cache = new FileIdentityCacheService();
        private readonly Dictionary<string, FileIdentityInfo> m_entries = new Dictionary<string, FileIdentityInfo>(StringComparer.OrdinalIgnoreCase);

        public static FileIdentityCacheService Cache
        {
            get { return s_cache; }
        }

        /// <summary> The file's identity; with forceRefresh the file is read again even if it looks unchanged. </summary>
        public FileIdentityInfo GetFileIdentity(FilePathAbsolute path, bool forceRefresh)
        {
            var file = new FileInfo(path.FullPath);
            lock (m_entries)
            {
                FileIdentityInfo info;
                if (forceRefresh || !m_entries.TryGetValue(file.FullName, out info)
                    || info.LocalIdentity.ModifiedTime != file.LastWriteTime || info.LocalIdentity.Size != file.Length)
                {
                    info = new FileIdentityInfo(new Identity(Checksum(file.FullName), file.LastWriteTime, file.CreationTime, file.Length));
                    m_entries[file.FullName] = info;
                }
                return info;
            }
        }

        /// <summary> The CRC-32 of the content, as a signed number (the server's file checksum). </summary>
        private static int Checksum(string path)
        {
            uint crc = 0xFFFFFFFF;
            foreach (byte b in System.IO.File.ReadAllBytes(path))
            {
                crc ^= b;
                for (int k = 0; k < 8; k++)
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
            }
            return unchecked((int)~crc);
        }
    }

    /// <summary> A local file's identity, and the one recorded for it in the vault when there is one. </summary>
    public class FileIdentityInfo
    {
        public FileIdentityInfo(Identity localIdentity)
        {
            LocalIdentity = localIdentity;
        }

        public Identity LocalIdentity { get; private set; }

        /// <summary> The identity of the vaulted file this local copy was downloaded as; null when none is recorded. </summary>
        public Identity VaultedIdentity { get; set; }

        /// <summary> True when the cache holds the identity recorded for the file when it was downloaded. </summary>
        public bool HasCacheIdentity
        {
            get { return VaultedIdentity != null; }
        }

        /// <summary> True when the local file still has the recorded identity (it was not edited since). </summary>
        public bool CanUseOriginalCacheIdentity
        {
            get { return VaultedIdentity != null && LocalIdentity.Checksum == VaultedIdentity.Checksum && LocalIdentity.Size == VaultedIdentity.Size; }
        }

        /// <summary> The vaulted identity when asked for and recorded, else the local one. </summary>
        public Identity GetCorrectIdentity(bool forceUseOfVaultedIdentity)
        {
            return forceUseOfVaultedIdentity && VaultedIdentity != null ? VaultedIdentity : LocalIdentity;
        }
    }

    /// <summary> A file's checksum, modification and creation times and size. </summary>
    public class Identity
    {
        public Identity(long checksum, DateTime modifiedTime, DateTime createTime, long size)
        {
            Checksum = checksum;
            ModifiedTime = modifiedTime;
            CreateTime = createTime;
            Size = size;
        }

        public long Checksum { get; private set; }
        public DateTime ModifiedTime { get; private set; }
        public DateTime CreateTime { get; private set; }
        public long Size { get; private set; }
    }
}
