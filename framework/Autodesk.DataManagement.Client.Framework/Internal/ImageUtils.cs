using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace Autodesk.DataManagement.Client.Framework.Internal
{
    /// <summary> Conversions of images for storing them as property values. </summary>
    public static partial class ImageUtils
    {
        /// <summary> The image as PNG bytes, or null for no image. </summary>
        public static byte[] ImageToBytes(Image image)
        {
            if (image == null)
                return null;
            using (MemoryStream stream = new MemoryStream())
            {
                image.Save(stream, ImageFormat.Png);
                return stream.ToArray();
            }
        }

        /// <summary> The icon drawn at the size, or null for no icon. </summary>
        public static Image GetImageFromIcon(Icon icon, int width, int height)
        {
            if (icon == null)
                return null;
            using (Icon sized = new Icon(icon, width, height))
            using (Bitmap bitmap = sized.ToBitmap())
                return new Bitmap(bitmap, width, height);
        }
    }
}
