using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FilePropertyUtils
{
    /// <summary>
    /// Thumbnail helpers of the property service: decode, scale and re-encode thumbnail images.
    /// </summary>
    public static class ThumbnailAndIconUtilities
    {
        /// <summary>
        /// The thumbnail the operating system's shell gives for a file. The Windows shell's
        /// thumbnail cache cannot be reached here (Mono), so there is none and the caller falls
        /// back to the file's own thumbnail.
        /// </summary>
        public static byte[] GetThumbnailAsBytes(string fileName, short maxImageSize, short quality)
        {
            return null;
        }

        public static Image ConvertBytesToThumbnailImage(byte[] bytes)
        {
            if (bytes == null || bytes.Length == 0)
                return null;
            using (var stream = new MemoryStream(bytes))
            using (var image = Image.FromStream(stream))
                return new Bitmap(image);
        }

        /// <summary>
        /// Scales the image so its longer side is maxImageSize, keeping its proportions; a smaller
        /// image is enlarged only when allowScaleUp is set.
        /// </summary>
        public static Image ScaleImage(Image image, short maxImageSize, bool allowScaleUp)
        {
            if (image == null)
                return null;
            var longer = Math.Max(image.Width, image.Height);
            if (maxImageSize <= 0 || longer == 0 || (longer <= maxImageSize && !allowScaleUp))
                return new Bitmap(image);
            var scale = (double)maxImageSize / longer;
            var scaled = new Bitmap(Math.Max(1, (int)Math.Round(image.Width * scale)), Math.Max(1, (int)Math.Round(image.Height * scale)));
            using (var graphics = Graphics.FromImage(scaled))
            {
                graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                graphics.DrawImage(image, 0, 0, scaled.Width, scaled.Height);
            }
            return scaled;
        }

        /// <summary>
        /// Encodes the bitmap as JPEG with the given quality (1–100).
        /// </summary>
        public static byte[] ConvertBitmapToOptimizedBytes(Bitmap bitmap, short quality)
        {
            if (bitmap == null)
                return null;
            var codec = ImageCodecInfo.GetImageEncoders().First(c => c.FormatID == ImageFormat.Jpeg.Guid);
            using (var parameters = new EncoderParameters(1))
            using (var stream = new MemoryStream())
            {
                parameters.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, (long)Math.Min((short)100, Math.Max((short)1, quality)));
                bitmap.Save(stream, codec, parameters);
                return stream.ToArray();
            }
        }
    }
}
