using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace JALVIREX.Logger.Logging
{
    /// <summary>
    /// Process-wide listener built once through _lazy; configuration must be supplied with
    /// _SetConfguration before _Instance is read.
    /// </summary>
    public class RollingLogSingleton : RollingLogTraceListener
    {
        #region Static variables

        private static RollingLogConfiguration _rollingLogCfg = null;
        private static IRollingLogNotifications _iLogNotifications = null;
        private static RollingLogSingleton _instance = null;
        private static readonly Lazy<RollingLogSingleton> _lazy = new Lazy<RollingLogSingleton>(() => { return new RollingLogSingleton(); });
        private static bool _setConfgurationCalled = false;

        #endregion

        #region Constructors

        /// <summary>
        /// Construction is protected since we want to enforce singleton
        /// </summary>
        protected RollingLogSingleton()
             : base()
        {
        }
        /// <summary>
        /// Construction is protected since we want to enforce singleton
        /// </summary>
        /// <param name="initEx"></param>
        protected RollingLogSingleton(Exception initEx)
             : base(initEx)
        {
        }
        #endregion

        #region Set Configuration

        /// <summary>
        /// Note: this must be called before the RollingLogSingleton._Instance property is accessed otherwise an exception will be thrown.
        /// </summary>
        /// <param name="rollingLogCfgFile">If null or empty, then the default settings are used</param>
        /// <param name="rLogCfg"></param>
        /// <param name="iLogNotifications"></param>
        /// <returns></returns>
        protected static bool _SetConfguration(string rollingLogCfgFile, RollingLogConfiguration rLogCfg, IRollingLogNotifications iLogNotifications)
        {
            // Set before the instance check so a later call still passes the _Instance guard, even
            // though it changes no settings.
            _setConfgurationCalled = true;

            bool ok = false;
            // Only the first call takes effect; once _instance exists, later settings are ignored
            // and false is returned.
            if (_instance == null)
            {
                _defaultCfgFileLocation = rollingLogCfgFile;
                _rollingLogCfg = rLogCfg;
                _iLogNotifications = iLogNotifications;

                // Reading _Instance here forces construction, so configuration errors come up now
                // rather than on first log call.
                var x = _Instance; //force initialization, this way exceptions will be thrown before interceptors attempt to use instance

                ok = true;
            }

            return ok;
        }

        #endregion

        #region Overrides
        protected override RollingLogTraceListenerInitData _Initialize()
        {
            //may be null if SetConfiguration was not called
            RollingLogTraceListenerInitData initData = new RollingLogTraceListenerInitData(_rollingLogCfg, _iLogNotifications);


            if (initData.Configuration == null)
            {
                initData = base._Initialize();
            }

            //override the interface since it is static
            initData.LogNotificationInterface = _iLogNotifications;
            return initData;
        }
        #endregion
        #region Properties

        /// <summary>
        /// Use this property to get the singleton instance
        /// 
        /// NOTE: USE THIS PROPERTY to log inside of business logic or utility methods that should mandarily log information.
        /// </summary>
        protected static RollingLogSingleton _Instance
        {
            get
            {
                if (!_setConfgurationCalled)
                    throw new Exception("SetConfguration() must be called prior to obtaining an Instance.");

                // The Lazy value is read only here, and only while it is not yet created, so this
                // block runs once in the normal case.
                if (!_lazy.IsValueCreated)
                {
                    RollingLogSingleton inst = null;

                    try
                    {
                        inst = _lazy.Value;

                        // Added to Trace.Listeners only when trace messages are enabled, so
                        // Trace.Write output reaches the file only then.
                        if (inst.RollingLogConfiguration.LogTraceMessages)
#pragma warning disable S2696 // Instance members should not write to "static" fields
                            Trace.Listeners.Add(inst);
#pragma warning restore S2696 // Instance members should not write to "static" fields
                    }
                    catch (Exception ex)
                    {
                        // A failed construction is replaced by an inert instance that carries the
                        // exception, so callers get a non-null object that logs nothing.
                        inst = new RollingLogSingleton(ex);
                    }

                    _instance = inst;
                }

                return _instance;
            }
        }

        #endregion

        #region LogInformation methods
        /// <summary>
        /// Only writes the information to the log if was configured for instance logging
        /// </summary>
        /// <param name="infoMessage"></param>
        /// <param name="properties"></param>
        /// <param name="memberName">Must not be set in caller, has the CallerMemberName attribute</param>
        /// <param name="sourceFilePath">Must not be set in caller, has the CallerFilePath attribute</param>
        /// <param name="sourceLineNumber">Must not be set in caller, has the CallerLineNumber attribute</param>
        public void LogInformation(string infoMessage,
            IDictionary<string, object> properties = null,
            [CallerMemberName] string memberName = "",
            [CallerFilePath] string sourceFilePath = "",
            [CallerLineNumber] int sourceLineNumber = 0)
        {
            // Logs are dropped silently until the singleton has been created.
            if (_instance == null)
                return;

            // Writes through _instance regardless of which object the method is called on.
            _instance._Write(infoMessage, EventType.Information,
                this.RollingLogConfiguration == null ? "" : this.RollingLogConfiguration.StandardMessageCategory,
                 string.Empty, LogMessageType.Standard, new CallerInfo(memberName, sourceFilePath, sourceLineNumber), properties);
        }
        /// <summary>
        /// Only writes the warning to the log if was configured for instance logging
        /// </summary>
        /// <param name="warningMessage"></param>
        /// <param name="properties"></param>
        /// <param name="memberName">Must not be set in caller, has the CallerMemberName attribute</param>
        /// <param name="sourceFilePath">Must not be set in caller, has the CallerFilePath attribute</param>
        /// <param name="sourceLineNumber">Must not be set in caller, has the CallerLineNumber attribute</param>
        public void LogWarning(string warningMessage,
            IDictionary<string, object> properties = null,
            [CallerMemberName] string memberName = "",
            [CallerFilePath] string sourceFilePath = "",
            [CallerLineNumber] int sourceLineNumber = 0)
        {
            if (_instance == null)
                return;

            _instance._Write(warningMessage, EventType.Warning,
                this.RollingLogConfiguration == null ? "" : this.RollingLogConfiguration.StandardMessageCategory,
                 string.Empty, LogMessageType.Standard, new CallerInfo(memberName, sourceFilePath, sourceLineNumber), properties);
        }
        /// <summary>
        /// Only writes the error to the log if was configured for instance logging
        /// </summary>
        /// <param name="errorMessage"></param>
        /// <param name="properties"></param>
        /// <param name="memberName">Must not be set in caller, has the CallerMemberName attribute</param>
        /// <param name="sourceFilePath">Must not be set in caller, has the CallerFilePath attribute</param>
        /// <param name="sourceLineNumber">Must not be set in caller, has the CallerLineNumber attribute</param>
        public void LogError(string errorMessage,
            IDictionary<string, object> properties = null,
            [CallerMemberName] string memberName = "",
            [CallerFilePath] string sourceFilePath = "",
            [CallerLineNumber] int sourceLineNumber = 0)
        {
            if (_instance == null)
                return;

            _instance._Write(errorMessage, EventType.Error,
                this.RollingLogConfiguration == null ? "" : this.RollingLogConfiguration.StandardMessageCategory,
                 string.Empty, LogMessageType.Standard, new CallerInfo(memberName, sourceFilePath, sourceLineNumber), properties);
        }
        /// <summary>
        /// Only writes the exception to the log if was configured for instance logging
        /// </summary>
        /// <param name="exception"></param>
        /// <param name="properties"></param>
        /// <param name="memberName">Must not be set in caller, has the CallerMemberName attribute</param>
        /// <param name="sourceFilePath">Must not be set in caller, has the CallerFilePath attribute</param>
        /// <param name="sourceLineNumber">Must not be set in caller, has the CallerLineNumber attribute</param>
        public void LogError(Exception exception,
            IDictionary<string, object> properties = null,
            [CallerMemberName] string memberName = "",
            [CallerFilePath] string sourceFilePath = "",
            [CallerLineNumber] int sourceLineNumber = 0)
        {
            if (_instance == null)
                return;

            string errorMessage = string.Empty;
            IDictionary<string, object> propsCopy = properties;
            if (exception != null)
            {
                // Only the exception message goes in the text; the full ToString is added to the
                // properties under "Exception".
                errorMessage = exception.Message;

                if (propsCopy == null)
                    propsCopy = new System.Collections.Generic.Dictionary<string, object>();

                // When a dictionary is passed in, it is modified in place, not copied.
                propsCopy["Exception"] = exception.ToString();
            }

            _instance._Write(errorMessage, EventType.Error,
                this.RollingLogConfiguration == null ? "" : this.RollingLogConfiguration.StandardMessageCategory,
                 string.Empty, LogMessageType.Standard, new CallerInfo(memberName, sourceFilePath, sourceLineNumber), propsCopy);
        }
        /// <summary>
        /// Only writes the message to the log if was configured for instance logging
        /// </summary>
        /// <param name="message"></param>
        /// <param name="category"></param>
        /// <param name="subCategory"></param>
        /// <param name="properties"></param>
        /// <param name="eventType"></param>
        /// <param name="memberName">Must not be set in caller, has the CallerMemberName attribute</param>
        /// <param name="sourceFilePath">Must not be set in caller, has the CallerFilePath attribute</param>
        /// <param name="sourceLineNumber">Must not be set in caller, has the CallerLineNumber attribute</param>
        public void LogMessage(string message, string category, string subCategory, EventType eventType,
            IDictionary<string, object> properties = null,
            [CallerMemberName] string memberName = "",
            [CallerFilePath] string sourceFilePath = "",
            [CallerLineNumber] int sourceLineNumber = 0)
        {
            if (_instance == null)
                return;

            _instance._Write(message, eventType, category, subCategory, LogMessageType.Custom,
                new CallerInfo(memberName, sourceFilePath, sourceLineNumber), properties);
        }

        public LogMessage LogMessageBegin(string message, string category, string subCategory, EventType eventType,
            IDictionary<string, object> properties = null,
            [CallerMemberName] string memberName = "",
            [CallerFilePath] string sourceFilePath = "",
            [CallerLineNumber] int sourceLineNumber = 0)
        {
            // Returns the message so its Id can be passed to LogMessageEnd; this returns null when
            // the message was not processed.
            return _instance._Write(message, eventType, category, subCategory, LogMessageType.CustomBegin,
                new CallerInfo(memberName, sourceFilePath, sourceLineNumber), properties);
        }
        public void LogMessageEnd(LogMessage beginMessage, string message, EventType? eventType = null, IDictionary<string, object> properties = null, DateTime? endTimeUTC = null)
        {
            if (beginMessage == null)
                return;

            // A blank end message reuses the begin text.
            string mess = string.IsNullOrWhiteSpace(message) ? beginMessage.Message : message;
            // The end message reuses the begin Id so begin and end entries can be matched.
            _instance._Write(beginMessage.Id, mess, eventType ?? EventType.Information,
                beginMessage.Category, beginMessage.SubCategory, LogMessageType.CustomEnd, null, properties, endTimeUTC);
        }
        public static LogMessageBeginAndEnd CreateLogMessageBeginAndEnd(string message, string category, string subCategory, EventType eventType,
            IDictionary<string, object> properties = null,
            [CallerMemberName] string memberName = "",
            [CallerFilePath] string sourceFilePath = "",
            [CallerLineNumber] int sourceLineNumber = 0)
        {
            // _instance may still be null here if the singleton was not created first.
            return new LogMessageBeginAndEnd(_instance, message, category, subCategory, eventType, properties, memberName, sourceFilePath, sourceLineNumber);
        }
        #endregion
    }
}
