/*
 * Converts GDI+ bitmaps, GDI bitmap handles, icons and resource entries into WPF bitmap sources. A
 * bitmap goes through DrawingAdaptiveBitmapCore, is locked into a 32-bit layout and is copied into
 * a BitmapSource, then passed to AdaptiveBitmapDefault.Marker.Draw with the scale the core chose.
 * Handles take a WPF path for DIB sections and the GDI+ path otherwise, and icons and resource
 * bitmaps reuse the GDI+ path. The class is also a BitmapSource that forwards its size, format,
 * resolution, palette and pixel copies to a wrapped source.
 */
using Autodesk.Windows.Forms;
using Autodesk.Windows.Media;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Resources;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Autodesk.Windows.Interop
{
    public sealed class InteropAdaptiveBitmap : BitmapSource
    {
        private BitmapSource _source;

        /// <summary>
        /// Handlers added here are discarded, so subscribers never receive this event.
        /// </summary>
        public override event EventHandler<ExceptionEventArgs> DecodeFailed
        {
            add { }
            remove { }
        }

        public override double DpiX
        {
            get { return _source.DpiX; }
        }

        public override double DpiY
        {
            get { return _source.DpiY; }
        }

        public override System.Windows.Media.PixelFormat Format
        {
            get { return _source.Format; }
        }

        public override BitmapPalette Palette
        {
            get { return _source.Palette; }
        }

        public override int PixelHeight
        {
            get { return _source.PixelHeight; }
        }

        public override int PixelWidth
        {
            get { return _source.PixelWidth; }
        }

        private InteropAdaptiveBitmap(BitmapSource source)
        {
            _source = source;
        }

        /// <summary>
        /// Freezable calls this when it needs a fresh instance, as when cloning; the new instance
        /// wraps an empty BitmapImage.
        /// </summary>
        protected override Freezable CreateInstanceCore()
        {
            return new InteropAdaptiveBitmap(new BitmapImage());
        }

        public override void CopyPixels(Array pixels, int stride, int offset)
        {
            _source.CopyPixels(pixels, stride, offset);
        }

        public override void CopyPixels(Int32Rect sourceRect, Array pixels, int stride, int offset)
        {
            _source.CopyPixels(sourceRect, pixels, stride, offset);
        }

        public override void CopyPixels(Int32Rect sourceRect, IntPtr buffer, int bufferSize, int stride)
        {
            _source.CopyPixels(sourceRect, buffer, bufferSize, stride);
        }

        public static BitmapSource FromBitmap(Bitmap bitmap)
        {
            if (bitmap == null)
                return null;

            DrawingAdaptiveBitmapCore core = new DrawingAdaptiveBitmapCore();
            core.Add(bitmap);
            core.Get();

            // Images with an alpha channel are read as 32-bit ARGB and others as 32-bit RGB. The
            // WPF format is picked from the same flag.
            bool alpha = core.CurrentBitmap.PixelFormat.HasFlag(System.Drawing.Imaging.PixelFormat.Alpha);

            using (BitmapDataDisposable data = core.CurrentBitmap.LockBitsDisposable(ImageLockMode.ReadOnly, alpha ? System.Drawing.Imaging.PixelFormat.Format32bppArgb : System.Drawing.Imaging.PixelFormat.Format32bppRgb))
                return AdaptiveBitmapDefault.Marker.Draw(FromBitmap(data, core.CurrentBitmap.DpiValue2D(), alpha ? AdaptiveBitmapDefault.FormatA : AdaptiveBitmapDefault.Format), Colors.Yellow, core.CurrentScale);
        }

        private static unsafe BitmapSource FromBitmap(BitmapDataDisposable data, DpiValue2D dpi, System.Windows.Media.PixelFormat format)
        {
            // A positive stride means the rows run top-down in memory, so the whole locked buffer
            // of stride times height bytes is handed over at once.
            if (data.Stride > 0)
                return BitmapSource.Create(data.Width, data.Height, dpi.X, dpi.Y, format, null, data.Scan0, data.Stride * data.Height, data.Stride);

            // A negative stride means a bottom-up image. Scan0 still points at the top row, but
            // later rows sit at lower addresses, so the rows are copied one at a time into the
            // top-down back buffer.
            WriteableBitmap result = new WriteableBitmap(data.Width, data.Height, dpi.X, dpi.Y, format, null);

            using (result.LockDisposable(true))
            {
                // For 10 pixels of 32 bits the stride is -40. Row 2 then starts at Scan0 - 80, and
                // 40 bytes are copied into back-buffer row 2.
                for (int i = 0; i < data.Height; ++i)
                    System.Buffer.MemoryCopy((void*)(data.Scan0 + data.Stride * i), (void*)(result.BackBuffer + result.BackBufferStride * i), result.BackBufferStride, -data.Stride);
            }

            return result;
        }

        public static unsafe BitmapSource FromHBitmap(IntPtr bitmap, bool destroy)
        {
            if (bitmap == IntPtr.Zero)
                return null;

            bool isDibSection = false;
            // GetObject fills a DIBSECTION and returns its full size only for DIB sections. Other
            // bitmaps return a smaller structure, which leaves isDibSection false.
            int size = Marshal.SizeOf<NativeMethods.DIBSECTION>();
            NativeMethods.DIBSECTION dsection;
            if (NativeMethods.GetObject(bitmap, size, (IntPtr)(&dsection)) == size)
                isDibSection = true;

            if (isDibSection)
            {
                // The WPF result is converted to system DPI and later drawn by the marker at scale
                // one.
                BitmapSource result = AdaptiveBitmapDefault.ConvertDpi(System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(bitmap, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions()), DpiValue2D.System);

                // The handle is deleted only after WPF has finished reading it; with destroy
                // false, the caller keeps ownership.
                if (destroy)
                    NativeMethods.DeleteObject(bitmap);

                return AdaptiveBitmapDefault.Marker.Draw(result, Colors.Yellow, ScaleFactor.One);
            }
            else
            {
                // Image.FromHbitmap copies the GDI bitmap, so the handle can be deleted once
                // conversion is done. The copy is disposed on leaving the block.
                using (Bitmap image = (Bitmap)Image.FromHbitmap(bitmap))
                {
                    BitmapSource result = FromBitmap(image);

                    if (destroy)
                        NativeMethods.DeleteObject(bitmap);

                    return result;
                }
            }
        }

        public static BitmapSource FromHBitmap(IntPtr bitmap, bool destroy, System.Windows.Media.Color transparent)
        {
            BitmapSource result = FromHBitmap(bitmap, destroy);

            if (result == null)
                return null;

            // Pixels of the given colour are mapped to fully transparent. A null result from a
            // zero handle passes straight through.
            return new ColorReplacedBitmap(result, new Dictionary<System.Windows.Media.Color, System.Windows.Media.Color>() { { transparent, Colors.Transparent } });
        }

        public static BitmapSource FromIcon(Icon icon)
        {
            if (icon == null)
                return null;

            using (Bitmap bitmap = icon.ToBitmap())
            {
                // The icon's bitmap is set to the standard resolution before conversion, so a
                // fixed resolution goes into FromBitmap.
                bitmap.SetResolution(DpiValue2D.Standard);
                return FromBitmap(bitmap);
            }
        }

        public static BitmapSource FromResourceManager(ResourceManager resource, string name)
        {
            if (resource == null)
                return null;

            if (string.IsNullOrEmpty(name))
                return null;

            // A missing resource yields null here and falls through to the null result, as does
            // any object type not handled below.
            object data = resource.GetObject(name);

            if (data is Bitmap bitmap)
                return FromBitmap(bitmap);
            else if (data is Icon icon)
                return FromIcon(icon);
            else if (data is byte[] buffer)
            {
                try
                {
                    // Raw bytes are decoded by AdaptiveBitmapCore from a stream. A
                    // NotSupportedException during decoding is swallowed, and the method then
                    // returns null.
                    using (System.IO.MemoryStream stream = new System.IO.MemoryStream(buffer))
                    {
                        AdaptiveBitmapCore core = new AdaptiveBitmapCore();

                        core.Add(stream);
                        core.Get();

                        return AdaptiveBitmapDefault.Marker.Draw(core.CurrentBitmap, Colors.Yellow, core.CurrentScale);
                    }
                }
                catch (NotSupportedException)
                {

                }
            }

            return null;
        }
    }
}
