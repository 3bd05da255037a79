using System;
using System.IO;
using Parts = Connectivity.Proxies.Utils.ResourcePartsUtils;

namespace Connectivity.Request.Vault.Request.Authentication
{
    /// <summary>
    /// Splitting of package transfers into parts: part sizes, reading a part from a stream, and
    /// joining downloaded parts (numbered from 1) kept in a temp folder.
    /// </summary>
    public static class ResourcePartsUtils
    {
        /// <summary>The largest content fetched in one call (the proxies' part size).</summary>
        public static long GetPartSizeInBytes()
        {
            return Parts.PartSizeInBytes;
        }

        /// <summary>The size of one uploaded part, and of the buffer that joins parts.</summary>
        public static long GetFileReadBufferSizeInBytes()
        {
            return Parts.FileReadBufferSizeInBytes;
        }

        /// <summary>Reads up to count bytes from the stream's current position.</summary>
        public static byte[] GetFileStreamBytes(Stream stream, long count)
        {
            return Parts.GetFileBytes(stream, count);
        }

        public static string GetChunkingTempDir()
        {
            return Parts.GetChunkingTempDir();
        }

        public static string BuildChunkFileName(int index)
        {
            return Parts.BuildChunkFileName(index);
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
            Parts.CleanupTempDir(tempDir);
        }
    }
}
