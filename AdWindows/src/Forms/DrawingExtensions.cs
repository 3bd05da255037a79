using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace Autodesk.Windows.Forms
{
    /// <summary>
    /// Helpers for System.Drawing that convert resolutions to DpiValue types and wrap native
    /// handles.
    /// </summary>
    public static class DrawingExtensions
    {
        #region Graphics

        /// <summary>Draws an image in pixel size.</summary>
        /// <exception cref="ArgumentNullException"><paramref name="graphics"/> or <paramref name="image"/> is null</exception>
        public static void DrawImagePixelSize(this Graphics graphics, Image image, int x, int y)
        {
            // Passing an explicit width and height stops GDI+ from rescaling by the image DPI, so
            // one image pixel maps to one device pixel.
            graphics.DrawImage(image, x, y, image.Width, image.Height);
        }

        #endregion

        #region Image / Bitmap

        /// <summary>Gets the DPI value of the image.
        /// The <paramref name="image" /> parameter cannot be null.</summary>
        public static DpiValue DpiValue(this Image image)
        {
            return DrawingExtensions.DpiValue(image, DpiValueComparer.Default);
        }

        /// <summary>Gets the DPI value of the image using the specified <see cref="DpiValueComparer"/>.
        /// The <paramref name="image" /> parameter cannot be null.</summary>
        public static DpiValue DpiValue(this Image image, DpiValueComparer comparer)
        {
            return image.DpiValue2D().ToDpiValue(comparer);
        }

        /// <summary>Gets the DPI values of the image.
        /// This method will return DPI equal to 0 if the resolution is not set for the image.
        /// The <paramref name="image" /> parameter cannot be null.</summary>
        public static DpiValue2D DpiValue2D(this Image image)
        {
            return new DpiValue2D((DpiValue)image.HorizontalResolution, (DpiValue)image.VerticalResolution);
        }

        /// <summary>Gets the DPI values of the graphics.
        /// The <paramref name="graphics" /> parameter cannot be null.</summary>
        public static DpiValue2D DpiValue2D(this Graphics graphics)
        {
            return new DpiValue2D((DpiValue)graphics.DpiX, (DpiValue)graphics.DpiY);
        }

        /// <summary>
        /// Locks the whole bitmap; dispose the result to unlock it.
        /// </summary>
        public static BitmapDataDisposable LockBitsDisposable(this Bitmap bitmap, ImageLockMode mode, PixelFormat format)
        {
            return new BitmapDataDisposable(bitmap, new Rectangle(Point.Empty, bitmap.Size), mode, format);
        }

        /// <summary>
        /// Creates a disposable representation of the BitmapData for this Bitmap.
        /// </summary>
        public static BitmapDataDisposable LockBitsDisposable(this Bitmap bitmap, Rectangle rect, ImageLockMode mode, PixelFormat format)
        {
            return new BitmapDataDisposable(bitmap, rect, mode, format);
        }

        /// <summary>Sets the resolution for this Bitmap equal to <paramref name="dpi" />.</summary>
        public static void SetResolution(this Bitmap bitmap, DpiValue2D dpi)
        {
            bitmap.SetResolution(dpi.X, dpi.Y);
        }

        /// <summary>Sets the resolution for this Bitmap to a specified pair of values <paramref name="x" />, <paramref name="y" />.
        /// The <paramref name="bitmap" /> parameter cannot be null.</summary>
        public static void SetResolution(this Bitmap bitmap, DpiValue x, DpiValue y)
        {
            bitmap.SetResolution((float)x, (float)y);
        }

        #endregion

        /// <summary>Converts the Bitmap to an Icon.</summary>
        /// <returns>Icon</returns>
        public static Icon ToIcon(this Bitmap bitmap)
        {
            // The mask is all zeros, so every pixel is taken from the colour bitmap.
            using (Bitmap mask = new Bitmap(bitmap.Width, bitmap.Height, PixelFormat.Format1bppIndexed))
            {
                NativeMethods.ICONINFO iconInfo = new NativeMethods.ICONINFO();
                iconInfo.fIcon = 1;

                IntPtr iconHandle = IntPtr.Zero;
                try
                {
                    // The HBITMAPs are set on iconInfo before CreateIconIndirect, so finally can
                    // delete whichever were created even if a later step throws.
                    iconInfo.hbmColor = bitmap.GetHbitmap();
                    iconInfo.hbmMask = mask.GetHbitmap();
                    iconHandle = NativeMethods.CreateIconIndirect(ref iconInfo);
                    // The clone owns its own handle, so the temporary icon handle can be destroyed
                    // in finally.
                    return (Icon)System.Drawing.Icon.FromHandle(iconHandle)?.Clone();
                }
                finally
                {
                    NativeMethods.DeleteObject(iconInfo.hbmColor);
                    NativeMethods.DeleteObject(iconInfo.hbmMask);
                    NativeMethods.DestroyIcon(iconHandle);
                }
            }
        }
    }

    /// <summary>
    /// Keeps a bitmap locked until Dispose calls UnlockBits; a second Dispose does nothing.
    /// </summary>
    public sealed class BitmapDataDisposable : IDisposable
    {
        private Bitmap _bitmap;
        private BitmapData _data;

        internal BitmapDataDisposable(Bitmap bitmap, Rectangle rect, ImageLockMode flags, PixelFormat format)
        {
            _bitmap = bitmap;
            // If LockBits throws, no instance is created, so there is nothing to unlock.
            _data = _bitmap.LockBits(rect, flags, format);
        }

        public int Height
        {
            get { return _data.Height; }
        }

        public PixelFormat PixelFormat
        {
            get { return _data.PixelFormat; }
        }

        public IntPtr Scan0
        {
            get { return _data.Scan0; }
        }

        public int Stride
        {
            get { return _data.Stride; }
        }

        public int Width
        {
            get { return _data.Width; }
        }

        public void Dispose()
        {
            if (_bitmap == null)
                return;

            _bitmap.UnlockBits(_data);
            _bitmap = null;
            _data = null;
        }
    }
}
