using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Media.Imaging;

namespace Autodesk.Vault.EdmAddInSDK.Resources.Utils
{
    public static class ImageUtils
    {
        /// <summary> The bitmap as a WPF image, the form the host's ribbon buttons take. </summary>
        public static BitmapSource CreateBitmapSourceFromBitmap(Bitmap bitmap)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                bitmap.Save(stream, ImageFormat.Png);
                stream.Position = 0;
                BitmapImage image = new BitmapImage();
                image.BeginInit();
                image.CacheOption = BitmapCacheOption.OnLoad;
                image.StreamSource = stream;
                image.EndInit();
                // Frozen where the image can be (WPF); the stand-in under Mono cannot be.
                if (image.CanFreeze)
                    image.Freeze();
                return image;
            }
        }
    }
}
