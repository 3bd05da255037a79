using System.Drawing;

namespace Connectivity.Explorer.Framework
{
    /// <summary>
    /// The image catalog of the entity kinds (item, file). No image files ship, so each image is a
    /// blank placeholder of its size.
    /// </summary>
    public static class FoundationImages
    {
        public enum ImageIds16
        {
            Item,
            File,
        }

        public static Image GetImage(ImageIds16 id)
        {
            return new Bitmap(16, 16);
        }
    }
}
