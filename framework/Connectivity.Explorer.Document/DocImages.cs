using System.Drawing;

namespace Connectivity.Explorer.Document
{
    /// <summary>
    /// The image catalog of the document tabs' buttons. No image files ship, so each image is a
    /// blank placeholder of its size.
    /// </summary>
    public static class DocImages
    {
        public enum ImageIds16
        {
            RefsOn,
            RefsOff,
        }

        public static Image GetImage(ImageIds16 id)
        {
            return new Bitmap(16, 16);
        }

        public enum ImageIds32
        {
            General,
            OptionsIcon,
        }

        public static Image GetImage(ImageIds32 id)
        {
            return new Bitmap(32, 32);
        }
    }
}
