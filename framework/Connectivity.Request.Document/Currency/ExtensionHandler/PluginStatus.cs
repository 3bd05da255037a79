/*
 * Holds one handler's report on one file: its name, a status code and an optional message, all
 * fixed at construction.
 */
namespace Connectivity.Request.Document.Currency.ExtensionHandler
{
    /// <summary> What a handler reports for one file of an operation. </summary>
    public partial class PluginStatus
    {
        public enum PluginStatusCode
        {
            OK,
            Successful,
            Warning,
            /// <summary>
            /// Success in the other partial is false only for Error, so OK, Successful and Warning
            /// all count as success.
            /// </summary>
            Error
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

        public override string ToString()
        {
            // For example, "a.ipt" with Warning and message "late" gives "a.ipt: Warning - late";
            // a null or empty message drops the dash part.
            return FileName + ": " + StatusCode + (string.IsNullOrEmpty(Message) ? string.Empty : " - " + Message);
        }
    }
}
