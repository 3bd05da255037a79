using System;
using System.IO;

namespace Connectivity.Request.Vault.Request.Authentication
{
    /// <summary>
    /// Splitting of package transfers into parts: part sizes, reading a part from a stream, and
    /// joining downloaded parts (numbered from 1) kept in a temp folder.
    /// </summary>
    public static class ResourcePartsUtils
    {
        /// <summary>The largest content fetched in one call: the "TransferPartSizeInBytes" app setting, else 4 MB.</summary>
        public static long GetPartSizeInBytes()
        {
            long size;
            string setting = System.Configuration.ConfigurationManager.AppSettings["TransferPartSizeInBytes"];
            return long.TryParse(setting, out size) && size > 0 ? size : 4L * 1024 * 1024;
        }

        /// <summary>The size of one uploaded part, and of the buffer that joins parts.</summary>
        public static long GetFileReadBufferSizeInBytes()
        {
            return GetPartSizeInBytes();
        }

        /// <summary>Reads up to count bytes from the stream's current position.</summary>
        public static byte[] GetFileStreamBytes(Stream stream, long count)
        {
            byte[] buffer = new byte[Math.Max(0, Math.Min(count, stream.Length - stream.Position))];
            int read = 0;
            while (read < buffer.Length)
            {
                int n = stream.Read(buffer, read, buffer.Length - read);
                if (n <= 0)
                    break;
                read += n;
            }
            return buffer;
        }

        public static string GetChunkingTempDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "chunks-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        public static string BuildChunkFileName(int index)
        {
            return "part" + index + ".chunk";
        }

        /// <summary>Joins parts 1 to numberOfParts of the temp folder into the target file.</summary>
        public static void RebuildFileFromParts(int numberOfParts, string fullPathWithFileName, string tempDir, int bufferSize)
        {
            string folder = Path.GetDirectoryName(fullPathWithFileName);
            if (!string.IsNullOrEmpty(folder))
                Directory.CreateDirectory(folder);
            if (File.Exists(fullPathWithFileName))
                File.SetAttributes(fullPathWithFileName, FileAttributes.Normal);
            using (FileStream output = new FileStream(fullPathWithFileName, FileMode.Create, FileAccess.Write, FileShare.None, Math.Max(bufferSize, 4096)))
            {
                for (int i = 1; i <= numberOfParts; i++)
                {
                    byte[] part = File.ReadAllBytes(Path.Combine(tempDir, BuildChunkFileName(i)));
                    output.Write(part, 0, part.Length);
                }
            }
        }

        public static void CleanupTempDir(string tempDir)
        {
            if (Directory.Exists(tempDir))
                Directory.Delete(tempDir, true);
        }
    }
}
