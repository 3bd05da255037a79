using System;

namespace Autodesk.DataManagement.Client.Framework.Vault.Currency.FileSystem
{
    /// <summary>
    /// What the client records about a local file it downloaded from the vault: the file version,
    /// its checksum and when the record was written.
    /// </summary>
    public class LocalFileMetaData
    {
        public LocalFileMetaData(long fileVersionId, long checksum, DateTime modifiedTime)
        {
            FileVersionId = fileVersionId;
            Checksum = checksum;
            ModifiedTime = modifiedTime;
        }

        public long FileVersionId { get; private set; }

        public long Checksum { get; private set; }

        public DateTime ModifiedTime { get; private set; }
    }
}
