using System;
using System.IO;

namespace Connectivity.Proxies.Utils
{
    /// <summary>Helpers of the proxies: service URL and timeout, and writing downloaded content.</summary>
    public static class SecurityUtilities
    {
        /// <summary>The URL with its host replaced by the given host (which may carry a port).</summary>
        public static string AdjustWebMethodUrlHostName(string url, string host)
        {
            if (string.IsNullOrEmpty(host))
                return url;
            UriBuilder builder = new UriBuilder(url);
            string[] parts = host.Split(':');
            builder.Host = parts[0];
            if (parts.Length > 1)
                builder.Port = int.Parse(parts[1]);
            return builder.Uri.ToString();
        }

        /// <summary>The timeout of web method calls: the "WebMethodTimeout" app setting in milliseconds, else the proxy's.</summary>
        public static int GetWebMethodTimeout(int defaultTimeout)
        {
            int timeout;
            string setting = System.Configuration.ConfigurationManager.AppSettings["WebMethodTimeout"];
            return int.TryParse(setting, out timeout) ? timeout : defaultTimeout;
        }

        /// <summary>
        /// Writes the content to the folder under the name, creating the folder and replacing a read-only file;
        /// given a local file's path (as the document services pass it), also one not yet written, to that file's folder.
        /// </summary>
        public static void SaveFileToDisk(byte[] content, string folder, string fileName)
        {
            if (File.Exists(folder) || string.Equals(Path.GetFileName(folder), fileName, StringComparison.OrdinalIgnoreCase))
                folder = Path.GetDirectoryName(folder);
            Directory.CreateDirectory(folder);
            string path = Path.Combine(folder, fileName);
            if (File.Exists(path))
                File.SetAttributes(path, FileAttributes.Normal);
            File.WriteAllBytes(path, content ?? new byte[0]);
        }

        /// <summary>The whole content of a local file, read also while another process writes it.</summary>
        public static byte[] GetFileStream(string fileName)
        {
            using (FileStream stream = File.Open(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                return ResourcePartsUtils.GetFileBytes(stream, stream.Length);
        }
    }
}
