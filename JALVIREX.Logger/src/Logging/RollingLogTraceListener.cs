/*
 * A TextWriterTraceListener that writes formatted log records to a date-stamped file, can mirror
 * them to a Windows event log, and passes every accepted record to an optional notification
 * interface. The constructor gets its configuration from the overridable _Initialize, which
 * returns either built-in defaults or values read from a mapped config file. It then normalizes
 * the extension and date format, starts background tasks for the file queue (when not processing
 * inline) and for notifications, and opens the first file. Each _Write filters by event-type and
 * message-type bit masks and calls _UpdateOutputPath, which rolls the file at local midnight and
 * deletes old files. It then writes the record directly or queues it. The static _logLock guards
 * the Writer, which callers and worker threads share.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;

namespace JALVIREX.Logger.Logging
{
    /// <summary>
    /// The base constructor calls the virtual _Initialize, so an override runs before the derived
    /// constructor body; RollingLogSingleton's override therefore reads only static fields.
    /// </summary>
    public class RollingLogTraceListener : TextWriterTraceListener
    {
        #region Class variables

        private bool m_IsDisposed = false;
        /// <summary>
        /// Starting at MinValue makes the first _UpdateOutputPath call open a file, and resetting
        /// it to MinValue after a failure makes the next write retry.
        /// </summary>
        private DateTime _rolloverTime = DateTime.MinValue;

        private EventLog _eventLog = null;
        /// <summary>
        /// Set by a subclass before construction; empty or whitespace means the built-in
        /// _defaultCfg is used.
        /// </summary>
        protected static string _defaultCfgFileLocation = string.Empty;
        private static RollingLogConfiguration _defaultCfg = null;
        private bool _shutdown = false;
        /// <summary>
        /// Every StreamWriter opened by _SetOutputPath is registered with this static manager.
        /// </summary>
        private static JALVIREX.Common.Utils.StaticResourceManager _myResourceManager = new Common.Utils.StaticResourceManager();
        /// <summary>
        /// Copied once from the notification interface at construction; when true, notifications
        /// run on the writing thread instead of the worker.
        /// </summary>
        private bool _LogNotifications_Inline = false;
        private ConcurrentQueue<LogMessage> _logMessageQueue = new ConcurrentQueue<LogMessage>();
        /// <summary>
        /// Static, so one lock covers every instance; it guards Writer swaps, writes, flushes and
        /// event log entries.
        /// </summary>
        private static object _logLock = new object();
        /// <summary>
        /// Set on every file enqueue and at dispose to wake _ProcessMessageQueue.
        /// </summary>
        private AutoResetEvent _autoEventLogging = new AutoResetEvent(false);

        private ConcurrentQueue<LogMessage> _notificationsQueue = new ConcurrentQueue<LogMessage>();
        private AutoResetEvent _autoEventNotifications = new AutoResetEvent(false);

        /// <summary>
        /// Each worker sets this once when it exits, and Dispose waits once for each worker it
        /// started.
        /// </summary>
        private AutoResetEvent _autoWaitForShutdown = new AutoResetEvent(false);

        /// <summary>
        /// These flags record which workers were started so Dispose waits only for those.
        /// </summary>
        private bool _messageQueueStarted = false;
        private bool _notificationQueueStarted = false;

        #endregion

        #region Static constructors
        static RollingLogTraceListener()
        {
            // Defaults in constructor order: enabled, empty location and base name, date format
            // "-yyyyMMddHHmm", extension ".log", no event log source, KeepLogsFor -1 (no
            // deletion), inline processing, all event types, Standard messages only, category
            // "General". Because the base name is empty, _UpdateOutputPath returns false, so no
            // file is written, but notifications still go out.
            _defaultCfg = new RollingLogConfiguration(
                true,
                string.Empty, string.Empty,
                "-yyyyMMddHHmm", ".log",
                null, -1, true,
                EventTypes.Standard,
                LogMessageTypes.Standard,
                "General"
                );

        }

        #endregion

        #region Constructors
        public RollingLogTraceListener()
            : this(null)
        {
        }

        /// <summary>
        /// A listener built with an exception skips all setup and leaves RollingLogConfiguration
        /// null; _CanProcessMessage then rejects every write, so the listener does nothing.
        /// </summary>
        public RollingLogTraceListener(Exception initEx)
            : base()
        {
            this.InitializationError = initEx;

            if (this.InitializationError != null)
                return;

            //default is to let the exception be thrown
            bool throwException = true; 
            // throwException stays true until the worker tasks have started, so errors before that
            // point are recorded and rethrown.
            try
            {
                RollingLogTraceListenerInitData initData = _Initialize();
                if (initData == null)
                    throw new Exception("RollingLogTraceListener construction failure. Initialize returned null.");

                RollingLogConfiguration cfg = initData.Configuration;
                if (cfg == null)
                    throw new Exception("RollingLogger construction failure. RollingLogConfiguration cannot be null.");

                this.RollingLogConfiguration = cfg;

                string eventLogSource = string.Empty;
                // The event log is used only when the source is already registered; otherwise
                // eventLogSource stays empty in the rebuilt configuration.
                if (!string.IsNullOrWhiteSpace(cfg.EventLogSource) && EventLog.SourceExists(cfg.EventLogSource))
                {
                    _eventLog = new EventLog();
                    _eventLog.Source = cfg.EventLogSource;
                    eventLogSource = cfg.EventLogSource;
                }


                string fileBaseName = cfg.FileBaseName;
                string fileLocation = cfg.FileLocation;

                // The extension is normalized: empty falls back to ".log", and "txt" becomes
                // ".txt".
                string fileExt = _defaultCfg.FileExtension;
                if (!string.IsNullOrWhiteSpace(cfg.FileExtension))
                    fileExt = cfg.FileExtension;

                if (!fileExt.StartsWith(".", StringComparison.InvariantCultureIgnoreCase))
                    fileExt = "." + fileExt;

                // An empty date format falls back to the default "-yyyyMMddHHmm".
                string fileDateFormat = _defaultCfg.FileDateFormat;
                if (!string.IsNullOrWhiteSpace(cfg.FileDateFormat))
                    fileDateFormat = cfg.FileDateFormat;

                bool enabled = cfg.Enabled;
                int keepNumberDays = cfg.KeepLogsFor;
                bool processInline = cfg.ProcessInline;
                EventTypes eventTypes = cfg.EventTypes;
                LogMessageTypes messageType = cfg.MessageType;
                string standardMessageCategory = cfg.StandardMessageCategory;

                // The configuration is rebuilt with the normalized values and replaces the one
                // assigned above.
                this.RollingLogConfiguration = new RollingLogConfiguration(
                    enabled,
                    fileLocation, fileBaseName,
                    fileDateFormat, fileExt,
                    eventLogSource, keepNumberDays,
                    processInline, eventTypes,
                    messageType, standardMessageCategory
                    );

                this.LogNotificationsInterface = initData.LogNotificationInterface;

                if (enabled)
                {
                    if (this.LogNotificationsInterface != null)
                    {
                        _LogNotifications_Inline = this.LogNotificationsInterface.NotifyInline;
                        _notificationQueueStarted = true;
                        // The notification worker is started even when notifications are inline;
                        // its queue then simply stays empty.
                        Task.Factory.StartNew(_ProcessNotificationQueue);
                    }
                    // With ProcessInline false, file writes go through a queue drained by a
                    // background task.
                    if (!processInline)
                    {
                        //Start Thread to process logging queue
                        _messageQueueStarted = true;
                        Task.Factory.StartNew(_ProcessMessageQueue);
                    }

                    // This is cleared before the output file is opened, so a failure in
                    // _UpdateOutputPath(true) is recorded but not rethrown; the listener remains
                    // usable and retries on the next write.
                    throwException = false;

                    //set path to output file
                    _UpdateOutputPath(true);
                }
            }

            catch (Exception ex)
            {
                try
                {
                    // The failure record is written relative to the current working directory, and
                    // any error while writing it is ignored.
                    string dt = DateTime.Now.ToString("MM/dd/yyyy hh:mm:ss tt", System.Globalization.CultureInfo.InvariantCulture);
                    File.WriteAllLines("RollingLogCreationFailure.txt", new[] { dt, ex.ToString() });
                }
                catch { }

                // A bare throw keeps the original stack trace.
                if (throwException)
                    throw;
            }

        }
        #endregion

        #region Properties

        public Exception InitializationError { get; private set; }
        public RollingLogConfiguration RollingLogConfiguration { get; private set; }

        #endregion

        #region TraceListener methods
        public override void Write(string message)
        {
            // Trace output becomes a full Information record of type Trace with empty categories
            // and no caller info.
            _Write(message, EventType.Information, string.Empty, string.Empty, LogMessageType.Trace, null, null);
        }
        public override void WriteLine(string message)
        {
            // Same record as Write; the record format supplies its own line breaks.
            _Write(message, EventType.Information, string.Empty, string.Empty, LogMessageType.Trace, null, null);
        }
        public override void Fail(string message)
        {
            // Both Fail overloads go through _Fail, which applies stricter checks than _Write.
            _Fail(message, null, null, null);
        }
        public override void Fail(string message, string detailed)
        {
            _Fail(message, detailed, null, null);
        }
        #endregion

        #region Flush
        /// <summary>
        /// Deliberately empty: flushing happens after each queue drain, or per message when
        /// processing inline.
        /// </summary>
        public override void Flush()
        {
        }
        #endregion

        #region Required private methods

        protected virtual RollingLogTraceListenerInitData _Initialize()
        {
            RollingLogTraceListenerInitData initData = null;

            // Path resolution examples: "C:\cfg" has no extension and becomes
            // "C:\cfg\RollingLogger.config"; a relative "conf\log.config" is combined with the
            // executing assembly's directory.
            if (string.IsNullOrWhiteSpace(_defaultCfgFileLocation))
            {
                initData = new RollingLogTraceListenerInitData(_defaultCfg);
            }
            else
            {
                string cfgFileLocation = _defaultCfgFileLocation;
                if (!Path.HasExtension(_defaultCfgFileLocation))
                    cfgFileLocation = Path.Combine(_defaultCfgFileLocation, "RollingLogger.config");

                if (!Path.IsPathRooted(cfgFileLocation))
                    cfgFileLocation = Path.Combine(JALVIREX.Common.Utils.PathExtension.GetExecutingAssemblyDirectory(), cfgFileLocation);

                var execFileMap = new ExeConfigurationFileMap();
                execFileMap.ExeConfigFilename = Path.GetFullPath(cfgFileLocation);

                // A missing section yields null and stops construction with an exception.
                var dicConfiguration = System.Configuration.ConfigurationManager.OpenMappedExeConfiguration(execFileMap, ConfigurationUserLevel.None).GetSection("component.logging/rollingLogCfg") as DictionarySection;
                if (dicConfiguration == null)
                    throw new Exception("Failed to obtain rollingLogCfg configuration data.");

                bool enabled = false;
                // A missing or unparsable Enabled value leaves logging disabled.
                bool.TryParse(dicConfiguration.GetValue("Enabled"), out enabled);
                string fileLocation = dicConfiguration.GetValue("FileLocation");
                string fileBaseName = dicConfiguration.GetValue("FileBaseName");
                string fileDateFormat = dicConfiguration.GetValue("FileDateFormat");
                string fileExt = dicConfiguration.GetValue("FileExtension");
                string eventLogSource = dicConfiguration.GetValue("EventLogSource");

                // A missing value means -1, which keeps all files; a non-numeric value leaves
                // TryParse's 0.
                string keepNumberDaysVal = dicConfiguration.GetValue("KeepNumberDays");
                int keepNumberDays = -1;
                if (keepNumberDaysVal != null)
                    int.TryParse(keepNumberDaysVal, out keepNumberDays);
                else
                    keepNumberDays = -1;

                bool processInline = true;
                // ProcessInline defaults to true when missing or unparsable.
                if (!bool.TryParse(dicConfiguration.GetValue("ProcessInline"), out processInline))
                    processInline = true;

                EventTypes eventTypes = EventTypes.Standard;
                string eventTypesValue = dicConfiguration.GetValue("LogEventTypes");
                // For the flags enum, Enum.TryParse accepts comma-separated names such as "Error,
                // Warning"; a failure falls back to Standard.
                if (!Enum.TryParse(eventTypesValue, out eventTypes))
                    eventTypes = EventTypes.Standard;

                LogMessageTypes messageType = LogMessageTypes.Trace;
                string messsageTypeValue = dicConfiguration.GetValue("LogMessageTypes");
                // On a parse failure the Trace initializer is overwritten with Standard.
                if (!Enum.TryParse(messsageTypeValue, out messageType))
                    messageType = LogMessageTypes.Standard;

                string standardMessageCategory = dicConfiguration.GetValue("StandardMessageCategory");


                initData = new RollingLogTraceListenerInitData(new RollingLogConfiguration(enabled, fileLocation, fileBaseName, fileDateFormat, fileExt, eventLogSource, keepNumberDays, processInline, eventTypes,
                    messageType, standardMessageCategory));
            }

            return initData;
        }

        protected LogMessage _Write(string message, EventType eventType, string category, string subCategory, LogMessageType messageType, CallerInfo callerInfo = null, IDictionary<string, object> properties = null)
        {
            return _Write(null, message, eventType, category, subCategory, messageType, callerInfo, properties);
        }
        /// <summary>
        /// Returns null when the listener cannot process; otherwise returns the record even if the
        /// filters kept it out of the file. Example: EventTypes Error|Warning (6) and Information
        /// (8) give 6 &amp; 8 = 0, so the record is not written but notifications still receive it.
        /// </summary>
        protected LogMessage _Write(Guid? messageId, string message, EventType eventType, string category, string subCategory, LogMessageType messageType, CallerInfo callerInfo = null, IDictionary<string, object> properties = null, DateTime? dateTimeUTC = null)
        {
            if (!_CanProcessMessage())
                return null;

            bool _logAsfileMessage = true;

            if (!this.RollingLogConfiguration.LogFileEnabled)
                _logAsfileMessage = false;
            else
            {
                if (((int)this.RollingLogConfiguration.EventTypes & (int)eventType) == 0)
                    _logAsfileMessage = false;
                else
                {
                    if (((int)this.RollingLogConfiguration.MessageType & (int)messageType) == 0)
                        _logAsfileMessage = false;
                }
            }

            //the rollover and maintenance task always runs
            bool doMaintenance = _UpdateOutputPath(false);

            //send this to the log listener if there is one
            var logMess = new LogMessage(
                        messageId, dateTimeUTC ?? DateTime.UtcNow,
                        message, eventType, category, subCategory, messageType,
                        _eventLog, callerInfo, properties);


            // A record reaches the file only if it passed the filters and an output file is
            // available.
            if (_logAsfileMessage && doMaintenance)
            {
                _QueueLogMessage(logMess);
            }


            // Notifications receive every record that passes _CanProcessMessage, whatever the file
            // filters say.
            if (this.LogNotificationsInterface != null)
            {
                _QueueNotificationMessage(logMess, _LogNotifications_Inline);
            }

            return logMess;
        }
        /// <summary>
        /// The trace-message setting, file enablement and an available output file are all required
        /// before a failure is queued.
        /// </summary>
        protected void _Fail(string message, string detailed, CallerInfo callerInfo = null, IDictionary<string, object> properties = null)
        {
            if (!_CanProcessMessage())
                return;

            if (!this.RollingLogConfiguration.LogTraceMessages)
                return;

            if (!this.RollingLogConfiguration.LogFileEnabled)
                return;

            if (!_UpdateOutputPath(false))
                return;

            string msg = message;

            // The detail goes on its own line, indented three spaces under the message.
            if (detailed != null)
                msg = msg + Environment.NewLine + "   " + detailed;

            _QueueLogMessage(new LogMessage(null, DateTime.UtcNow, msg, EventType.Error, string.Empty, string.Empty, LogMessageType.Trace, _eventLog, callerInfo, properties));
        }

        #endregion

        #region Dispose
        /// <summary>
        /// _shutdown is set before the events are signaled, so a woken worker sees it and exits
        /// after draining its queue.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            //wrap in the block to prevent ObjectDisposed object
            if (!m_IsDisposed)
            {
                m_IsDisposed = true;
                // _shutdown is per instance, so disposing one instance stops message processing
                // only in this instance of the listener.
                _shutdown = true; //tell worker threads to shutdown as well

                _autoEventLogging.Set();
                // Waits without a timeout until the message worker signals that it has exited.
                if (_messageQueueStarted)
                    _autoWaitForShutdown.WaitOne(-1);

                _autoEventNotifications.Set();
                // Waits again, without a timeout, for the notification worker.
                if (_notificationQueueStarted)
                    _autoWaitForShutdown.WaitOne(-1);

                // The events are disposed only after the workers have stopped waiting on them.
                _autoEventLogging.Dispose();
                _autoEventNotifications.Dispose();
                _autoWaitForShutdown.Dispose();
            }

            base.Dispose(disposing);
        }
        #endregion

        #region Custom Private Methods

        private IRollingLogNotifications LogNotificationsInterface { get; set; }

        private bool _CanProcessMessage()
        {
            // The order matters: InitializationError is tested before RollingLogConfiguration,
            // which is null on error-constructed listeners.
            return !_shutdown && this.InitializationError == null && this.RollingLogConfiguration.Enabled;
        }

        /// <summary>
        /// Drains the queue, swallowing callback exceptions, then exits only when shutdown is
        /// requested and the queue is empty.
        /// </summary>
        private void _ProcessNotificationQueue()
        {
            while (true)
            {
                while (_notificationsQueue.Count > 0)
                {
                    LogMessage message = null;
                    if (_notificationsQueue.TryDequeue(out message))
                    {
                        try
                        {
                            LogNotificationsInterface.OnMessageLogged(message);
                        }
                        catch
                        {
                            //WE MUST, ABSOLUTELY MUST SWALLOW ALL EXCEPTIONS !!!!!
                        }
                    }
                }

                if (_shutdown && _notificationsQueue.Count == 0)
                {
                    _autoWaitForShutdown.Set();
                    return;
                }
                else
                    _autoEventNotifications.WaitOne();
            }
        }

        private void _ProcessMessageQueue()
        {
            while (true)
            {
                // Shutdown is checked only when the queue is empty, so records still queued are
                // written before the worker exits.
                if (_logMessageQueue.Count == 0)
                {
                    if (_shutdown)
                    {
                        _autoWaitForShutdown.Set();
                        return;
                    }

                    _autoEventLogging.WaitOne();
                }

                while (_logMessageQueue.Count > 0)
                {
                    LogMessage message = null;
                    if (_logMessageQueue.TryDequeue(out message))
                    {
                        _LogMessage(message, false);
                    }
                }

                // The writer is flushed once per drained batch rather than per record.
                lock (_logLock)
                {
                    if (Writer != null)
                        Writer.Flush();
                }
            }
        }

        /// <summary>
        /// Layout: a header line "&gt; time eventType messageType id", plus caller file, member and
        /// line when known; then a line "  [" with category and subcategory for custom kinds, the
        /// message, and an optional "Props:" line such as "A=1;B=" for A=1 and B=null; then a
        /// closing "]".
        /// </summary>
        private void _LogMessage(LogMessage logMessage, bool flush)
        {
            //time formatted in local time
            string timestampStr = logMessage.DateTimeStamp.ToLocalTime().ToString("MM/dd/yyyy hh:mm:sstt", System.Globalization.CultureInfo.InvariantCulture);
            // {1,-11} and {2,-11} left-align the type names in 11-character columns.
            string mess = string.Format("> {0} {1,-11} {2,-11} {3}",
                timestampStr,
                logMessage.EventType.ToString(),
                logMessage.MessageType.ToString(),
                logMessage.Id);

            if (logMessage.CallerInfo != null)
            {
                mess += " " + logMessage.CallerInfo.SourceFilePath + " ";
                mess += logMessage.CallerInfo.MemberName + " ";
                mess += logMessage.CallerInfo.SourceLineNumber;
            }

            mess += Environment.NewLine;
            mess += "  [";
            // Only custom, begin and end records carry a category, because standard and trace
            // records use fixed categories.
            if (logMessage.IsCustomMessage || logMessage.IsCustomBeginMessage || logMessage.IsCustomEndMessage)
            {
                mess += logMessage.Category + "," + logMessage.SubCategory + ",";
            }
            mess += logMessage.Message;

            if (logMessage.Properties != null)
            {
                int idx = 0;
                mess += Environment.NewLine + "   Props: ";
                foreach (var kvp in logMessage.Properties)
                {
                    if (idx > 0)
                        mess += ";";

                    //we do not want any nulls in the format string as this will block writting to file
                    mess += kvp.Key + "=" + (kvp.Value == null ? "" : kvp.Value.ToString());

                    idx++;
                }
            }

            mess += "]";
            mess += Environment.NewLine;

            // Error and Warning map to the matching event log types; everything else is logged as
            // Information.
            EventLogEntryType? eventType = null;
            if (logMessage.EventLog != null)
            {
                eventType = EventLogEntryType.Information;
                if (logMessage.EventType == EventType.Error)
                    eventType = EventLogEntryType.Error;

                else if (logMessage.EventType == EventType.Warning)
                    eventType = EventLogEntryType.Warning;
            }

            // Writing, optional flush and the event log entry happen under the static lock, so
            // records from several threads never interleave or hit a writer being swapped.
            lock (_logLock)
            {
                base.Write(mess);
                if (flush)
                    Writer.Flush();

                if (eventType != null)
                    logMessage.EventLog.WriteEntry(mess, eventType.Value);
            }
        }

        /// <summary>
        /// Rolls the output file over at midnight and removes log files older than KeepLogsFor days
        /// </summary>
        private bool _UpdateOutputPath(bool throwOnError)
        {
#pragma warning disable S2930
            // Rollover uses local time, so files change at local midnight.
            var currenttime = DateTime.Now;
#pragma warning restore S2930
            //if still before the rollover time, then return true
            if (currenttime < _rolloverTime)
                return true;

            // Without a base name there is no file, and the caller treats false as logging
            // unavailable.
            if (string.IsNullOrWhiteSpace(this.RollingLogConfiguration.FileBaseName))
                return false;
            try
            {
                // Old files are cleaned up before the new file is opened.
                _Maintenance(currenttime);

                // Truncates to midnight and then adds a day; for example, 13:45:30.250 becomes
                // 00:00:00.000 of the next day.
                _rolloverTime = currenttime;
                _rolloverTime = _rolloverTime.AddMilliseconds(-_rolloverTime.Millisecond);
                _rolloverTime = _rolloverTime.AddSeconds(-_rolloverTime.Second);
                _rolloverTime = _rolloverTime.AddMinutes(-_rolloverTime.Minute);
                _rolloverTime = _rolloverTime.AddHours(-_rolloverTime.Hour);

                //setting the time to midnight by subtracting the amount of hours, mins, etc. since midnight
                _rolloverTime = _rolloverTime.AddDays(1);
                // The date format is applied to the current time, not to midnight, so the "HHmm"
                // part of the default format records the first write after rollover.
                string strDate = currenttime.ToString(this.RollingLogConfiguration.FileDateFormat, DateTimeFormatInfo.InvariantInfo);
                string path = this.RollingLogConfiguration.FullFileBaseName + strDate + this.RollingLogConfiguration.FileExtension;

                _SetOutputPath(path);
            }
            catch
            {
                // Resetting makes the next write try to open the file again.
                _rolloverTime = DateTime.MinValue;
                if (throwOnError)
                    throw;

                return false; //logging is not available
            }

            return true; //logging is available
        }

        private void _Maintenance(DateTime currenttime)
        {
            try
            {
                // The directory is the text before the last backslash; with no backslash,
                // Remove(-1) throws, the outer catch absorbs it, and no cleanup happens.
                DirectoryInfo di = new DirectoryInfo(this.RollingLogConfiguration.FullFileBaseName.Remove(this.RollingLogConfiguration.FullFileBaseName.LastIndexOf('\\')));

                if (di.Exists)
                {
                    // -1 disables deletion.
                    if (this.RollingLogConfiguration.KeepLogsFor > -1)
                    {
                        string strFilename = this.RollingLogConfiguration.FullFileBaseName.Substring(this.RollingLogConfiguration.FullFileBaseName.LastIndexOf('\\') + 1);
                        // Captures the text between the base name and the extension as the date;
                        // the backslash escapes the extension's dot.
                        Regex extractDate = new Regex(strFilename + @"(?<date>.*)\" + this.RollingLogConfiguration.FileExtension, RegexOptions.IgnoreCase);
                        //start removing files
                        FileInfo[] files = di.GetFiles(strFilename + "*" + this.RollingLogConfiguration.FileExtension);

                        foreach (FileInfo existingFile in files)
                        {
                            try
                            {
                                string strDate = extractDate.Match(existingFile.Name).Groups["date"].Value;
                                // Files whose middle part does not match the date format throw
                                // here and are skipped.
                                DateTime fileDate = DateTime.ParseExact(strDate, this.RollingLogConfiguration.FileDateFormat, DateTimeFormatInfo.InvariantInfo);
                                TimeSpan sp = DateTime.Now.Subtract(fileDate);
                                // Days counts whole days only: with KeepLogsFor 7, a file 7 days
                                // 23 hours old is kept and one 8 days old is deleted.
                                if (sp.Days > this.RollingLogConfiguration.KeepLogsFor)
                                    existingFile.Delete();
                            }
                            catch (Exception )
                            {
                                //WE MUST, ABSOLUTELY MUST SWALLOW ALL EXCEPTIONS !!!!!
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                //we don't want to throw an exception here if there is issue with delete files
            }
        }

        private void _SetOutputPath(string filepath)
        {
            // Held so that no worker writes while the writer is being replaced.
            lock (_logLock)
            {
            // The previous file is flushed and closed before the new one is opened.
            if (Writer != null)
            {
                base.Flush();
                base.Close();
            }

            _EnsureDirectoryExists(filepath);
            // Append continues a file that already exists with the same name, and
            // FileShare.ReadWrite lets other readers and writers open it.
            StreamWriter swen = new StreamWriter(new FileStream(filepath, FileMode.Append, FileAccess.Write, FileShare.ReadWrite), System.Text.Encoding.UTF8);
            _myResourceManager.AddStream(swen);

            Writer = swen;
            }
        }

        private void _QueueNotificationMessage(LogMessage logMess, bool notifyNow)
        {
            // Inline delivery runs on the caller's thread, and callback exceptions are swallowed
            // so logging never fails the caller.
            if(notifyNow)
            {
                try
                {
                    this.LogNotificationsInterface.OnMessageLogged(logMess);
                }
                catch
                {
                    //WE MUST, ABSOLUTELY MUST SWALLOW ALL EXCEPTIONS !!!!!
                }
            }
            else
            {
                // Several Set calls before the worker wakes collapse into one signal, which is
                // fine because the worker drains the whole queue each time.
                _notificationsQueue.Enqueue(logMess);
                _autoEventNotifications.Set();
            }
        }
        private void _QueueLogMessage(LogMessage logMess)
        {
            // Inline writes flush after every record because no worker will flush them later.
            if (this.RollingLogConfiguration.ProcessInline)
            {
                _LogMessage(logMess, true);
            }
            else
            {
                _logMessageQueue.Enqueue(logMess);
                _autoEventLogging.Set();
            }
        }

        private void _EnsureDirectoryExists(string filepath)
        {
            // A bare file name has no directory part, so nothing is created and the file opens in
            // the current directory.
            string dir = Path.GetDirectoryName(filepath);

            //make sure the directory exists
            if (!string.IsNullOrWhiteSpace(dir))
            {
                if (!Directory.Exists(dir))
                    Directory.CreateDirectory(dir);
            }
        }

        #endregion
    }
}
