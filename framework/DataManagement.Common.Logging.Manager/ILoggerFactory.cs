using System;

namespace DataManagement.Common.Logging.Manager
{
    /// <summary>Hands out the logger for a type.</summary>
    public interface ILoggerFactory
    {
        ILogger CreateFor(Type type);
    }
}
