namespace CaldeLio.SWDMProvider.Enums
{
    /// <summary>
    /// Sequential values from 0. None is the default, so an unset value reads as success.
    /// </summary>
    public enum TableError
    {
        TableErrorNone, // The call succeeded
        TableErrorFailed, // The call failed for an unknown reason
        TableErrorNotSupported // The call failed because the ISwDMTable object does not support it
    }
}
