/*
 * Adds format-string overloads to ILogger that format their arguments with the invariant culture,
 * so numbers and dates read the same on every machine, and pass the text to the plain Info, Warn
 * or Error call.
 */
using System;
using System.Globalization;

namespace DataManagement.Common.Logging.Manager
{
    /// <summary>Formatted forms of the logger's calls.</summary>
    public static class LoggerExtensions
    {
        public static void InfoFormat(this ILogger logger, string format, params object[] args)
        {
            // Literal braces in format must be doubled, or string.Format throws a FormatException.
            logger.Info(string.Format(CultureInfo.InvariantCulture, format, args));
        }

        public static void WarnFormat(this ILogger logger, string format, params object[] args)
        {
            logger.Warn(string.Format(CultureInfo.InvariantCulture, format, args));
        }

        public static void ErrorFormat(this ILogger logger, string format, Exception exception, params object[] args)
        {
            logger.Error(string.Format(CultureInfo.InvariantCulture, format, args), exception);
        }
    }
}
