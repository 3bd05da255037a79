// Stand-in for WPF's PresentationCore (absent under Mono): an image is kept as its source stream's
// bytes; nothing is decoded or rendered.
using System.ComponentModel;
using System.IO;
using System.Windows;

namespace System.Windows.Media
{
    public abstract class ImageSource : Freezable
    {
    }
}

namespace System.Windows.Media.Imaging
{
    public enum BitmapCacheOption
    {
        Default = 0,
        OnDemand = 0,
        OnLoad = 1,
        None = 2
    }

    public abstract class BitmapSource : ImageSource
    {
    }

    /// <summary> An image read from a stream between BeginInit and EndInit (the bytes are kept). </summary>
    public class BitmapImage : BitmapSource, ISupportInitialize
    {
        public BitmapCacheOption CacheOption { get; set; }

        public Stream StreamSource { get; set; }

        /// <summary> The image's bytes, read at EndInit. </summary>
        public byte[] Data { get; private set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            if (StreamSource == null)
                return;
            using (var copy = new MemoryStream())
            {
                StreamSource.CopyTo(copy);
                Data = copy.ToArray();
            }
        }

        /// <summary> The stand-in image cannot be frozen (Mono's Freezable has no freezing). </summary>
        protected override bool FreezeCore(bool isChecking)
        {
            return false;
        }

        protected override Freezable CreateInstanceCore()
        {
            return new BitmapImage();
        }
    }
}
