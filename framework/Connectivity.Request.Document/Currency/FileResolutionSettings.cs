namespace Connectivity.Request.Document.Currency
{
    /// <summary> How the references of files being downloaded are resolved. </summary>
    public class FileResolutionSettings
    {
        /// <summary> Whether a resolve cache is built for the download (off while printing). </summary>
        public bool CreateResolveCache { get; set; } = true;

        /// <summary> Whether reference resolution is skipped altogether. </summary>
        public bool IgnoreResolve { get; set; }

        /// <summary> The local Inventor project file the references are resolved through, if any. </summary>
        public string InventorProjectFilePath { get; set; }

        /// <summary> Whether the path map is resolved even where resolution would otherwise be skipped. </summary>
        public bool ForceResolveOfPathMap { get; set; }

        /// <summary> The local path each downloaded file (or its vault path) maps to. </summary>
        public FilePathMap PathMap { get; } = new FilePathMap();
    }
}
