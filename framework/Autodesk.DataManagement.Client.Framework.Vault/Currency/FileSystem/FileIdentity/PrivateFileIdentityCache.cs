/*
 * Keeps vaulted identities in its own store, while local identities still come from
 * FileIdentityCacheService. UpdateFileIdentity records the vault's checksum together with the
 * file's current write time, creation time and size. GetFileIdentity attaches that record only
 * while the file still has that write time and size. Save writes the records to XML, and Load
 * merges them back in. Every access to the dictionary locks on it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;
using Autodesk.DataManagement.Client.Framework.Currency;
using Autodesk.DataManagement.Client.Framework.Vault.Interfaces;

namespace Autodesk.DataManagement.Client.Framework.Vault.Currency.FileSystem.FileIdentity
{
    /// <summary>
    /// A cache of its own (not the shared one): local identities come from the shared cache; the
    /// vaulted identity recorded for a path holds while the file keeps the size and write time it
    /// had when recorded.
    /// </summary>
    public class PrivateFileIdentityCache : IFileIdentityCache
    {
        /// <summary>
        /// Maps a path to its vaulted identity. Keys compare without regard to case, so "C:\A.ipt"
        /// and "c:\a.ipt" share one record.
        /// </summary>
        private readonly Dictionary<string, Identity> m_vaulted = new Dictionary<string, Identity>(StringComparer.OrdinalIgnoreCase);

        public FileIdentityInfo GetFileIdentity(FilePathAbsolute path, bool forceRefresh)
        {
            FileIdentityInfo shared = FileIdentityCacheService.Cache.GetFileIdentity(path, forceRefresh);
            // Creates a new object on each call, so setting VaultedIdentity below never changes
            // the entry held by the shared cache.
            FileIdentityInfo info = new FileIdentityInfo(shared.LocalIdentity);
            Identity vaulted;
            lock (m_vaulted)
            {
                // For example, a record is made at write time T with size 1000. If the file is
                // saved again, its write time is no longer T, so the record is skipped,
                // VaultedIdentity stays null, and GetCorrectIdentity returns the local identity.
                // DateTime equality compares only ticks.
                if (m_vaulted.TryGetValue(path.FullPath, out vaulted)
                    && vaulted.ModifiedTime == info.LocalIdentity.ModifiedTime && vaulted.Size == info.LocalIdentity.Size)
                    info.VaultedIdentity = vaulted;
            }
            return info;
        }

        public void UpdateFileIdentity(FilePathAbsolute path, int vaultedChecksum)
        {
            FileInfo file = new FileInfo(path.FullPath);
            // For a missing file nothing is recorded, and any earlier record for that path
            // remains.
            if (!file.Exists)
                return;
            lock (m_vaulted)
                m_vaulted[file.FullName] = new Identity(vaultedChecksum, file.LastWriteTime, file.CreationTime, file.Length);
        }

        public void DeleteFileIdentity(FilePathAbsolute path)
        {
            lock (m_vaulted)
                m_vaulted.Remove(path.FullPath);
        }

        public void Save(FilePathAbsolute file)
        {
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement("FileIdentities");
            doc.AppendChild(root);
            lock (m_vaulted)
            {
                foreach (KeyValuePair<string, Identity> entry in m_vaulted)
                {
                    XmlElement e = doc.CreateElement("File");
                    e.SetAttribute("Path", entry.Key);
                    // Numbers, and times stored as ticks, are written in the invariant culture, so
                    // Load parses them back exactly whatever the machine's locale.
                    e.SetAttribute("Checksum", entry.Value.Checksum.ToString(CultureInfo.InvariantCulture));
                    e.SetAttribute("Modified", entry.Value.ModifiedTime.Ticks.ToString(CultureInfo.InvariantCulture));
                    e.SetAttribute("Created", entry.Value.CreateTime.Ticks.ToString(CultureInfo.InvariantCulture));
                    e.SetAttribute("Size", entry.Value.Size.ToString(CultureInfo.InvariantCulture));
                    root.AppendChild(e);
                }
            }
            doc.Save(file.FullPath);
        }

        /// <summary> Adds the identities saved in the file; a file not written yet adds none. </summary>
        public void Load(FilePathAbsolute file)
        {
            if (!File.Exists(file.FullPath))
                return;
            XmlDocument doc = new XmlDocument { XmlResolver = null };
            doc.Load(file.FullPath);
            lock (m_vaulted)
            {
                foreach (XmlElement e in doc.SelectNodes("/FileIdentities/File"))
                {
                    // A saved path replaces any record already held for it. A missing or malformed
                    // attribute makes long.Parse throw, and the records read before it stay in
                    // place.
                    m_vaulted[e.GetAttribute("Path")] = new Identity(
                        long.Parse(e.GetAttribute("Checksum"), CultureInfo.InvariantCulture),
                        new DateTime(long.Parse(e.GetAttribute("Modified"), CultureInfo.InvariantCulture)),
                        new DateTime(long.Parse(e.GetAttribute("Created"), CultureInfo.InvariantCulture)),
                        long.Parse(e.GetAttribute("Size"), CultureInfo.InvariantCulture));
                }
            }
        }
    }
}
