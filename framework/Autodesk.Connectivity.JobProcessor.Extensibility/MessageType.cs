namespace Autodesk.Connectivity.JobProcessor.Extensibility
{
    /// <summary>
    /// Kind of a log message. The handlers name the same kinds in several spellings; each
    /// spelling stands for one of the four kinds.
    /// </summary>
    public enum MessageType
    {
        Debug,
        Error,
        Warning,
        Information,

        eError = Error,
        kError = Error,
        eWarning = Warning,
        eInformation = Information,
        Info = Information,
        Informational = Information
    }
}
