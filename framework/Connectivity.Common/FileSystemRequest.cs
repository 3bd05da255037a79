using System.IO;

namespace Connectivity.Common
{
    public static partial class FileSystemRequest
    {
        /// <summary>
        /// The checksum of a file's content as the document server keeps it (File.Cksum): the
        /// CRC-32 of the bytes, as a signed number.
        /// </summary>
        public static int CalcChecksum(string filePath)
        {
            uint crc = 0xFFFFFFFF;
            using (FileStream stream = File.OpenRead(filePath))
            {
                byte[] buffer = new byte[81920];
                int read;
                while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    for (int i = 0; i < read; i++)
                    {
                        crc ^= buffer[i];
                        for (int bit = 0; bit < 8; bit++)
                            crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
                    }
                }
            }
            return unchecked((int)~crc);
        }
    }
}
