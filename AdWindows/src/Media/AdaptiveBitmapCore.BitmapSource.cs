using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.IO;

namespace Autodesk.Windows.Media
{
    /// <summary>
    /// Represents an adaptive bitmap.
    /// </summary>
    internal sealed class AdaptiveBitmapCore : AdaptiveBitmapCore<BitmapSource>
    {
        /// <summary>
        /// Wraps one decoded frame and reads its DPI, format and size straight from the source.
        /// </summary>
        private sealed class Frame : IFrame
        {
            public Frame(BitmapSource source)
            {
                this.Source = source;
            }

            public BitmapSource Source { get; private set; }

            public Windows.DpiValue Dpi
            {
                get { return this.Source.DpiValue(); }
            }

            public PixelFormat Format
            {
                get { return this.Source.Format; }
            }

            public Size Size
            {
                get { return this.Source.Size(); }
            }

            public BitmapSource Get()
            {
                return AdaptiveBitmapDefault.ConvertFormat(this.Source);
            }

            /// <summary>
            /// The scale is applied first and the DPI is converted afterwards, so the pixel size
            /// comes from the scale alone.
            /// </summary>
            public BitmapSource Get(ScaleFactor scale, Windows.DpiValue dpi)
            {
                return Autodesk.Windows.Media.AdaptiveBitmapDefault.ConvertDpi(
                    new TransformedBitmap(this.Source, scale.ToScaleTransform()), new Windows.DpiValue2D(dpi));
            }
        }

        /// <summary>
        /// Adds a BitmapDecoder as a frame.
        /// </summary>
        /// <param name="decoder">The decoder to add.</param>
        public void Add(BitmapDecoder decoder)
        {
            // Each decoder frame becomes its own frame, so a multi-frame icon or TIFF adds one
            // entry per resolution.
            foreach (var f in decoder.Frames)
                this.Add(new Frame(f));
        }

        /// <summary>
        /// Adds a stream as a frame.
        /// </summary>
        /// <param name="stream">The stream to add.</param>
        public void Add(Stream stream)
        {
            // DelayCreation postpones decoding until a frame is first used, so the stream must
            // stay open and readable until then.
            this.Add(BitmapDecoder.Create(stream,
                BitmapCreateOptions.PreservePixelFormat | BitmapCreateOptions.DelayCreation,
                BitmapCacheOption.Default));
        }

        /// <summary>
        /// Adds content at the specified Uniform Resource Identifier (URI) as a frame.
        /// </summary>
        /// <param name="uri">The Uniform Resource Identifier (URI) for the content to add.</param>
        public void Add(Uri uri)
        {
            // With DelayCreation, a bad or unreachable URI may only fail when a frame is first
            // read rather than here.
            this.Add(BitmapDecoder.Create(uri,
                BitmapCreateOptions.PreservePixelFormat | BitmapCreateOptions.DelayCreation,
                BitmapCacheOption.Default));
        }
    }
}
