/*
 * Builds a Bgra32 copy of a bitmap in which each pixel whose exact color is a key of the map is
 * rewritten to that key's value, then exposes the copy as a BitmapSource. The constructor does all
 * the work once: it converts the source to Bgra32 if needed, copies its pixels into a
 * WriteableBitmap's back buffer, and edits that buffer in place. Every override afterwards
 * forwards to the stored copy, so later edits to the map are not reflected.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media.Imaging;
using System.Windows.Media;
using System.Windows;

namespace Autodesk.Windows.Media
{
    /// <summary>
    /// Represents a bitmap which has the replaced colors.
    /// </summary>
    public class ColorReplacedBitmap : BitmapSource
    {
        /// <summary>
        /// Holds the finished bitmap that every override reads from; the constructor sets it on
        /// both paths.
        /// </summary>
        BitmapSource _source;

        /// <summary>
        /// Constructor of ColorReplacedBitmap.
        /// </summary>
        /// <param name="source">The source bitmap.</param>
        /// <param name="map">The mapping colors which have an original color as a key and a new color to replace with the original one.</param>
        public unsafe ColorReplacedBitmap(BitmapSource source, IDictionary<Color, Color> map)
        {
            // A null source yields an empty BitmapImage, which is also the path CreateInstanceCore
            // takes.
            if (source == null)
            {
                this._source = new BitmapImage();
                return;
            }

            // Converting fixes the byte layout, so the loop below can read each pixel as four
            // bytes in B, G, R, A order.
            if (source.Format != PixelFormats.Bgra32)
            {
                source = new FormatConvertedBitmap(source, PixelFormats.Bgra32, null, 0);
            }

            int width = source.PixelWidth;
            int height = source.PixelHeight;

            WriteableBitmap bitmap = new WriteableBitmap(width, height, source.DpiX, source.DpiY, PixelFormats.Bgra32, null);

            int bitmapStride = bitmap.BackBufferStride;
            int pixelBytes = (bitmap.Format.BitsPerPixel + 7) / 8; // 4 bytes (BGRA) for Bgra32

            using (bitmap.LockDisposable(dirtyAll: true))
            {
                // Int32Rect.Empty copies the whole image, and the buffer size of stride times
                // height covers every row of the back buffer.
                source.CopyPixels(Int32Rect.Empty, bitmap.BackBuffer, bitmapStride * height, bitmapStride);

                // A null or empty map leaves the copy identical to the converted source.
                if (map != null && map.Count > 0)
                {
                    byte* p = (byte*)bitmap.BackBuffer.ToPointer();

                    for (int y = 0; y < height; y++)
                    {
                        for (int x = 0; x < width; x++)
                        {
                            // Rows are addressed by stride, which can exceed width times 4; for
                            // example x = 2, y = 1 with a stride of 16 gives offset 16 + 8 = 24.
                            byte* p0 = p + bitmapStride * y + pixelBytes * x;

                            Color color = Color.FromArgb(p0[3], p0[2], p0[1], p0[0]);
                            Color newColor;
                            // The lookup needs an exact match on all four channels, alpha
                            // included, so a pixel that differs by one unit in any channel is left
                            // unchanged.
                            if (map.TryGetValue(color, out newColor))
                            {
                                p0[3] = newColor.A;
                                p0[2] = newColor.R;
                                p0[1] = newColor.G;
                                p0[0] = newColor.B;
                            }
                        }
                    }
                }
            }
            this._source = bitmap;
        }

        #region Override properties & methods

        /// <summary>
        /// Handlers added here are neither stored nor raised.
        /// </summary>
        public override event EventHandler<ExceptionEventArgs> DecodeFailed
        {
            add { }
            remove { }
        }

        public override double DpiX
        {
            get { return this._source.DpiX; }
        }

        public override double DpiY
        {
            get { return this._source.DpiY; }
        }

        public override PixelFormat Format
        {
            get { return this._source.Format; }
        }

        public override BitmapPalette Palette
        {
            get { return this._source.Palette; }
        }

        public override int PixelHeight
        {
            get { return this._source.PixelHeight; }
        }

        public override int PixelWidth
        {
            get { return this._source.PixelWidth; }
        }

        public override void CopyPixels(Array pixels, int stride, int offset)
        {
            this._source.CopyPixels(pixels, stride, offset);
        }

        public override void CopyPixels(Int32Rect sourceRect, Array pixels, int stride, int offset)
        {
            this._source.CopyPixels(sourceRect, pixels, stride, offset);
        }

        public override void CopyPixels(Int32Rect sourceRect, IntPtr buffer, int bufferSize, int stride)
        {
            this._source.CopyPixels(sourceRect, buffer, bufferSize, stride);
        }

        protected override Freezable CreateInstanceCore()
        {
            // Passing null takes the empty-image path in the constructor.
            return new ColorReplacedBitmap(null, null);
        }

        #endregion
    }
}
