// Stand-in for the static facade Microsoft.Practices.EnterpriseLibrary.Logging.Logger
// (Enterprise Library 6): holds the process-wide LogWriter.
using System;

namespace Microsoft.Practices.EnterpriseLibrary.Logging
{
    public static class Logger
    {
        private static readonly object s_sync = new object();
        private static LogWriter s_writer;

        public static LogWriter Writer
        {
            get
            {
                LogWriter writer = s_writer;
                if (writer == null)
                    throw new InvalidOperationException("The LogWriter has not been set for the Logger static class. Set it invoking the Logger.SetLogWriter method.");
                return writer;
            }
        }

        public static void SetLogWriter(LogWriter logWriter, bool throwIfSet = true)
        {
            if (logWriter == null)
                throw new ArgumentNullException("logWriter");
            lock (s_sync)
            {
                if (s_writer != null && throwIfSet)
                    throw new InvalidOperationException("The LogWriter is already set.");
                LogWriter old = s_writer;
                s_writer = logWriter;
                if (old != null && old != logWriter)
                    old.Dispose();
            }
        }

        public static void Reset()
        {
            lock (s_sync)
            {
                if (s_writer != null)
                    s_writer.Dispose();
                s_writer = null;
            }
        }

        /// <summary>
        /// Enterprise Library's Logger also has Write overloads that take a message with its
        /// category, priority and other fields; this stub has only the LogEntry form.
        /// </summary>
        public static void Write(LogEntry log)
        {
            Writer.Write(log);
        }

        public static bool IsLoggingEnabled()
        {
            return Writer.IsLoggingEnabled();
        }

        public static bool ShouldLog(LogEntry log)
        {
            return Writer.ShouldLog(log);
        }
    }
}
