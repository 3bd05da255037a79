using System;
using System.IO;

namespace DataManagement.Common.Messaging
{
    /// <summary>
    /// Sends messages out of the process.
    /// </summary>
    public static class MessageDispatchService
    {
        private static readonly object s_fileLock = new object();

        /// <summary>
        /// Fallback for failures of the logging system itself: appends the text, with a UTC time
        /// stamp, to the given file. A blank file name writes nothing.
        /// </summary>
        public static void LogMessage(string message, string logFile)
        {
            if (string.IsNullOrWhiteSpace(logFile))
                return;

            lock (s_fileLock)
            {
                File.AppendAllText(logFile, DateTime.UtcNow.ToString("o") + " " + message + Environment.NewLine);
            }
        }
    }
}
