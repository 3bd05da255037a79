namespace BulkUpload.Logger
{
    /// <summary>
    /// Severity of a trace line; Error lines are always written, Level1 and Level2 are step and
    /// detail traces.
    /// </summary>
    public enum LogLevel
    {
        Error = 0,
        Warning = 3,
        Level1 = 1,
        Level2 = 2,
    }
}
