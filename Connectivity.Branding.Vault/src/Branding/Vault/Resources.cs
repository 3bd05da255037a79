using System.Drawing;

namespace Connectivity.Branding.Vault
{
    /// <summary>
    /// Branding images. The artwork was not shipped: each image is a blank placeholder of the About
    /// box's size.
    /// </summary>
    public static class Resources
    {
        public static Image AboutDialogImage_Basic
        {
            get { return Placeholder(); }
        }

        public static Image AboutDialogImage_Wkg
        {
            get { return Placeholder(); }
        }

        public static Image AboutDialogImage_Pro
        {
            get { return Placeholder(); }
        }

        public static Image AboutDialogImage_Office
        {
            get { return Placeholder(); }
        }

        private static Image Placeholder()
        {
            return new Bitmap(410, 120);
        }
    }
}
