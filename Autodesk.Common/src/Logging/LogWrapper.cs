using System.Collections.Generic;

namespace Autodesk.Common.Logging
{
    /// <summary>
    /// Plain-message logging over an <see cref="ILogger"/> that may be null (then nothing is written).
    /// </summary>
    public sealed class LogWrapper
    {
        private readonly ILogger _logger;

        private LogWrapper(ILogger logger)
        {
            _logger = logger;
        }

        public static LogWrapper FromLogger(ILogger logger)
        {
            return new LogWrapper(logger);
        }

        public void LogInfo(string message)
        {
            Write(LogType.Info, message);
        }

        public void LogWarning(string message)
        {
            Write(LogType.Warning, message);
        }

        private void Write(LogType logType, string message)
        {
            _logger?.Log(logType, null, null, "{0}", message);
        }
    }
}
