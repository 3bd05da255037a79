using System.Drawing;

namespace Autodesk.DataManagement.Client.Framework.Forms.SkinUtils
{
    /// <summary>
    /// The themed images of the client framework. No image files ship, so each image is a blank
    /// placeholder of its size.
    /// </summary>
    public static class ImageResources
    {
        public enum ImageIds16
        {
            AddSwatch, Edit, Help, ItemCategory, LifecycleState, ObjectIndicator, Status
        }

        public static Image GetImage(ImageIds16 id)
        {
            return new Bitmap(16, 16);
        }

        /// <summary> The busy indicator shown while work runs. </summary>
        public static Image GetProgressCircle()
        {
            return new Bitmap(16, 16);
        }
    }
}
