using System.Drawing;

namespace Connectivity.Request.Item
{
    /// <summary> The images of the item requests: the thumbnail an item without one shows (a blank picture). </summary>
    public static class Resource
    {
        private static Image s_emptyItemThumbnail;

        public static Image EmptyItemThumbnail
        {
            get { return s_emptyItemThumbnail ?? (s_emptyItemThumbnail = new Bitmap(96, 96)); }
        }
    }
}
