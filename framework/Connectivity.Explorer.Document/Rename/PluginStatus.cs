namespace Connectivity.Explorer.Document
{
    /// <summary> What a rename, replace or copy handler reports for one file. </summary>
    public class PluginStatus
    {
        public enum PluginStatusCode
        {
            Success,
            WARNING,
            Failure,
            Fail
        }

        public PluginStatus(string fileName, PluginStatusCode statusCode, string message)
        {
            FileName = fileName;
            StatusCode = statusCode;
            Message = message;
        }

        public string FileName { get; private set; }

        public PluginStatusCode StatusCode { get; private set; }

        public string Message { get; private set; }

        /// <summary> Whether the file came through (a success or a warning). </summary>
        public bool Success
        {
            get { return StatusCode == PluginStatusCode.Success || StatusCode == PluginStatusCode.WARNING; }
        }

        public override string ToString()
        {
            return FileName + ": " + StatusCode + (string.IsNullOrEmpty(Message) ? string.Empty : " - " + Message);
        }
    }
}
