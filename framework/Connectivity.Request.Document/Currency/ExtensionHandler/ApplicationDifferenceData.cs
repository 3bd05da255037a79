namespace Connectivity.Request.Document.Currency.ExtensionHandler
{
    /// <summary> The application a file was saved by and the one that is about to open it, when they differ. </summary>
    public class ApplicationDifferenceData
    {
        public string SavedByApplicationDesc { get; set; }

        public string OpeningApplicationDesc { get; set; }
    }
}
