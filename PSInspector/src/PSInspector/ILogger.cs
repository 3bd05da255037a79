namespace PSInspector
{
    /// <summary>
    /// A log that Logger implements; nothing calls through it yet.
    /// </summary>
    public interface ILogger
    {
    }
}
