using System.Drawing;

namespace Connectivity.Explorer.WorkspaceSyncGUI
{
    /// <summary>
    /// The workspace sync screens' image catalog: the image of the plug-in's resources under the
    /// id's name; ids with no image in the resources get a blank placeholder of their size.
    /// </summary>
    internal static class WorkspaceSyncImages
    {
        public enum ImageIds16
        {
            AdminOptionsImage,
            Check_green,
            Error
        }

        public static Image GetImage(ImageIds16 id)
        {
            return (Image)Resource.ResourceManager.GetObject(id.ToString()) ?? new Bitmap(16, 16);
        }
    }
}
