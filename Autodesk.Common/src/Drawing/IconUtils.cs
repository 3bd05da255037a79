/*
 * Converts icons to and from byte arrays, either as whole icon data written by Icon.Save or as one
 * size rendered to a bitmap in a chosen image format.
 */
namespace Autodesk.Common.Drawing
{
    using System;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.IO;

    public static class IconUtils
    {
        public static byte[] ToByteArray(Icon icon)
        {
            if (icon == null)
            {
                throw new ArgumentNullException("icon");
            }

            using (var stream = new MemoryStream())
            {
                // Icon.Save writes the data in icon file format, so ToSmallestIcon can read these
                // bytes back.
                icon.Save(stream);
                return stream.ToArray();
            }
        }

        public static Icon ToSmallestIcon(byte[] value)
        {
            // There is no explicit null check here, so a null array fails in the MemoryStream
            // constructor.
            using (var stream = new MemoryStream(value))
            {
                return new Icon(stream);
            }
        }

        public static byte[] ToByteArray(Icon icon, ImageFormat format, int size)
        {
            // Icon(icon, size, size) picks the image in the source icon that best matches size by
            // size, and ToBitmap renders that image before it is saved in the given format.
            using (var sizedIcon = new Icon(icon, size, size))
            {
                using (Bitmap i = sizedIcon.ToBitmap())
                {
                    using (MemoryStream ms = new MemoryStream())
                    {
                        i.Save(ms, format);
                        return ms.ToArray();
                    }
                }
            }                
        }
    }
}
