/*
 * Computes a file's CRC-32 by streaming its bytes through a 256-entry lookup table, built once
 * when the class is first used, and returns the result as a signed int.
 */
using System.IO;
using Autodesk.DataManagement.Client.Framework.Currency;

namespace Autodesk.DataManagement.Client.Framework.Internal
{
    /// <summary> The CRC-32 (IEEE 802.3) of a local file's bytes. </summary>
    public static class ChecksumUtil
    {
        private static readonly uint[] s_table = CreateTable();

        private static uint[] CreateTable()
        {
            uint[] table = new uint[256];
            for (uint n = 0; n < 256; n++)
            {
                // Each entry is the register after shifting byte n through eight bit steps, so the
                // main loop can handle a whole byte with one lookup.
                uint c = n;
                for (int k = 0; k < 8; k++)
                    c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                table[n] = c;
            }
            return table;
        }

        public static int CalcCRC32(FilePathAbsolute file)
        {
            uint crc = 0xFFFFFFFFu;
            byte[] buffer = new byte[81920];
            using (FileStream stream = new FileStream(file.FullPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                int read;
                while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
                    for (int i = 0; i < read; i++)
                        crc = s_table[(crc ^ buffer[i]) & 0xFF] ^ (crc >> 8);
            }
            // The final inversion undoes the all-ones start, so an empty file gives 0; results at
            // or above 2^31 come out negative.
            return unchecked((int)(crc ^ 0xFFFFFFFFu));
        }
    }
}
