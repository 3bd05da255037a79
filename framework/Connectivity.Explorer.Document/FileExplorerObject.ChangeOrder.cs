namespace Connectivity.Explorer.Document
{
    public partial class FileExplorerObject
    {
        /// <summary> Set when the file's change-order state changed, so views refresh it even when its lifecycle state did not change. </summary>
        public bool COStateChanged { get; set; }
    }
}
