using System;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using Autodesk.DataManagement.Client.Framework.Currency;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.FileSystem;

namespace Autodesk.DataManagement.Client.Framework.Vault.Internal
{
    /// <summary>
    /// Reads and writes the vault metadata of local files. The records are kept apart from the
    /// files, one per full path, in the user's local data folder (no alternate data streams here).
    /// </summary>
    public static class VaultLocalFileMetaDataUtils
    {
        public static void WriteMetaData(FilePathAbsolute path, long fileVersionId, long checksum)
        {
            string record = RecordPath(path);
            Directory.CreateDirectory(Path.GetDirectoryName(record));
            XmlDocument doc = new XmlDocument();
            XmlElement e = doc.CreateElement("LocalFileMetaData");
            e.SetAttribute("Path", path.FullPath);
            e.SetAttribute("FileVersionId", fileVersionId.ToString(CultureInfo.InvariantCulture));
            e.SetAttribute("Checksum", checksum.ToString(CultureInfo.InvariantCulture));
            e.SetAttribute("Modified", DateTime.Now.Ticks.ToString(CultureInfo.InvariantCulture));
            doc.AppendChild(e);
            doc.Save(record);
        }

        /// <summary> The file's record; null when none was written for the path. </summary>
        public static LocalFileMetaData ReadMetaData(FilePathAbsolute path)
        {
            string record = RecordPath(path);
            if (!File.Exists(record))
                return null;
            XmlDocument doc = new XmlDocument { XmlResolver = null };
            doc.Load(record);
            XmlElement e = doc.DocumentElement;
            return new LocalFileMetaData(
                long.Parse(e.GetAttribute("FileVersionId"), CultureInfo.InvariantCulture),
                long.Parse(e.GetAttribute("Checksum"), CultureInfo.InvariantCulture),
                new DateTime(long.Parse(e.GetAttribute("Modified"), CultureInfo.InvariantCulture)));
        }

        /// <summary> When the file's record was written; null when it has none. </summary>
        public static DateTime? GetMetaDataModifiedTime(FilePathAbsolute path)
        {
            LocalFileMetaData data = ReadMetaData(path);
            return data == null ? (DateTime?)null : data.ModifiedTime;
        }

        public static void DeleteMetaData(FilePathAbsolute path)
        {
            string record = RecordPath(path);
            if (File.Exists(record))
                File.Delete(record);
        }

        private static string RecordPath(FilePathAbsolute path)
        {
            string key = Path.GetFullPath(path.FullPath).ToLowerInvariant();
            StringBuilder name = new StringBuilder();
            using (SHA1 sha = SHA1.Create())
                foreach (byte b in sha.ComputeHash(Encoding.UTF8.GetBytes(key)))
                    name.Append(b.ToString("x2"));
            string root = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            return Path.Combine(Path.Combine(Path.Combine(Path.Combine(root, "Autodesk"), "Vault"), "LocalFileMetaData"), name + ".xml");
        }
    }
}
