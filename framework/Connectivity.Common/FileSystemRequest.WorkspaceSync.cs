using System;
using System.IO;
using System.Xml;

namespace Connectivity.Common
{
    public static partial class FileSystemRequest
    {
        /// <summary>
        /// Deletes a file (no recycle bin is kept here: the file is deleted outright); returns a
        /// system error code: 0 on success, 5 access denied, 0x20 in use, 0x402 invalid path.
        /// </summary>
        public static int DeleteLocalFileToRecycleBin(string filePath)
        {
            try
            {
                if (!File.Exists(filePath))
                    return 0x402;
                File.Delete(filePath);
                return 0;
            }
            catch (UnauthorizedAccessException)
            {
                return 0x5;
            }
            catch (PathTooLongException)
            {
                return 0x402;
            }
            catch (IOException)
            {
                return 0x20;
            }
        }

        /// <summary> Deletes a file, read-only or not. </summary>
        public static void DeleteLocalFile(FileInfo file)
        {
            if (!file.Exists)
                return;
            file.Attributes = FileAttributes.Normal;
            file.Delete();
        }

        /// <summary> Deletes the folder when it holds nothing; else leaves it. </summary>
        public static void DeleteLocalEmptyDirectory(DirectoryInfo folder)
        {
            if (folder.Exists && folder.GetFileSystemInfos().Length == 0)
                folder.Delete();
        }

        /// <summary> Writes (or appends) the text to the file, creating its folder when missing. </summary>
        public static void CreateLocalFile(string filePath, bool append, string content)
        {
            string folder = Path.GetDirectoryName(filePath);
            if (!string.IsNullOrEmpty(folder))
                Directory.CreateDirectory(folder);
            if (append)
                File.AppendAllText(filePath, content);
            else
                File.WriteAllText(filePath, content);
        }

        /// <summary> Saves the document to the file, creating its folder when missing. </summary>
        public static void SetFileXmlContent(string filePath, XmlDocument document)
        {
            string folder = Path.GetDirectoryName(filePath);
            if (!string.IsNullOrEmpty(folder))
                Directory.CreateDirectory(folder);
            document.Save(filePath);
        }

        /// <summary> The file's XML; null when the file is missing or empty. </summary>
        public static XmlDocument GetFileContentAsXml(string filePath)
        {
            if (!File.Exists(filePath) || new FileInfo(filePath).Length == 0)
                return null;
            XmlDocument document = new XmlDocument { XmlResolver = null };
            using (XmlReader reader = XmlReader.Create(filePath, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
                document.Load(reader);
            return document;
        }
    }
}
