/*
 * Computes the standard CRC-32 of a file's bytes. It reads the file in 80 KB blocks and feeds each
 * byte through a 256-entry lookup table that is built once, when the class is first used.
 */
using System;
using System.IO;

namespace Autodesk.Common.Algorithms
{
    /// <summary>
    /// Checksums of file contents.
    /// </summary>
    public static class Checksum
    {
        private static readonly uint[] Table = CreateTable();

        private static uint[] CreateTable()
        {
            var table = new uint[256];
            for (uint i = 0; i < 256; i++)
            {
                var value = i;
                for (var bit = 0; bit < 8; bit++)
                {
                    // Shifts right one bit and XORs in the reversed polynomial when the dropped
                    // bit was 1; eight rounds give the table entry for byte i.
                    value = (value & 1) != 0 ? 0xEDB88320u ^ (value >> 1) : value >> 1;
                }
                table[i] = value;
            }
            return table;
        }

        /// <summary>
        /// The CRC-32 (IEEE 802.3) of the file's bytes.
        /// </summary>
        public static Int32 CalculateCrc32(string fileName)
        {
            var crc = 0xFFFFFFFFu;
            // FileShare.ReadWrite lets the file be read while another process has it open for
            // writing.
            using (var stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                var buffer = new byte[81920];
                int read;
                while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    for (var i = 0; i < read; i++)
                    {
                        // The low byte of the running CRC, XORed with the data byte, picks the
                        // table entry, and the upper 24 bits shift down into it.
                        crc = Table[(crc ^ buffer[i]) & 0xFF] ^ (crc >> 8);
                    }
                }
            }
            // The final inversion matches the initial all-ones value; the unchecked cast keeps the
            // bits, so a CRC above 0x7FFFFFFF comes back negative.
            return unchecked((Int32)(crc ^ 0xFFFFFFFFu));
        }
    }
}
