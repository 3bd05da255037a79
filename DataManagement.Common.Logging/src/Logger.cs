/*
 * Routes application log calls into the Enterprise Library logging block through a queue. The
 * public Log* methods build a LogEntry in _LogMessageInternal, _LogMessage or _LogMessageEnd, and
 * each of these first passes IsLoggingEnabled and _canLogMessage. They attach caller details and a
 * LogMessageSystemData record, then push the entry onto a shared ConcurrentQueue. A one-shot 250
 * ms timer, first started by a successful lazy initialization in _IsInitialized, drains that queue
 * through _ProcessMessage and re-arms itself. Begin/End pairs are tied together by
 * LogMessageContext and a per-thread message stack, which supplies parent ids for nested messages.
 * Settings come from appSettings or from a custom collection, and the cached values are cleared
 * whenever that source changes.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using System.Timers;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using Microsoft.Practices.EnterpriseLibrary.Logging.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using DataManagement.Common.Messaging;
using DataManagement.Common.Messaging.Utils;
using DataManagement.Common.Logging.Internal;
using System.Configuration;
using System.Runtime.CompilerServices;
using System.ComponentModel;

namespace DataManagement.Common.Logging
{
    /// <summary>
    /// All state is static and shared by every thread in the process. Initialization is lazy and
    /// happens on the first log or enablement check, not in the static constructor.
    /// </summary>
    public class Logger
    {
        #region FlushDispatchQueueCommandLight
        /// <summary>
        /// The drain runs on a pool task and then writes a marker entry carrying the wait time
        /// straight to the writer, so the marker lands after everything queued before the call. The
        /// caller blocks for at most milliSeconds. If that time runs out, the method returns while
        /// the task carries on.
        /// </summary>
        public static void WaitForEmptyMessageQueue(int milliSeconds)
        {
            Task t = Task.Factory.StartNew(() =>
            {
                _CheckMessageQueueTimer_Elapsed();
                Dictionary<string, object> props = new Dictionary<string, object>();
                props.Add(Constants.LoggingInfoProperty_FlushDispatchQueue, milliSeconds);
                // placeInQueue is false, so this entry goes to _ProcessMessage at once instead of
                // waiting for the next timer tick.
                _LogBasicInternal("flush dispatch queue", TraceEventType.Information, props, null, false);
            });
            bool res = t.Wait(milliSeconds);
        }
        #endregion

        #region Init
        /// <summary>
        /// Runs the setup only once per configuration source. A null m_initializeAttempted means
        /// not yet tried. SetCustomConfigurationSource and ResetConfigurationSource set it back to
        /// null to force another attempt. No lock guards the check.
        /// </summary>
        internal static bool _IsInitialized()
        {
            if (m_initializeAttempted == null)
            {
                // Marked as attempted before any work, so later calls skip this block even if
                // setup fails below and logging stays off.
                m_initializeAttempted = string.Empty;

                // Logger enabled when LoggingServiceCfg_Enabled == true or (LoggingServiceCfg_Enabled == DebugOnly) && connected to debugger
                m_initialized = (Enabled == EnabledStatus.True || ((Enabled == EnabledStatus.DebugOnly) && Debugger.IsAttached));
                // Enabled is DebugOnly, for example, and no debugger is attached: m_initialized
                // stays false, the timer is never started, and every log call returns early.
                if (m_initialized)
                {
                    try
                    {
                        // To avoid initial unnecessary delay in first Logger.LogError(), send a dummy log message
                        Microsoft.Practices.EnterpriseLibrary.Logging.Logger.Write(new LogEntry("Application logging subsystem initialized", Constants.Categorys.LoggingLibrary, 0, 0, TraceEventType.Information, string.Empty, null));
                        // The test Write above is the real probe. If the writer from the static
                        // constructor or a custom source is missing or misconfigured, it throws
                        // and control goes to the catch.
                        m_initialized = true;

                        // The queue drain only begins here. Until this runs, queued entries are
                        // written only by WaitForEmptyMessageQueue.
                        m_checkMessageQueueTimer.Start();
                    }
                    catch (Exception e)
                    {
                        // Any error in configuring the logging used provided by the EntLib,
                        // disable logging for the calling process
                        m_initialized = false;
                        // The exception is kept for LoggingInitializationException and also
                        // written to the configured LogFile through MessageDispatchService,
                        // because the logger itself is unusable at this point.
                        m_initializationEx = e;
                        MessageDispatchService.LogMessage(m_initializationEx.ToString(), LogFile);
                    }

                    // launch the viewer exe
                    if (m_initialized && ViewerExecutableAutoLaunch)
                    {
                        try
                        {
                            // The viewer is launched only after a successful start and only when
                            // AutoLaunch is set. Any status other than Started is written to
                            // LogFile, along with the exception text when there is one.
                            LogViewer.LaunchResult result = LogViewer.Launch();
                            if (result.Status != LogViewer.LaunchStatus.Started)
                            {
                                string err = result.Status.ToString();
                                if (result.Exception != null)
                                {
                                    err += Environment.NewLine + result.Exception.ToString();
                                }

                                MessageDispatchService.LogMessage(err, LogFile);
                            }
                        }
                        catch (Exception ex)
                        {
                            MessageDispatchService.LogMessage(ex.ToString(), LogFile);
                        }
                    }
                }
            }

            // Returns the result cached from the first attempt on every later call, until a
            // configuration change clears m_initializeAttempted.
            return m_initialized;
        }
        #endregion

        #region Enabled
        /// <summary>
        /// Has the side effect of running first-time initialization. Past that, it defers to the
        /// Enterprise Library global switch, which is separate from the per-category checks in
        /// _canLogMessage.
        /// </summary>
        public static bool IsLoggingEnabled()
        {
            // We attempt/execute an initialization the first time logging is invoked.
            if (!_IsInitialized())
                return false;

            // defer to the enterprise logging modules for
            // whether or not to log for this category and level
            return Microsoft.Practices.EnterpriseLibrary.Logging.Logger.IsLoggingEnabled();
        }

        /// <summary>
        /// Lets callers skip building expensive messages. It runs the same category, severity and
        /// filter checks that a real entry would face.
        /// </summary>
        public static bool CanLogMessage(string category, TraceEventType eventType, int priorityId)
        {
            if (!IsLoggingEnabled())
                return false;

            // The probe entry has an empty message. Only its category, priority and severity
            // matter to _canLogMessage and the configured filters.
            return _canLogMessage(new LogEntry(string.Empty, category, priorityId, 0, eventType, string.Empty, null), category);
        }
        #endregion

        #region Log:
        #region LogError
        /// <summary>
        /// The compiler fills memberName, sourceFilePath and sourceLineNumber at the call site.
        /// They become the CallingMethod, CallingFile and CallingLineNumber properties.
        /// </summary>
        public static void LogError(string errorMessage, IDictionary<string, object> properties = null, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0)
        {
            _LogBasicInternal(errorMessage, TraceEventType.Error, properties, new CallerInfo(memberName, sourceFilePath, sourceLineNumber));
        }

        /// <summary>
        /// With a null exception, an empty message is logged with the properties unchanged.
        /// Otherwise the short Message becomes the log text and the full ToString, with stack
        /// trace, is stored under the Exception key.
        /// </summary>
        public static void LogError(Exception exception, IDictionary<string, object> properties = null, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0)
        {
            string exceptionMsg = string.Empty;
            IDictionary<string, object> properties2 = properties;
            if (exception != null)
            {
                exceptionMsg = exception.Message;
                // When the caller passed a dictionary, that same dictionary is used, so the
                // caller's object gains or overwrites its Exception key.
                properties2 = properties2 != null ? properties2 : new Dictionary<string, object>();
                properties2["Exception"] = exception.ToString();
            }

            _LogBasicInternal(exceptionMsg, TraceEventType.Error, properties2, new CallerInfo(memberName, sourceFilePath, sourceLineNumber));
        }
        #endregion

        #region LogWarning
        public static void LogWarning(string warningMessage, IDictionary<string, object> properties = null, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0)
        {
            _LogBasicInternal(warningMessage, TraceEventType.Warning, properties, new CallerInfo(memberName, sourceFilePath, sourceLineNumber));
        }
        #endregion

        #region LogInformation
        public static void LogInformation(string infoMessage, IDictionary<string, object> properties = null, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0)
        {
            _LogBasicInternal(infoMessage, TraceEventType.Information, properties, new CallerInfo(memberName, sourceFilePath, sourceLineNumber));
        }
        #endregion

        #region LogMessage
        /// <summary>
        /// Re-logs messages that already exist as Message or MessageEnd objects, keeping their own
        /// ids and thread data. Null and any other MessageBase subtype are silently ignored.
        /// </summary>
        public static void LogMessage(MessageBase messageBase)
        {
            Message message;
            if ((message = messageBase as Message) != null)
                _LogMessage(message);

            else
            {
                MessageEnd messageEnd;
                if ((messageEnd = messageBase as MessageEnd) != null)
                    _LogMessageEnd(messageEnd);
            }
        }

        /// <summary>
        /// Logs a standalone message under a fresh GUID. It never touches the thread's message
        /// stack, so nothing can nest under it, and its parent is whatever message is open on the
        /// stack.
        /// </summary>
        public static void LogMessage(string category, string subCategory, [Localizable(false)] string message, TraceEventType eventType, int priorityId, DateTime? startTimeUTC, IDictionary<string, object> properties, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0)
        {
            _LogMessageInternal(System.Guid.NewGuid(), null, MessageType.MessageNoChildren, category, subCategory, message, eventType, priorityId, startTimeUTC, properties, new CallerInfo(memberName, sourceFilePath, sourceLineNumber), true);
        }
        #endregion

        #region LogBegin/LogEnd
        /// <summary>
        /// Passes a null id so that the overload below generates a new GUID.
        /// </summary>
        public static LogMessageContext LogMessageBegin(string category, string subCategory, [Localizable(false)] string message, TraceEventType eventType, int priorityId, DateTime? startTimeUTC = null, IDictionary<string, object> properties = null, bool allowChildMessages = true, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0)
        {
            return LogMessageBegin(null, category, subCategory, message, eventType, priorityId, startTimeUTC, properties, allowChildMessages, memberName, sourceFilePath, sourceLineNumber);
        }

        /// <summary>
        /// With allowChildMessages true, the message is pushed onto the calling thread's stack, and
        /// later messages on that thread report it as their parent until the matching
        /// LogMessageEnd. The result is null when logging is off or the entry is filtered.
        /// </summary>
        public static LogMessageContext LogMessageBegin(System.Guid? messageId, string category, string subCategory, [Localizable(false)] string message, TraceEventType eventType, int priorityId, DateTime? startTimeUTC = null, IDictionary<string, object> properties = null, bool allowChildMessages = true, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0)
        {
            // unique messageId
            System.Guid newMessageId = messageId.HasValue ? messageId.Value : System.Guid.NewGuid();

            MessageType messageType = allowChildMessages ? MessageType.MessageBeginWithChildren
                                                         : MessageType.MessageBeginNoChildren;

            return _LogMessageInternal(newMessageId, null, messageType, category, subCategory, message, eventType, priorityId, startTimeUTC, properties, new CallerInfo(memberName, sourceFilePath, sourceLineNumber), true);
        }

        /// <summary>
        /// A non-null parentMessageId overrides the parent taken from the thread stack. This lets
        /// callers link work that continues on another thread or process.
        /// </summary>
        public static LogMessageContext LogMessageBegin(System.Guid messageId, System.Guid? parentMessageId, string category, string subCategory, [Localizable(false)] string message, TraceEventType eventType, int priorityId, DateTime? startTimeUTC = null, IDictionary<string, object> properties = null, bool allowChildMessages = true, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0)
        {
            MessageType messageType = allowChildMessages
                                        ? MessageType.MessageBeginWithChildren
                                        : MessageType.MessageBeginNoChildren;

            return _LogMessageInternal(messageId, parentMessageId, messageType, category, subCategory, message, eventType, priorityId, startTimeUTC, properties, new CallerInfo(memberName, sourceFilePath, sourceLineNumber), true);
        }

        /// <summary>
        /// A null context, as returned by a filtered or disabled Begin, makes this a no-op.
        /// </summary>
        public static void LogMessageEnd(LogMessageContext logMessCtxt, [Localizable(false)] string message, TraceEventType? eventType = null, DateTime? endTimeUTC = null, IDictionary<string, object> properties = null)
        {
            _LogMessageEnd(logMessCtxt, message, eventType, endTimeUTC, properties);
        }
        #endregion

        /// <summary>
        /// Carries what LogMessageEnd needs to close a Begin message: its id, category,
        /// subcategory, severity and start time. The stopwatch is started at construction and
        /// supplies both the end timestamp and the Duration property.
        /// </summary>
        public class LogMessageContext : IDisposable
        {
            public LogMessageContext(System.Guid id, string category, string subCat, int priority, TraceEventType severity, DateTime startTimeUTC)
            {
                this.Id = id;
                this.Category = category;
                this.SubCategory = subCat;
                this.Priority = priority;
                this.Severity = severity;
                this.StartTimeUTC = startTimeUTC;
                m_sw.Start();
            }

            public System.Guid Id { get; private set; }
            public string Category { get; private set; }
            public string SubCategory { get; private set; }
            public int Priority { get; private set; }
            public TraceEventType Severity { get; private set; }
            /// <summary>
            /// Keeps growing until Stop or Dispose halts the stopwatch.
            /// </summary>
            public TimeSpan TimeSpan { get { return m_sw.Elapsed; } }
            private DateTime StartTimeUTC { get; set; }

            private Stopwatch m_sw = new Stopwatch();

            /// <summary>
            /// Computes the end time as start plus measured elapsed time, not from the wall clock.
            /// Example: a start of 10:00:00.000 and 1.5 s elapsed gives an end of 10:00:01.500 UTC.
            /// </summary>
            internal DateTime Stop()
            {
                m_sw.Stop();
                return this.StartTimeUTC.AddTicks(m_sw.Elapsed.Ticks);
            }

            #region IDisposable
            /// <summary>
            /// Only halts the stopwatch. It neither logs an end entry nor pops the thread's message
            /// stack, so LogMessageEnd is still needed to close the message.
            /// </summary>
            public void Dispose()   // stops timer
            {
                m_sw.Stop();
            }
            #endregion
        }
        #endregion

        #region Log Collection Data
        /// <summary>
        /// Filled by logging calls on any thread and emptied by the timer drain and
        /// WaitForEmptyMessageQueue. The concurrent queue lets both happen without locks.
        /// </summary>
        private static ConcurrentQueue<Microsoft.Practices.EnterpriseLibrary.Logging.LogEntry> m_messageQueue = new ConcurrentQueue<LogEntry>();
        #endregion
        #region Init data

        /// <summary>
        /// Null means initialization has not been tried since the last configuration change. Any
        /// non-null value means it has.
        /// </summary>
        private static string m_initializeAttempted = null;
        /// <summary>
        /// True only when the configuration enables logging and the test write in _IsInitialized
        /// succeeded.
        /// </summary>
        private static bool m_initialized = false;
        /// <summary>
        /// Holds the exception from a failed test write. It is not cleared when the configuration
        /// is reset.
        /// </summary>
        private static Exception m_initializationEx = null;

        /// <summary>
        /// A one-shot timer. Each drain re-arms it, so at most one timer-driven drain runs at a
        /// time.
        /// </summary>
        private static System.Timers.Timer m_checkMessageQueueTimer = new System.Timers.Timer();
        /// <summary>
        /// -1 until a caller assigns the UI thread's managed id through UserInterfaceThread.
        /// </summary>
        private static int m_UserInterfaceThread = -1;

        /// <summary>
        /// When set, every setting is read from this collection instead of the application's
        /// appSettings, with no fallback.
        /// </summary>
        private static KeyValueConfigurationCollection m_customAppSettings = null;

        /// <summary>
        /// Sets up the timer disabled, to be started by _IsInitialized, and installs the writer
        /// built from the application configuration. Any failure here is swallowed, and the test
        /// write in _IsInitialized then decides whether logging comes on.
        /// </summary>
        static Logger()
        {
            m_checkMessageQueueTimer.Elapsed += new System.Timers.ElapsedEventHandler(_CheckMessageQueueTimer_Elapsed);
            m_checkMessageQueueTimer.Interval = 250;
            // AutoReset false makes each Elapsed fire once. The drain restarts the timer only
            // after it finishes, so ticks never overlap.
            m_checkMessageQueueTimer.AutoReset = false;
            m_checkMessageQueueTimer.Enabled = false;
            //
            // setup configuration handling
            //
            try
            {
                LogWriterFactory factory = new LogWriterFactory(ConfigurationSourceFactory.Create());
                Microsoft.Practices.EnterpriseLibrary.Logging.Logger.SetLogWriter(factory.Create(), true);

                // Hands the messaging layer an adapter whose properties read this class's settings
                // live.
                DataManagement.Common.Messaging.MessagingConfiguration.Initialize(new MessagingConfiguration());

            }
            catch
            {
                // do nothing
            }
        }

        // Options are True, False, or DebugOnly
        private static EnabledStatus? m_Enabled = null;
        /// <summary>
        /// DebugOnly takes the implicit value 2.
        /// </summary>
        public enum EnabledStatus
        {
            False = 0,
            True = 1,
            DebugOnly
        }
        /// <summary>
        /// Read once and cached in m_Enabled until a configuration change clears it. "1" maps to
        /// True, and other text goes through a case-insensitive Enum.Parse. Example: "debugonly"
        /// gives DebugOnly, "0" gives False, and "yes" fails to parse and stays False.
        /// </summary>
        public static EnabledStatus Enabled
        {
            get
            {
                if (m_Enabled.HasValue)
                    return m_Enabled.Value;

                EnabledStatus status = EnabledStatus.False;
                string val = GetAppSetting(Constants.LoggingServiceCfg_Enabled);
                if (!val.IsNullOrWhiteSpace())
                {
                    if (string.Compare(val.Trim(), "1", true) == 0)
                        status = EnabledStatus.True;
                    else
                    {
                        // Enum.Parse also accepts numeric strings, so a value like "5" yields an
                        // undefined status that counts as neither True nor DebugOnly and leaves
                        // logging off.
                        try { status = (EnabledStatus)Enum.Parse(typeof(EnabledStatus), val, true); }
                        catch { }
                    }
                }
                m_Enabled = status;
                return status;
            }
        }

        /// <summary>
        /// Not cached; it is reparsed on each read. Parts are split on ';' without trimming, and
        /// the HashSet drops duplicates. Example: "a;b;a;" yields "a", "b" and an empty string, in
        /// no guaranteed order.
        /// </summary>
        public static System.Collections.Generic.ICollection<string> ServiceMachines
        {
            get
            {
                HashSet<string> res = new HashSet<string>();
                string val = GetAppSetting(Constants.LoggingServiceCfg_ServiceMachine);
                if (!val.IsNullOrWhiteSpace())
                {
                    string[] vals = val.Split(';');
                    foreach (string s in vals)
                    {
                        res.Add(s);
                    }
                }
                return new List<string>(res);
            }
        }

        /// <summary>
        /// Returns an empty string rather than null when the setting is missing or blank.
        /// </summary>
        public static string LogFile
        {
            get
            {
                string val = GetAppSetting(Constants.LoggingServiceCfg_LogFile);
                if (val.IsNullOrWhiteSpace())
                    val = string.Empty;
                return val;
            }
        }

        private static bool? m_SerializeProperties = null;
        private static int m_SerializePropertiesMaxLength = 100000;
        /// <summary>
        /// Parses "flag, maxLength" once and caches the flag. The flag takes true/false or "1", and
        /// the length is kept only if it parses and is above zero. Example: "true, 50000" gives
        /// true and 50000, while "1, -5" gives true and keeps the previous length.
        /// </summary>
        public static bool SerializeProperties
        {
            get
            {
                if (m_SerializeProperties != null)
                    return m_SerializeProperties.Value;

                // default values and interpretation
                bool serializeProperties = false;

                //
                // <add key="DataManagement.Common.Logging.SerializeProperties" value="false, 50000"/>
                //
                string val = GetAppSetting(Constants.LoggingServiceCfg_SerializeProperties);
                if (!val.IsNullOrWhiteSpace())
                {
                    string[] vals = val.Trim().Split(',');
                    if ((vals != null) && (vals.Length >= 1))
                    {
                        if (!bool.TryParse(vals[0].Trim(), out serializeProperties))
                            serializeProperties = (string.Compare(vals[0].Trim(), "1", true) == 0);

                        if (vals.Length >= 2)
                        {
                            int size = -1;
                            if ((int.TryParse(vals[1].Trim(), out size)) && (size > 0))
                                m_SerializePropertiesMaxLength = size;
                        }
                    }
                }
                m_SerializeProperties = serializeProperties;
                return serializeProperties;
            }
        }
        /// <summary>
        /// Not parsed on its own. It holds 100000, or the last accepted value, until
        /// SerializeProperties has been read.
        /// </summary>
        public static int SerializePropertiesMaxLength { get { return m_SerializePropertiesMaxLength; } }

        public static string ApplicationName
        {
            get
            {
                return GetAppSetting(Constants.LoggingServiceCfg_ApplicationName);
            }
        }

        /// <summary>
        /// Falls back to the default viewer file name. A relative path is resolved against the
        /// folder of the assembly containing this code, not the working directory.
        /// </summary>
        public static string ViewerExecutablePath
        {
            get
            {
                string val = GetAppSetting(Constants.LoggingServiceCfg_ViewerExePath);
                if (val.IsNullOrWhiteSpace())
                    val = Constants.LoggingDefaultViewerExeName;

                // determine whether fully qualified
                if (!Path.IsPathRooted(val))
                    val = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), val);

                return val;
            }
        }

        public static bool ViewerAcceptLocalMessagesOnly
        {
            get
            {
                bool val = false;
                string strVal = GetAppSetting(Constants.LoggingServiceCfg_ViewerAcceptLocalMessagesOnly);
                if (!strVal.IsNullOrWhiteSpace())
                {
                    if (!bool.TryParse(strVal.Trim(), out val))
                        val = (string.Compare(strVal.Trim(), "1", true) == 0);
                }

                return val;
            }
        }

        /// <summary>
        /// An unparseable value falls back to the reception service's default port. No range check
        /// is made.
        /// </summary>
        public static int ViewerPort
        {
            get
            {
                int val = MessageReceptionService.DefaultPort;
                string strVal = GetAppSetting(Constants.LoggingServiceCfg_ViewerPort);
                if (!strVal.IsNullOrWhiteSpace())
                {
                    if (!int.TryParse(strVal.Trim(), out val))
                        val = MessageReceptionService.DefaultPort;
                }

                return val;
            }
        }

        /// <summary>
        /// Read fresh on every access. True comes from "true" in any case or from "1"; anything
        /// else gives false.
        /// </summary>
        public static bool ViewerExecutableAutoLaunch
        {
            get
            {
                bool val = false;
                string strVal = GetAppSetting(Constants.LoggingServiceCfg_ViewerExeAutoLaunch);
                if (!strVal.IsNullOrWhiteSpace())
                {
                    if (!bool.TryParse(strVal.Trim(), out val))
                        val = (string.Compare(strVal.Trim(), "1", true) == 0);
                }

                return val;
            }
        }

        /// <summary>
        /// These return the raw setting text, which is null when the key is missing.
        /// </summary>
        public static string ClientWcfExtType { get { return GetAppSetting(Constants.LoggingClientWcfExtType); } }
        public static string ServerWcfExtType { get { return GetAppSetting(Constants.LoggingServerWcfExtType); } }
        public static string ClientWseExtType { get { return GetAppSetting(Constants.LoggingClientWseExtType); } }
        public static string ServerWseExtType { get { return GetAppSetting(Constants.LoggingServerWseExtType); } }

        // This is used only to make the calling thread unique, so the log entries are grouped logically
        public static int UserInterfaceThread
        {
            get { return m_UserInterfaceThread; }
            set
            {
                // The thread info helper is told only when the id actually changes.
                if (value != m_UserInterfaceThread)
                {
                    m_UserInterfaceThread = value;
                    CurrentThread_ParentAndCurrentThreadInfo.SetUserInterfaceManagedThreadId(m_UserInterfaceThread);
                }
            }
        }

        #region Logging Initialization Data
        /// <summary>
        /// Becomes false again after a configuration change, until the next log call retries setup.
        /// </summary>
        public static bool LoggingInitializationAttempted { get { return m_initializeAttempted != null ? true : false; } }
        public static Exception LoggingInitializationException { get { return m_initializationEx; } }
        #endregion

        #endregion

        #region Private

        #region _LogBasicInternal
        /// <summary>
        /// Basic calls share the General category, priority 1, an empty subcategory and no
        /// children, so they never push onto the thread stack.
        /// </summary>
        private static void _LogBasicInternal(string message, TraceEventType eventType, IDictionary<string, object> properties = null, CallerInfo callerInfo = null, bool placeInQueue = true)
        {
            _LogMessageInternal(System.Guid.NewGuid(), null, MessageType.MessageNoChildren, Constants.BASIC_LOGGING_CATEGORY, string.Empty, message, eventType, 1, null, properties, callerInfo, placeInQueue);
        }
        #endregion

        #region _LogMessageInternal
        /// <summary>
        /// Common path for every log call that is not a pre-built Message. It checks, builds the
        /// entry, resolves the parent, attaches system data, then queues or writes. It returns a
        /// context only for Begin types, and returns null when logging is off or the entry is
        /// filtered.
        /// </summary>
        private static LogMessageContext _LogMessageInternal(System.Guid messageId, System.Guid? parentMessageId, MessageType logMessType, string category, string subCategory, string message, TraceEventType severity, int priorityId, DateTime? startTimeUTC, IDictionary<string, object> properties, CallerInfo callerInfo, bool placeInQueue)
        {
            if (!IsLoggingEnabled())
                return null;

            // The timestamp is always UTC, either the caller's start time or now.
            DateTime timeLocal = startTimeUTC.HasValue ? startTimeUTC.Value : DateTime.UtcNow;
            LogEntry logEntry = new LogEntry(message, category, priorityId, 0, severity, string.Empty, null);
            // Filtering comes before any property copying or stack changes. A filtered Begin
            // message is therefore never pushed, and it returns null.
            if (!_canLogMessage(logEntry, category))
                return null;

            logEntry.TimeStamp = timeLocal;

            // The caller's dictionary is copied, so the caller keys and system data added below
            // never change the caller's object.
            if ((properties != null) && (properties.Count > 0))
                logEntry.ExtendedProperties = new Dictionary<string, object>(properties);

            else
                logEntry.ExtendedProperties = new Dictionary<string, object>();

            // These keys overwrite any caller property with the same name.
            if (callerInfo != null)
            {
                logEntry.ExtendedProperties["CallingMethod"] = callerInfo.MemberName;
                logEntry.ExtendedProperties["CallingFile"] = callerInfo.SourceFilePath;
                logEntry.ExtendedProperties["CallingLineNumber"] = callerInfo.SourceLineNumber;
            }

            System.Guid? parentId;
            // Only a Begin that allows children goes onto the stack. The value Add returns becomes
            // this message's parent, and every other type takes the current top of the stack as
            // its parent.
            if (logMessType == MessageType.MessageBeginWithChildren)
                parentId = CurrentThread_LogMessageStack.Add(messageId, message);

            else
                parentId = CurrentThread_LogMessageStack.Parent();

            // An explicit parent wins over anything the stack supplied.
            if (parentMessageId != null)
                parentId = parentMessageId;

            ParentAndCurrentThreadInfo threadInfo = CurrentThread_ParentAndCurrentThreadInfo.Get();

            LogMessageSystemData messSystemData = new LogMessageSystemData(messageId, parentId, logMessType, subCategory, threadInfo.Current, threadInfo.Parent);
            logEntry.ExtendedProperties["LogMessageSystemData"] = messSystemData;

            // Queued entries are written later on the timer thread. Direct processing writes
            // synchronously on the calling thread.
            if (placeInQueue)
                _QueueMessage(logEntry);

            else
                _ProcessMessage(logEntry);

            // The context records logEntry.TimeStamp, so its Stop time is measured from the same
            // start as the logged entry.
            if (logMessType == MessageType.MessageBeginWithChildren || logMessType == MessageType.MessageBeginNoChildren)
                return new LogMessageContext(messageId, category, subCategory, priorityId, severity, logEntry.TimeStamp);

            return null;
        }
        #endregion

        #region _LogMessage
        /// <summary>
        /// Handles Message objects created elsewhere. Id, parent and thread info come from the
        /// message itself, and this thread's stack is never consulted.
        /// </summary>
        private static void _LogMessage(Message message)
        {
            if (!IsLoggingEnabled())
                return;

            DateTime timeLocal = message.StartTime.HasValue ? message.StartTime.Value : DateTime.UtcNow;

            LogEntry logEntry = new LogEntry(message.DisplayMessage, message.Category, message.Priority, 0, message.Severity, string.Empty, null);
            if (!_canLogMessage(logEntry, message.Category))
                return;

            logEntry.TimeStamp = timeLocal;

            // A begin message always maps to WithChildren here, since Message carries no flag for
            // the no-children case.
            MessageType messageType = message.IsBeginMessage ? MessageType.MessageBeginWithChildren : MessageType.MessageNoChildren;
            if ((message.Props != null) && (message.Props.Count > 0))
            {
                logEntry.ExtendedProperties = new Dictionary<string, object>();

                foreach (var pair in message.Props)
                {
                    logEntry.ExtendedProperties.Add(pair.Key, pair.Value);
                }
            }
            else
                logEntry.ExtendedProperties = new Dictionary<string, object>();

            LogMessageSystemData messSystemData = new LogMessageSystemData(message.Id, message.ParentId, messageType, message.SubCategory, message.ThreadInfo, message.ParentThreadInfo);
            logEntry.ExtendedProperties["LogMessageSystemData"] = messSystemData;

            _QueueMessage(logEntry);
        }
        #endregion

        #region _LogMessageEnd
        /// <summary>
        /// Closes a message from a MessageEnd object without touching the thread stack. The filter
        /// is checked on a blank entry before its category and severity are set.
        /// </summary>
        private static void _LogMessageEnd(MessageEnd messageEnd)
        {
            if (!IsLoggingEnabled())
                return;

            LogEntry logEntry = new LogEntry();
            if (!_canLogMessage(logEntry, messageEnd.Category))
                return;

            logEntry.TimeStamp = messageEnd.EndTime.HasValue ? messageEnd.EndTime.Value : DateTime.UtcNow;
            logEntry.Message = Constants.PropertyValues.LogMessageEnd_Message;

            logEntry.Categories.Add(messageEnd.Category);

            logEntry.Severity = messageEnd.Severity;

            if ((messageEnd.Props != null) && (messageEnd.Props.Count > 0))
            {
                logEntry.ExtendedProperties = new Dictionary<string, object>();
                foreach (var pair in messageEnd.Props)
                {
                    logEntry.ExtendedProperties.Add(pair.Key, pair.Value);
                }
            }
            else
                logEntry.ExtendedProperties = new Dictionary<string, object>();

            // End records carry only the id and type. Parent, subcategory and thread data are left
            // empty, which LogMessageSystemData stores as empty or -1.
            LogMessageSystemData messSystemData = new LogMessageSystemData(messageEnd.Id, null, MessageType.MessageEnd, null, null, null);
            logEntry.ExtendedProperties["LogMessageSystemData"] = messSystemData;

            _QueueMessage(logEntry);
        }
        #endregion

        #region _LogMessageEnd
        /// <summary>
        /// Closes a message begun through LogMessageBegin. It stops the context's stopwatch, pops
        /// the thread stack and queues an End entry with a Duration property.
        /// </summary>
        private static void _LogMessageEnd(LogMessageContext logMessCtxt, string message, TraceEventType? eventType, DateTime? endTimeUTC, IDictionary<string, object> properties)
        {
            if (!IsLoggingEnabled() || logMessCtxt == null)
                return;

            // Stop runs first so the stopwatch is frozen, and the Duration added below equals the
            // span used for the end time.
            DateTime dtStop = logMessCtxt.Stop();

            LogEntry logEntry = new LogEntry();
            if (!_canLogMessage(logEntry, logMessCtxt.Category))
            {
                // The stack is popped even when the End entry is filtered. Otherwise later
                // messages on this thread would keep reporting the ended message as their parent.
                CurrentThread_LogMessageStack.Remove(logMessCtxt.Id, message.IsNullOrWhiteSpace() ? Constants.PropertyValues.LogMessageEnd_Message : message);
                return;
            }

            // An explicit end time wins. Otherwise the end is computed as start time plus
            // stopwatch time.
            logEntry.TimeStamp = endTimeUTC.HasValue ? endTimeUTC.Value : dtStop;
            logEntry.Message = message.IsNullOrWhiteSpace() ? Constants.PropertyValues.LogMessageEnd_Message : message;

            logEntry.Categories.Add(logMessCtxt.Category);

            // Without an explicit severity, the End entry reuses the one from the Begin message.
            if ((eventType != null) && (eventType.HasValue))
                logEntry.Severity = eventType.Value;

            else
                logEntry.Severity = logMessCtxt.Severity;

            // With no properties, the entry keeps its own default ExtendedProperties dictionary,
            // which the system data and Duration below are written into.
            if ((properties != null) && (properties.Count > 0))
                logEntry.ExtendedProperties = new Dictionary<string, object>(properties);

            CurrentThread_LogMessageStack.Remove(logMessCtxt.Id, logEntry.Message);

            LogMessageSystemData messSystemData = new LogMessageSystemData(logMessCtxt.Id, null, MessageType.MessageEnd, logMessCtxt.SubCategory, null, null);
            logEntry.ExtendedProperties["LogMessageSystemData"] = messSystemData;
            logEntry.ExtendedProperties["Duration"] = logMessCtxt.TimeSpan;

            _QueueMessage(logEntry);
        }
        #endregion

        #region Internal Queue Processing
        /// <summary>
        /// Anything that is not a LogEntry, including null, is silently dropped.
        /// </summary>
        private static void _QueueMessage(object obj)
        {
            LogEntry logEntry = obj as LogEntry;
            if (logEntry == null)
                return;

            m_messageQueue.Enqueue(logEntry);
        }

        /// <summary>
        /// Timer callback. It ignores its arguments and runs the shared drain.
        /// </summary>
        private static void _CheckMessageQueueTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            _CheckMessageQueueTimer_Elapsed();
        }
        /// <summary>
        /// Drains everything currently queued, then re-arms the one-shot timer. The timer is
        /// restarted even if writing throws.
        /// </summary>
        private static void _CheckMessageQueueTimer_Elapsed()
        {
            LogEntry messItem = null;
            try
            {
                // Drains until the queue is empty, including entries enqueued while the loop runs.
                while (m_messageQueue.TryDequeue(out messItem))
                {
                    _ProcessMessage(messItem);
                }
            }
            finally
            {
                m_checkMessageQueueTimer.Start();
            }
        }
        #endregion

        /// <summary>
        /// Wraps each non-null property value that is not already a PropertyValueObject or
        /// PropertyValueObjectComposite in PropertyValueObject before handing the entry to the
        /// Enterprise Library writer. Null values and already-wrapped values pass through
        /// unchanged.
        /// </summary>
        private static void _ProcessMessage(LogEntry mess)
        {
            Dictionary<string, object> newExtProps = new Dictionary<string, object>();
            if ((mess.ExtendedProperties != null) && (mess.ExtendedProperties.Count > 0))
            {
                foreach (string key in mess.ExtendedProperties.Keys)
                {
                    object val = mess.ExtendedProperties[key];
                    if ((val != null) && (!(val is PropertyValueObject)) && (!(val is PropertyValueObjectComposite)))
                        newExtProps[key] = new PropertyValueObject(val);
                    else
                        newExtProps[key] = val;
                }
                // The dictionary is replaced as a whole rather than edited while it is being
                // enumerated.
                mess.ExtendedProperties = newExtProps;
            }

            // 
            // process normally
            // 
            Microsoft.Practices.EnterpriseLibrary.Logging.Logger.Write(mess);
        }

        /// <summary>
        /// Four gates: the global switch, a configured trace source for the category, a severity
        /// allowed by that source's level, and the configured filters. Any failure rejects the
        /// entry.
        /// </summary>
        private static bool _canLogMessage(LogEntry logEntry, string category)
        {
            // Is logging enabled (at least in general)?
            if (!IsLoggingEnabled())
                return false;

            // Is this category enabled?
            LogSource logSource;
            // A category with no matching trace source in the configuration is never logged.
            if (!Microsoft.Practices.EnterpriseLibrary.Logging.Logger.Writer.TraceSources.TryGetValue(category, out logSource))
                return false;

            // Does it match the severity level of this category?
            if (((int)logSource.Level & (int)logEntry.Severity) == 0)
                return false;

            // Pass through any filters setup in the application config file
            if (!Microsoft.Practices.EnterpriseLibrary.Logging.Logger.ShouldLog(logEntry))
                return false;

            // Reached only when all four gates pass.
            return true;
        }
        #endregion

        #region Config Info
        #region Config Modification
        /// <summary>
        /// Switches the logging configuration to a file and the settings to the given collection.
        /// It returns false, changing nothing, when the file is missing, the settings are null, or
        /// building the writer throws. On success the cached settings are cleared, so the next log
        /// call re-runs initialization against the new source.
        /// </summary>
        public static bool SetCustomConfigurationSource(KeyValueConfigurationCollection appSettings, string configFilePath)
        {
            if (string.IsNullOrEmpty(configFilePath) || !File.Exists(configFilePath) || appSettings == null)
                return false;

            try
            {
                //
                // setup configuration handling
                //
                LogWriterFactory factory = new LogWriterFactory(new FileConfigurationSource(configFilePath));
                // The second argument is false, so the existing writer is replaced instead of
                // raising an error.
                Microsoft.Practices.EnterpriseLibrary.Logging.Logger.SetLogWriter(factory.Create(), false);

                DataManagement.Common.Messaging.MessagingConfiguration.Initialize(new MessagingConfiguration());
            }
            catch (Exception)
            {
                return false;
            }

            m_customAppSettings = appSettings;

            m_initializeAttempted = null;
            m_Enabled = null;
            m_SerializeProperties = null;

            return true;
        }

        /// <summary>
        /// Returns false when no custom source is active or the Enterprise Library reset throws.
        /// Otherwise it reinstalls the application configuration's writer and clears the caches, so
        /// the next log call initializes again.
        /// </summary>
        public static bool ResetConfigurationSource()
        {
            if (m_customAppSettings == null)
                return false;

            try
            {
                Microsoft.Practices.EnterpriseLibrary.Logging.Logger.Reset();
            }
            catch (Exception)
            {
                return false;
            }

            try
            {
                // As at start-up, the application configuration's writer is installed; without
                // one, the next setup's first write fails and logging stays off.
                LogWriterFactory factory = new LogWriterFactory(ConfigurationSourceFactory.Create());
                Microsoft.Practices.EnterpriseLibrary.Logging.Logger.SetLogWriter(factory.Create(), false);
            }
            catch
            {
                // do nothing
            }

            // From here on, settings are read from ConfigurationManager again.
            m_customAppSettings = null;

            m_initializeAttempted = null;
            m_Enabled = null;
            m_SerializeProperties = null;

            return true;
        }
        #endregion

        #region Obtain cfg info
        /// <summary>
        /// Returns null for an empty name. With a custom collection, a missing key also yields
        /// null, and the application's appSettings are never consulted.
        /// </summary>
        private static string GetAppSetting(string settingName)
        {
            if (string.IsNullOrEmpty(settingName))
                return null;

            string settingValue = string.Empty;
            if(m_customAppSettings != null)
                settingValue = m_customAppSettings[settingName]?.Value;
            else
                settingValue = ConfigurationManager.AppSettings.Get(settingName);

                return settingValue;
        }
        #endregion
        #endregion

        #region MessagingConfiguration
        /// <summary>
        /// Adapter given to the messaging layer. Every property reads the Logger's current value,
        /// and IsEnabled can trigger first-time initialization.
        /// </summary>
        private class MessagingConfiguration : DataManagement.Common.Messaging.MessagingConfiguration.IMessagingConfiguration
        {
            public bool IsEnabled { get { return Logger.IsLoggingEnabled(); } }
            public System.Collections.Generic.ICollection<string> ServiceMachines { get { return Logger.ServiceMachines; } }
            public string LogFile { get { return Logger.LogFile; } }
            public bool SerializeProperties { get { return Logger.SerializeProperties; } }
            public int SerializePropertiesMaxLength { get { return Logger.SerializePropertiesMaxLength; } }
            public string ApplicationName { get { return Logger.ApplicationName; } }
        }
        #endregion

        #region Misc
        #region Constants
        internal class Constants
        {
            /// <summary>
            /// Category used by LogError, LogWarning, LogInformation and the flush marker. It must
            /// exist as a trace source in the configuration, or those calls are filtered out.
            /// </summary>
            public static string BASIC_LOGGING_CATEGORY = "General";
            public static readonly string LoggingInfoProperty_FlushDispatchQueue = "FlushDispatchQueue";

            public class Categorys
            {
                public const string LoggingLibrary = "DataManagement.Common.Logging";
            }

            public class PropertyValues
            {
                public const string LogMessageEnd_Message = "End Log Message";
            }

            #region Logger Config Setting Names
            /// <summary>
            /// appSettings keys read through GetAppSetting, from either the application
            /// configuration or the custom collection.
            /// </summary>
            public const string LoggingServiceCfg_Enabled = "DataManagement.Common.Logging.Enabled";
            public const string LoggingServiceCfg_ServiceMachine = "DataManagement.Common.Logging.ServiceMachine";
            public const string LoggingServiceCfg_LogFile = "DataManagement.Common.Logging.LogFile";
            public const string LoggingServiceCfg_SerializeProperties = "DataManagement.Common.Logging.SerializeProperties";
            public const string LoggingServiceCfg_ApplicationName = "DataManagement.Common.Logging.ApplicationName";
            public const string LoggingServiceCfg_ViewerExePath = "DataManagement.Common.Logging.Viewer.Path";
            public const string LoggingServiceCfg_ViewerAcceptLocalMessagesOnly = "DataManagement.Common.Logging.Viewer.AcceptLocalMessagesOnly";
            public const string LoggingServiceCfg_ViewerPort = "DataManagement.Common.Logging.Viewer.Port";
            public const string LoggingServiceCfg_ViewerExeAutoLaunch = "DataManagement.Common.Logging.Viewer.AutoLaunch";
            public const string LoggingDefaultViewerExeName = "DataManagement.Common.Messaging.Viewer.exe";

            public const string LoggingClientWcfExtType = "DataManagement.Common.Logging.Client.WCF.ExtType";
            public const string LoggingServerWcfExtType = "DataManagement.Common.Logging.Server.WCF.ExtType";
            public const string LoggingClientWseExtType = "DataManagement.Common.Logging.Client.WSE.ExtType";
            public const string LoggingServerWseExtType = "DataManagement.Common.Logging.Server.WSE.ExtType";
            #endregion
        }
        #endregion

        #region CallerInfo
        /// <summary>
        /// Holds the compiler-supplied call site, which _LogMessageInternal copies into three
        /// extended properties.
        /// </summary>
        private class CallerInfo
        {
            public CallerInfo(string memberName, string sourceFilePath, int sourceLineNumber)
            {
                MemberName = memberName;
                SourceFilePath = sourceFilePath;
                SourceLineNumber = sourceLineNumber;
            }

            public string MemberName { get; private set; }
            public string SourceFilePath { get; private set; }
            public int SourceLineNumber { get; private set; }
        }
        #endregion

        #region LogMessageSystemData
        /// <summary>
        /// Stored under the LogMessageSystemData property of every entry. It carries the message
        /// id, parent id, type and the thread pair used for grouping. A missing thread info becomes
        /// id -1, and the instance id and description are then left null.
        /// </summary>
        internal class LogMessageSystemData
        {
            public LogMessageSystemData(System.Guid messageId, System.Guid? parentMessageId, MessageType messType, string subCategory, ThreadInfo mangThreadInfo, ThreadInfo mangParentThreadInfo)
            {
                MessageId = messageId;
                ParentMessageId = parentMessageId;
                MessageType = messType;
                SubCategory = (subCategory == null) ? string.Empty : subCategory;
                ManagedThreadId = (mangThreadInfo == null) ? -1 : mangThreadInfo.Id;
                // Example: thread info with Id 7 copies its instance id and description, while an
                // Id of 0 or -1 leaves both null.
                if (ManagedThreadId > 0)
                {
                    ManagedThreadInstId = mangThreadInfo.InstanceId;
                    ManagedThreadDesc = mangThreadInfo.Description;
                }

                ManagedParentThreadId = (mangParentThreadInfo == null) ? -1 : mangParentThreadInfo.Id;
                if (ManagedParentThreadId > 0)
                {
                    ManagedParentThreadInstId = mangParentThreadInfo.InstanceId;
                    ManagedParentThreadDesc = mangParentThreadInfo.Description;
                }
            }

            public System.Guid MessageId { get; private set; }
            public System.Guid? ParentMessageId { get; private set; }
            public MessageType MessageType { get; private set; }
            public string SubCategory { get; private set; }

            public int ManagedThreadId { get; private set; }
            public System.Guid? ManagedThreadInstId { get; private set; }
            public string ManagedThreadDesc { get; private set; }

            public int ManagedParentThreadId { get; private set; }
            public System.Guid? ManagedParentThreadInstId { get; private set; }
            public string ManagedParentThreadDesc { get; private set; }

            private string m_toString = null;
            /// <summary>
            /// Built once and cached, which holds because every property has a private setter
            /// assigned only in the constructor. Absent parts are skipped, so an End record renders
            /// as just its MessageId and MessageType pairs.
            /// </summary>
            public override string ToString()
            {
                if (m_toString == null)
                {
                    StringBuilder sb = new StringBuilder();
                    sb.Append("MessageId=" + MessageId.ToString());
                    sb.Append(";");

                    if (ParentMessageId != null)
                    {
                        sb.Append("ParentMessageId=" + ParentMessageId.ToString());
                        sb.Append(";");
                    }

                    sb.Append("MessageType=" + MessageType.ToString());
                    sb.Append(";");

                    if (!SubCategory.IsNullOrWhiteSpace())
                    {
                        sb.Append("SubCategory=" + SubCategory);
                        sb.Append(";");
                    }

                    if (ManagedThreadId > 0)
                    {
                        sb.Append("ManagedThreadId=" + ManagedThreadId.ToString());
                        sb.Append(";");
                        sb.Append("ManagedThreadInstId=" + ManagedThreadInstId.ToString());
                        sb.Append(";");
                        sb.Append("ManagedThreadDesc=" + ManagedThreadDesc.ToString());
                        sb.Append(";");
                    }

                    if (ManagedParentThreadId > 0)
                    {
                        sb.Append("ManagedParentThreadId=" + ManagedParentThreadId.ToString());
                        sb.Append(";");
                        sb.Append("ManagedParentThreadInstId=" + ManagedParentThreadInstId.ToString());
                        sb.Append(";");
                        sb.Append("ManagedParentThreadDesc=" + ManagedParentThreadDesc.ToString());
                        sb.Append(";");
                    }

                    m_toString = sb.ToString();
                }

                return m_toString;
            }
        }
        #endregion

        #region LogicalOperation
        /// <summary>
        /// Pushes a named operation onto the Trace.CorrelationManager stack of the current logical
        /// thread for the lifetime of the object, and is meant for a using block.
        /// </summary>
        public class LogicalOperation : IDisposable
        {
            public LogicalOperation(string operationName)
            {
                System.Diagnostics.Trace.CorrelationManager.StartLogicalOperation(operationName);
            }

            #region IDisposable
            public void Dispose()
            {
                try
                {
                    // StopLogicalOperation throws InvalidOperationException when the stack is
                    // empty, as after a second Dispose. That error is logged rather than rethrown.
                    System.Diagnostics.Trace.CorrelationManager.StopLogicalOperation();
                }
                catch (Exception ex)
                {
                    Logger.LogError(ex);
                }
            }
            #endregion
        }
        #endregion
        #endregion
    }
}
