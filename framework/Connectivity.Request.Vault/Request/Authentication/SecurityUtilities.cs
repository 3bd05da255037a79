using System.IO;
using System.Text;

namespace Connectivity.Request.Vault.Request.Authentication
{
    /// <summary>Reading and writing the local files of package transfers.</summary>
    public static class SecurityUtilities
    {
        /// <summary>Writes the bytes as they are (the encoding names the text they hold), replacing a read-only file.</summary>
        public static void SaveFileToDisk(byte[] content, string path, Encoding encoding)
        {
            string folder = Path.GetDirectoryName(path);
            if (!string.IsNullOrEmpty(folder))
                Directory.CreateDirectory(folder);
            if (File.Exists(path))
                File.SetAttributes(path, FileAttributes.Normal);
            File.WriteAllBytes(path, content ?? new byte[0]);
        }

        /// <summary>The whole content of a local file, read also while another process writes it.</summary>
        public static byte[] GetFileStream(string fileName)
        {
            return Connectivity.Proxies.Utils.SecurityUtilities.GetFileStream(fileName);
        }
    }
}
