/*
 * Extension method forms of both IconUtils.ToByteArray overloads: whole icon data, or one size
 * rendered as a bitmap in a given image format.
 */
namespace Autodesk.Common.ExtensionMethods
{
    using System.Drawing;
    using System.Drawing.Imaging;
    using Autodesk.Common.Drawing;

    public static class IconExtensions
    {
        public static byte[] ToByteArray(this Icon icon)
        {
            return IconUtils.ToByteArray(icon);
        }

        public static byte[] ToByteArray(this Icon icon, ImageFormat format, int size)
        {
            return IconUtils.ToByteArray(icon, format, size);
        }
    }
}
