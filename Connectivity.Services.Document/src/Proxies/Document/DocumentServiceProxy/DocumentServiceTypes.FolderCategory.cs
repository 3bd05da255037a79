namespace Connectivity.Proxies.Document.DocumentServiceProxy
{
    public partial class Folder
    {
        /// <summary> The folder's category; null while it has none (a later server member). </summary>
        public CatInfo Cat { get; set; }
    }
}
