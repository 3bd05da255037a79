using Autodesk.DataManagement.Client.Framework.Forms.SkinUtils;

namespace Connectivity.Explorer.Framework
{
    public abstract partial class ExplorerApp
    {
        private static readonly ImageResourceManager s_imageManager = new ImageResourceManager();

        /// <summary> The client's image pools, which the plug-ins merge their images into. </summary>
        public static ImageResourceManager ImageManager
        {
            get { return s_imageManager; }
        }
    }
}
