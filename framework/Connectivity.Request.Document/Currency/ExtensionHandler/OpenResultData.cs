namespace Connectivity.Request.Document.Currency.ExtensionHandler
{
    /// <summary> What an open handler tells its caller to start (or that the file is already open). </summary>
    public class OpenResultData
    {
        public string ApplicationPath { get; set; }

        public string Argument { get; set; }

        public string FileToOpen { get; set; }

        public string ProcessStartInfoVerb { get; set; }

        public bool OpenFileUsingShell { get; set; }

        public bool AlreayOpened { get; set; }

        public bool FoundProcess { get; set; }

        /// <summary> How the application found differs from the one the file was saved by. </summary>
        public object ApplicationDifference { get; set; }

        public string ErrorMessage { get; set; }

        public string WarningMessage { get; set; }
    }
}
