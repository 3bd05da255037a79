/*
 * Builds DPI-adaptive System.Drawing bitmaps and icons from byte arrays, streams, resource entries
 * or URIs. Each byte array, stream or resource path decodes a source bitmap, feeds every page
 * frame of it into a fresh DrawingAdaptiveBitmapCore, and returns a new Bitmap copied from the
 * core's CurrentBitmap, so the caller owns a result independent of the source. The Icon overloads
 * call the matching Bitmap overload and convert its result with ToIcon. The nested Wrapper lets
 * several frame objects share one GDI+ bitmap by tracking which page frame is active.
 */
using Autodesk.Windows.Interop;
using Autodesk.Windows.Media;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace Autodesk.Windows.Forms
{
    public static class AdaptiveImage
    {
        #region Bitmap

        /// <summary>Creates an adaptive System.Drawing.Bitmap based on byte[].</summary>
        /// <exception cref="ArgumentNullException"><paramref name="buffer"/> is null</exception>
        public static Bitmap Bitmap(byte[] buffer)
        {
            // The stream only has to live while the Stream overload runs, because that overload
            // returns an independent copy rather than the bitmap decoded from the stream.
            using (MemoryStream stream = new MemoryStream(buffer))
                return Bitmap(stream);
        }

        /// <summary>Creates an adaptive System.Drawing.Bitmap based on Stream.</summary>
        /// <exception cref="ArgumentNullException"><paramref name="stream"/> is null</exception>
        public static Bitmap Bitmap(Stream stream)
        {
            // GDI+ needs the stream kept open for a bitmap built from it, so this decoded source
            // is disposed on return and only the copy made by the private overload leaves the
            // method.
            using (Bitmap source = new Bitmap(stream))
                return Bitmap(source);
        }

        /// <summary>Seeks data in a System.Resources.ResourceManager and creates an adaptive System.Drawing.Bitmap.
        /// Supported data types: System.Drawing.Bitmap, System.Drawing.Icon, byte[]</summary>
        public static Bitmap Bitmap(System.Resources.ResourceManager resource, string name)
        {
            // A null resource and an unknown name both end in the default case, so the method
            // returns null rather than throwing.
            switch (resource?.GetObject(name))
            {
                case Bitmap bitmap:
                    // The object from GetObject is disposed after conversion, because only the
                    // adaptive copy is handed back.
                    using (bitmap)
                        return Bitmap(bitmap);
                case Icon icon:
                    using (icon)
                    using (Bitmap bitmap = icon.ToBitmap())
                    {
                        // The bitmap made from an icon gets the standard resolution, so Frame.Dpi
                        // and Frame.Size read that value for it.
                        bitmap.SetResolution(DpiValue2D.Standard);
                        return Bitmap(bitmap);
                    }
                case byte[] buffer:
                    return Bitmap(buffer);
                default:
                    return null;
            }
        }

        private static Bitmap Bitmap(Bitmap bitmap)
        {
            // A new core is used per call: every frame is added, Get is called for its effect on
            // the core, and CurrentBitmap is read afterwards.
            var adaptive = new DrawingAdaptiveBitmapCore();
            adaptive.Add(bitmap);
            adaptive.Get();
            // The copy matters because CurrentBitmap may be the caller's own bitmap, returned
            // through Frame.Get(), which the calling overloads dispose right after this returns.
            return new Bitmap(adaptive.CurrentBitmap);
        }

        /// <summary>Creates an adaptive System.Drawing.Bitmap from the default Autodesk.Windows.Forms.Resources.</summary>
        /// <exception cref="ArgumentNullException"><paramref name="uri"/> is null</exception>
        public static Bitmap Bitmap(Uri uri)
        {
            return new AdaptiveBitmap(uri).ToSDBitmap();
        }

        #endregion

        #region Icon

        /// <summary>Creates an adaptive System.Drawing.Icon based on byte[].</summary>
        /// <exception cref="ArgumentNullException"><paramref name="buffer"/> is null</exception>
        public static Icon Icon(byte[] buffer)
        {
            using (Bitmap bitmap = AdaptiveImage.Bitmap(buffer))
                return bitmap?.ToIcon();
        }

        /// <summary>Creates an adaptive System.Drawing.Icon based on <param name="stream" />.</summary>
        /// <exception cref="ArgumentNullException"><paramref name="stream"/> is null</exception>
        public static Icon Icon(Stream stream)
        {
            using (Bitmap bitmap = AdaptiveImage.Bitmap(stream))
                return bitmap?.ToIcon();
        }

        /// <summary>Seeks data in a System.Resources.ResourceManager and creates an adaptive System.Drawing.Icon.
        /// Supported data types: System.Drawing.Bitmap, System.Drawing.Icon, byte[].</summary>
        public static Icon Icon(System.Resources.ResourceManager resource, string name)
        {
            // A null from the resource lookup gives a null icon; otherwise the temporary bitmap is
            // disposed once ToIcon has built the icon from it.
            using (Bitmap bitmap = AdaptiveImage.Bitmap(resource, name))
                return bitmap?.ToIcon();
        }

        /// <summary>Creates an adaptive System.Drawing.Icon from the default Autodesk.Windows.Forms.Resources.</summary>
        /// <exception cref="ArgumentNullException"><paramref name="uri"/> is null</exception>
        public static Icon Icon(Uri uri)
        {
            using (Bitmap bitmap = AdaptiveImage.Bitmap(uri))
                return bitmap?.ToIcon();
        }

        #endregion
    }

    #region DrawingAdaptiveBitmapCore

    /// <summary>
    /// Feeds the core one IFrame per page frame of a System.Drawing bitmap. The frames read that
    /// bitmap lazily, so it must stay undisposed while the core works with them.
    /// </summary>
    internal sealed class DrawingAdaptiveBitmapCore : AdaptiveBitmapCore<Bitmap>
    {
        public void Add(Bitmap bitmap)
        {
            foreach (IFrame frame in DrawingAdaptiveBitmapCore.Wrapper.Frames(bitmap))
                Add(frame);
        }

        #region Wrapper

        private sealed class Wrapper
        {
            private static readonly System.Drawing.Imaging.FrameDimension _dimension = System.Drawing.Imaging.FrameDimension.Page;

            private readonly Bitmap _bitmap;
            /// <summary>
            /// Page frame currently selected in _bitmap; it starts at 0, matching the frame a newly
            /// loaded bitmap has active.
            /// </summary>
            private int _index;

            private Wrapper(Bitmap source)
            {
                _bitmap = source;
            }

            public static IEnumerable<IFrame> Frames(Bitmap source)
            {
                var wrapper = new Wrapper(source);
                // Frames are yielded lazily and share one Wrapper; the frame count is read once,
                // when enumeration starts.
                for (int i = 0, n = source.GetFrameCount(_dimension); i < n; ++i)
                    yield return new Frame(wrapper, i);
            }

            private sealed class Frame : IFrame
            {
                public Frame(Wrapper wrapper, int index)
                {
                    Wrapper = wrapper;
                    Index = index;
                }

                public Wrapper Wrapper { get; }

                public int Index { get; }

                public Bitmap Source
                {
                    get
                    {
                        // SelectActiveFrame runs only when another frame was active last, so
                        // reading frame 2 and then frame 0 switches the shared bitmap twice.
                        if (Wrapper._index != Index)
                        {
                            Wrapper._bitmap.SelectActiveFrame(_dimension, Index);
                            Wrapper._index = Index;
                        }
                        return Wrapper._bitmap;
                    }
                }

                public DpiValue Dpi
                {
                    get { return Source.DpiValue(); }
                }

                public PixelFormat Format
                {
                    get { return Source.PixelFormat.ToSWMPixelFormat(); }
                }

                public System.Windows.Size Size
                {
                    get
                    {
                        var factor = Source.DpiValue2D();
                        // When the resolution passes the check, the pixel size is scaled back to a
                        // logical size; otherwise the raw pixel size is used.
                        return factor.IsValid(AdaptiveBitmapDefault.Dpi) ?
                            factor.ToScaleFactor().Scale(Source.Size, ScaleFactorAction.Restore, ScaleFactorRounding.RoundAwayFromZero).ToSWSize() :
                            Source.Size.ToSWSize();
                    }
                }

                public Bitmap Get()
                {
                    // Returns the shared bitmap itself with this frame active, not a copy, so
                    // callers must not dispose it.
                    return Source;
                }

                public Bitmap Get(ScaleFactor scale, DpiValue dpi)
                {
                    //  Create a copy of the source and apply all sissing properties in this case dpi only.
                    var bitmap = new Bitmap(Source, scale.Scale(Source.Size, ScaleFactorAction.Scale, ScaleFactorRounding.RoundAwayFromZero));
                    // The new bitmap's size comes from scaling the active frame's pixel size, and
                    // it gets the requested dpi on both axes.
                    bitmap.SetResolution(dpi, dpi);
                    return bitmap;
                }
            }
        }

        #endregion
    }

    #endregion
}
