using System;
using System.Drawing;
using System.IO;

namespace Autodesk.DataManagement.Client.Framework.Internal
{
    public static partial class ImageUtils
    {
        /// <summary> The image stored in a thumbnail property's bytes (as ImageToBytes writes them); null for none or unreadable bytes. </summary>
        public static Image ClipBoardFormatToImage(byte[] bytes)
        {
            if (bytes == null || bytes.Length == 0)
                return null;
            try
            {
                using (MemoryStream stream = new MemoryStream(bytes))
                    return new Bitmap(Image.FromStream(stream));
            }
            catch (ArgumentException)
            {
                return null;
            }
        }
    }
}
