/*
 * Immutable settings for the rolling log, built once in the constructor, which resolves where log
 * files go before storing the rest. The directory defaults to the application's log path formatted
 * with the instance id, and a relative or rooted location can override it. FullFileBaseName joins
 * that directory with the base file name. The message-type flags and LogFileEnabled are derived
 * from the stored values on each read.
 */
namespace JALVIREX.Logger.Logging
{
    using System;
    using System.IO;

    using JALVIREX.Common.Utils;

    public class RollingLogConfiguration
    {
        public RollingLogConfiguration(
                bool enabled,
                string fileLocation,
                string fileBaseName,
                string fileDateFormat,
                string fileExtension,
                string eventLogSource,
                Int32 keeplogsfor,
                bool processInline,
                EventTypes eventTypes,
                LogMessageTypes messageTypes,
                string standardMessageCategory
            )
        {
            // ApplicationEnvironment.LogPath is used as a format string, with the instance id as
            // its first argument.
            string logPath = string.Format(ApplicationEnvironment.LogPath, ApplicationState.Instance.JALVIREXInstanceId);

            string fullFileLocation = System.IO.Path.GetFullPath(logPath);
            if (!string.IsNullOrWhiteSpace(fileLocation))
            {
                string expaned = Environment.ExpandEnvironmentVariables(fileLocation);

                if (!System.IO.Path.IsPathRooted(expaned))
                {
                    // Relative locations are placed under the log path: for example, a location of
                    // "archive" with log path "logs\7" becomes the full form of "logs\7\archive",
                    // resolved against the current directory.
                    fullFileLocation = System.IO.Path.GetFullPath(System.IO.Path.Combine(logPath, expaned));
                }
                else if( Directory.Exists(Directory.GetDirectoryRoot(expaned)) )
                {
                    fullFileLocation = expaned;
                }
            }

            this.Enabled = enabled;
            this.FileLocation = fullFileLocation;
            this.FileBaseName = fileBaseName;
            this.FileDateFormat = fileDateFormat;
            this.FileExtension = fileExtension;
            this.EventLogSource = eventLogSource;
            // Values below -1 are clamped to -1, so -5 becomes -1 while 0 and 7 are kept.
            this.KeepLogsFor = Math.Max(-1, keeplogsfor);
            this.ProcessInline = processInline;

            this.MessageType = messageTypes;
            this.EventTypes = eventTypes;
            this.StandardMessageCategory = standardMessageCategory;
            this.FullFileBaseName = System.IO.Path.Combine(this.FileLocation, this.FileBaseName);
            // Path.Combine returns FileBaseName alone when it is rooted. Any result that is still
            // relative is anchored at the executing assembly's directory before being normalised.
            if (!System.IO.Path.IsPathRooted(this.FullFileBaseName))
            {
                this.FullFileBaseName = System.IO.Path.Combine(PathExtension.GetExecutingAssemblyDirectory(), this.FullFileBaseName);
            }
            this.FullFileBaseName = System.IO.Path.GetFullPath(this.FullFileBaseName);
        }

        public bool Enabled { get; private set; }

        public string FileLocation { get; private set; }

        public string FileBaseName { get; private set; }

        public string FileDateFormat { get; private set; }

        public string FileExtension { get; private set; }

        public string EventLogSource { get; private set; }

        public Int32 KeepLogsFor { get; private set; }

        public bool ProcessInline { get; private set; }

        public EventTypes EventTypes { get; private set; }

        public LogMessageTypes MessageType { get; private set; }

        public bool LogTraceMessages { get { return ((this.MessageType & LogMessageTypes.Trace) != 0); } }

        public bool LogStandardMessages { get { return ((this.MessageType & LogMessageTypes.Standard) != 0); } }

        public bool LogCustomMessages { get { return ((this.MessageType & LogMessageTypes.Custom) != 0); } }

        public bool LogCustomBeginMessages { get { return ((this.MessageType & LogMessageTypes.CustomBegin) != 0); } }

        public bool LogCustomEndMessages { get { return ((this.MessageType & LogMessageTypes.CustomEnd) != 0); } }

        public string StandardMessageCategory { get; private set; }

        public string FullFileBaseName { get; internal set; }

        public bool LogFileEnabled
        {
            get { return (!string.IsNullOrWhiteSpace(this.FileBaseName)); }
        }
    }
}
