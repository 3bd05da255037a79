using System;
using System.IO;

namespace Connectivity.Proxies.Utils
{
    /// <summary>
    /// Splitting of file transfers into parts: part size, reading a part from a stream, and
    /// joining downloaded parts kept in a temp folder.
    /// </summary>
    public static class ResourcePartsUtils
    {
        /// <summary>The largest content sent or fetched in one call: the "TransferPartSizeInBytes" app setting, else 4 MB.</summary>
        public static long PartSizeInBytes
        {
            get
            {
                long size;
                string setting = System.Configuration.ConfigurationManager.AppSettings["TransferPartSizeInBytes"];
                return long.TryParse(setting, out size) && size > 0 ? size : 4L * 1024 * 1024;
            }
        }

        /// <summary>The size of one uploaded part.</summary>
        public static long FileReadBufferSizeInBytes
        {
            get { return PartSizeInBytes; }
        }

        /// <summary>Reads up to count bytes from the stream's current position.</summary>
        public static byte[] GetFileBytes(Stream stream, long count)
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

        /// <summary>Joins parts 0 to numberOfParts - 1 of the temp folder into the target file.</summary>
        public static void RebuildFileFromParts(string fileName, int numberOfParts, string downloadToPath, string tempDir)
        {
            Directory.CreateDirectory(downloadToPath);
            string target = Path.Combine(downloadToPath, fileName);
            if (File.Exists(target))
                File.SetAttributes(target, FileAttributes.Normal);
            using (FileStream output = new FileStream(target, FileMode.Create, FileAccess.Write))
            {
                for (int i = 0; i < numberOfParts; i++)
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
