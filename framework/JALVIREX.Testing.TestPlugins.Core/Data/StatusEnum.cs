namespace JALVIREX.Testing.TestPlugins.Core.Data
{
    /// <summary>The state of a row shown by a plug-in (each plug-in uses its own subset).</summary>
    public enum StatusEnum
    {
        None,
        OK,
        Ok,
        Success,
        Complete,
        UnChanged,
        Modified,
        QueueForUpdate,
        UpdateComplete,
        UpdateFailed,
        Error,
        Failed,
        MISSING,
        Circular,
        IsLink,
        RepeatedFound,
        RepeatedNotFound,
        exception,
    }
}
