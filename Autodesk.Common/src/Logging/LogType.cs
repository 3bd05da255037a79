namespace Autodesk.Common.Logging
{
    /// <summary>
    /// The severity of a log entry.
    /// </summary>
    public enum LogType
    {
        Debug,
        Info,
        Warning,
        Error
    }
}
