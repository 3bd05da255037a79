using System;
using System.Diagnostics;

namespace JALVIREX.Logger.Logging
{
    /// <summary>
    /// Values match the EventTypes flags so an event can be tested with a bitwise AND against the
    /// configured mask.
    /// </summary>
    public enum EventType
    {
        Error = 2,          // The event failed.
        Warning = 4,        // The event passed with the warning specified.
        Information = 8
    }
    [Flags]
    public enum EventTypes
    {
        Error = 2,          // The event failed.
        Warning = 4,        // The event passed with the warning specified.
        Information = 8,

        Standard = Error | Warning | Information 
    }

    /// <summary>
    /// Single values that line up with the LogMessageTypes flag bits used in the filter.
    /// </summary>
    public enum LogMessageType
    {
        Trace = 1,
        Standard = 2,
        Custom = 4,
        CustomBegin = 8,
        CustomEnd = 16
    }

    [Flags]
    public enum LogMessageTypes
    {
        Trace = 1,
        Standard = 2,
        Custom = 4,
        CustomBegin = 8,
        CustomEnd = 16,
        All = Trace | Standard | Custom | CustomBegin | CustomEnd
    }
}
