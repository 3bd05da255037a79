namespace DataManagement.Common.Messaging
{
    /// <summary>
    /// Kind of a log message: a single message, the begin of a timed message (with or without
    /// child messages) or its end.
    /// </summary>
    public enum MessageType
    {
        MessageNoChildren,
        MessageBeginWithChildren,
        MessageBeginNoChildren,
        MessageEnd
    }
}
