/*
 * Turns named bitmaps from the resource file into WPF image sources the first time each is asked
 * for, then keeps them by name. Each icon property calls Get on every read, and every read after
 * the first gets the same frozen instance back from the cache.
 */
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Media.Imaging;

namespace DataManagement.Common.Messaging.Viewer.Utils
{
    /// <summary>
    /// The viewer's icons, made once from the bitmaps of Resource.resx.
    /// </summary>
    internal static class ImageMgr
    {
        /// <summary>
        /// Keyed by resource name, and also used as the lock that serialises creation.
        /// </summary>
        private static readonly Dictionary<string, BitmapSource> s_images = new Dictionary<string, BitmapSource>();

        public static BitmapSource ProcessIcon => Get("process");
        public static BitmapSource FileIcon => Get("IconFile");
        public static BitmapSource XIcon => Get("x");
        public static BitmapSource InfoIcon => Get("information");
        public static BitmapSource ErrorIcon => Get("error_db");
        public static BitmapSource WarningIcon => Get("warning");
        public static BitmapSource ArrowGreenRight => Get("arrow_right_green");
        public static BitmapSource ArrowBlueLeft => Get("arrow_left_blue");
        public static BitmapSource ValuePropsIcon => Get("ValueProps");
        public static BitmapSource PropDetailsIcon => Get("PropDetails");

        private static BitmapSource Get(string name)
        {
            // Without the lock, two threads missing the same name at once could both build it, and
            // the second Add would throw on the duplicate key.
            lock (s_images)
            {
                BitmapSource source;
                if (!s_images.TryGetValue(name, out source))
                {
                    var stream = new MemoryStream();
                    ((System.Drawing.Bitmap)Resource.ResourceManager.GetObject(name, Resource.Culture)).Save(stream, ImageFormat.Png);
                    // Save leaves the stream at its end, so it is rewound for the decoder to read
                    // from the start.
                    stream.Position = 0;
                    // OnLoad reads all the pixels now, so the image no longer needs the stream.
                    source = BitmapFrame.Create(stream, BitmapCreateOptions.None, BitmapCacheOption.OnLoad);
                    // A frozen image is read-only and can be used from any thread, not just the
                    // one that made it.
                    source.Freeze();
                    s_images.Add(name, source);
                }
                return source;
            }
        }
    }
}
