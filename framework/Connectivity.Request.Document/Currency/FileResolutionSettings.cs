namespace Connectivity.Request.Document.Currency
{
    /// <summary> How the references of files being downloaded are resolved. </summary>
    public class FileResolutionSettings
    {
        /// <summary> Whether a resolve cache is built for the download (off while printing). </summary>
        public bool CreateResolveCache { get; set; } = true;

        /// <summary> Whether reference resolution is skipped altogether. </summary>
        public bool IgnoreResolve { get; set; }
    }
}
