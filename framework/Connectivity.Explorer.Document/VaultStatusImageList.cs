using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.Document
{
    /// <summary> The images of the vault status icon column ("File!VaultStatus") of file and item grids. </summary>
    public class VaultStatusImageList : ExplorerImageList
    {
        public VaultStatusImageList()
            : base(() => DocumentImages.GetImage(DocumentImages.ImageIds16.InventorVaultStatus))
        {
        }
    }
}
