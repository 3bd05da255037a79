/*
 * Bridges System.Drawing and WPF imaging. A two-way table pairs each GDI+ pixel format with its
 * WPF counterpart. ToSDBitmap uses that table to build a GDI+ bitmap with the same pixels, palette
 * and resolution as a WPF source. The size helpers turn integer and float sizes into WPF's
 * double-based size.
 */
using Autodesk.Windows.Forms;
using Autodesk.Windows.Media;
using System.Drawing;
using System.Windows;
using System.Windows.Media.Imaging;
using drw = System.Drawing.Imaging;
using wpf = System.Windows.Media;

namespace Autodesk.Windows.Interop
{
    public static class InteropExtensions
    {
        /// <summary>
        /// Lookups run in both directions; a format absent from the table gets the fallback chosen
        /// by each converter method below.
        /// </summary>
        private static readonly BiDictionary<drw.PixelFormat, wpf.PixelFormat> PixelFormatDictionary = new BiDictionary<drw.PixelFormat, wpf.PixelFormat>()
        {
            { drw.PixelFormat.Format1bppIndexed, wpf.PixelFormats.Indexed1 },
            { drw.PixelFormat.Format4bppIndexed, wpf.PixelFormats.Indexed4 },
            { drw.PixelFormat.Format8bppIndexed, wpf.PixelFormats.Indexed8 },

            { drw.PixelFormat.Format16bppGrayScale, wpf.PixelFormats.Gray16 },
            { drw.PixelFormat.Format16bppRgb555, wpf.PixelFormats.Bgr555 },
            { drw.PixelFormat.Format16bppRgb565, wpf.PixelFormats.Bgr565 },
            { drw.PixelFormat.Format24bppRgb, wpf.PixelFormats.Bgr24 },
            { drw.PixelFormat.Format32bppRgb, wpf.PixelFormats.Bgr32 },
            { drw.PixelFormat.Format32bppArgb, wpf.PixelFormats.Bgra32 },
            { drw.PixelFormat.Format32bppPArgb, wpf.PixelFormats.Pbgra32 },
            { drw.PixelFormat.Format48bppRgb, wpf.PixelFormats.Rgb48 },
            { drw.PixelFormat.Format64bppArgb, wpf.PixelFormats.Rgba64 },
            { drw.PixelFormat.Format64bppPArgb, wpf.PixelFormats.Prgba64 }
        };

        public static Bitmap ToSDBitmap(this BitmapSource bitmap)
        {
            // The size and mapped format come from the source; a source format missing from the
            // table maps to Undefined.
            Bitmap result = new Bitmap(bitmap.PixelWidth, bitmap.PixelHeight, bitmap.Format.ToSDPixelFormat());

            try
            {
                // The WPF source writes straight into the locked GDI+ buffer, whose size is stride
                // times height bytes.
                using (BitmapDataDisposable data = result.LockBitsDisposable(drw.ImageLockMode.WriteOnly, result.PixelFormat))
                    bitmap.CopyPixels(bitmap.PixelRect(), data.Scan0, data.Stride * data.Height, data.Stride);

                // Indexed formats need the source palette so the indices map to the same colours.
                if (bitmap.Palette != null)
                {
                    // Palette returns a copy, so the entries are edited on that copy and the
                    // property is assigned back. The loop stops at the shorter of the two
                    // palettes.
                    drw.ColorPalette palette = result.Palette;
                    for (int i = 0; i < bitmap.Palette.Colors.Count && i < palette.Entries.Length; i++)
                    {
                        wpf.Color c = bitmap.Palette.Colors[i];
                        palette.Entries[i] = System.Drawing.Color.FromArgb(c.A, c.R, c.G, c.B);
                    }
                    result.Palette = palette;
                }

                // The source's DPI is carried over so the bitmap keeps its physical size.
                result.SetResolution((float)bitmap.DpiX, (float)bitmap.DpiY);

                return result;
            }
            catch
            {
                // The partly built bitmap is disposed before the exception propagates, since the
                // caller never receives it.
                result.Dispose();
                throw;
            }
        }

        public static wpf.PixelFormat ToSWMPixelFormat(this drw.PixelFormat format)
        {
            // Unknown formats fall back to PixelFormats.Default, while ToSDPixelFormat falls back
            // to Undefined.
            return PixelFormatDictionary.TryGetSecondOrDefault(format, wpf.PixelFormats.Default);
        }

        public static drw.PixelFormat ToSDPixelFormat(this wpf.PixelFormat format)
        {
            return PixelFormatDictionary.TryGetFirstOrDefault(format, drw.PixelFormat.Undefined);
        }

        public static System.Windows.Size ToSWSize(this System.Drawing.Size size)
        {
            return new System.Windows.Size(size.Width, size.Height);
        }

        public static System.Windows.Size ToSWSize(this SizeF size)
        {
            return new System.Windows.Size(size.Width, size.Height);
        }
    }
}
