using System.Drawing;

namespace Connectivity.Explorer.Document
{
    /// <summary>
    /// The image catalog of documents and their links. No image files ship, so each image is a
    /// blank placeholder of its size.
    /// </summary>
    public static class DocumentImages
    {
        public enum ImageIds16
        {
            ItemBomRow_VaultStatus_16x16,
            InventorVaultStatus,
            LockSilver,
            OutOfDate,
            TaskIncompleteOverdue,
            VaultStatus_CheckedIn,
        }

        public static Image GetImage(ImageIds16 id)
        {
            return new Bitmap(16, 16);
        }
    }
}
