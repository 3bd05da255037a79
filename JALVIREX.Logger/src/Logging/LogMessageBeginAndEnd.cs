using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace JALVIREX.Logger.Logging
{
    /// <summary>
    /// This class is for using statement that automatically logs the begin and end of a code block that wraps two log messages to the rolling log
    /// The end message is always logged with the same Id as the begin event so that tools can be used to match the begin and end messages.
    ///
    /// By default the end message uses the same value as the begin message, but the Message, EventType, and Properties may be set to
    /// override the begin message settings.
    /// </summary>
    public class LogMessageBeginAndEnd : IDisposable
    {
        #region Instance variables

        /// <summary>
        /// Measures the time between begin and end; that elapsed time also sets the end timestamp.
        /// </summary>
        private Stopwatch m_sw = new Stopwatch();
        private Dictionary<string, object> m_endProps = null;
        private RollingLogSingleton _rolLogSingleton;
        private LogMessage _logMessBegin;
        #endregion

        #region Constructors

        //don't allow outside initialization
        private LogMessageBeginAndEnd()
        { }

        internal LogMessageBeginAndEnd(RollingLogSingleton rolLogSingleton,
            string message, string category, string subCategory, EventType eventType,
            IDictionary<string, object> properties = null,
            [CallerMemberName] string memberName = "",
            [CallerFilePath] string sourceFilePath = "",
            [CallerLineNumber] int sourceLineNumber = 0)
        {
            _rolLogSingleton = rolLogSingleton;
            // Logs the begin message at construction; if it returns null, Dispose logs nothing.
            _logMessBegin = _rolLogSingleton.LogMessageBegin(message, category, subCategory, eventType,
                        properties, memberName, sourceFilePath, sourceLineNumber);

            m_sw.Start();
        }

        /// <summary>
        /// If the method action throws an exception an error message is logged.
        /// </summary>
        /// <typeparam name="T">Must be a reference but can be null</typeparam>
        /// <param name="executeMethodAction">Method to execute, its result is returned</param>
        /// <param name="message"></param>
        /// <param name="category"></param>
        /// <param name="subCategory"></param>
        /// <param name="eventType"></param>
        /// <param name="properties"></param>
        /// <param name="memberName"></param>
        /// <param name="sourceFilePath"></param>
        /// <param name="sourceLineNumber"></param>
        public static T Execute<T>(Func<T> executeMethodAction, string message, string category, string subCategory, EventType eventType,
            IDictionary<string, object> properties = null,
            [CallerMemberName] string memberName = "",
            [CallerFilePath] string sourceFilePath = "",
            [CallerLineNumber] int sourceLineNumber = 0) where T : class
        {
            LogMessageBeginAndEnd logMsgBeginAndEnd = RollingLogSingleton.CreateLogMessageBeginAndEnd(message, category, subCategory, eventType, properties, memberName, sourceFilePath, sourceLineNumber);
            using (logMsgBeginAndEnd)
            {
                try
                {
                    return executeMethodAction();
                }
                catch (Exception ex)
                {
                    // Marks the end message as an error with the full exception text; throw then
                    // rethrows the original exception.
                    logMsgBeginAndEnd.EndEventType = EventType.Error;
                    logMsgBeginAndEnd.EndMessage = ex.ToString();
                    throw;
                }
            }
        }

        /// <summary>
        /// If the method action throws an exception an error message is logged.
        /// </summary>
        /// <param name="executeMethodAction">Method action should not contain a return statement</param>
        /// <param name="message"></param>
        /// <param name="category"></param>
        /// <param name="subCategory"></param>
        /// <param name="eventType"></param>
        /// <param name="properties"></param>
        /// <param name="memberName"></param>
        /// <param name="sourceFilePath"></param>
        /// <param name="sourceLineNumber"></param>
        /// <summary>
        /// Runs the action between a begin and an end message in the standard category; the
        /// message defaults to the calling member's name.
        /// </summary>
        public static void Execute(Action executeMethodAction, string message = null,
            [CallerMemberName] string memberName = "",
            [CallerFilePath] string sourceFilePath = "",
            [CallerLineNumber] int sourceLineNumber = 0)
        {
            Execute(executeMethodAction, message ?? memberName, JalvirexRollingLog.Instance.RollingLogConfiguration.StandardMessageCategory, string.Empty, EventType.Information,
                null, memberName, sourceFilePath, sourceLineNumber);
        }

        public static void Execute(Action executeMethodAction, string message, string category, string subCategory, EventType eventType,
            IDictionary<string, object> properties = null,
            [CallerMemberName] string memberName = "",
            [CallerFilePath] string sourceFilePath = "",
            [CallerLineNumber] int sourceLineNumber = 0)
        {
            LogMessageBeginAndEnd logMsgBeginAndEnd = RollingLogSingleton.CreateLogMessageBeginAndEnd(message, category, subCategory, eventType, properties, memberName, sourceFilePath, sourceLineNumber);
            using (logMsgBeginAndEnd)
            {
                try
                {
                    executeMethodAction();
                }
                catch (Exception ex)
                {
                    logMsgBeginAndEnd.EndEventType = EventType.Error;
                    logMsgBeginAndEnd.EndMessage = ex.ToString();
                    throw;
                }
            }
        }
        #endregion

        #region Properties
        public Guid MessageId
        {
            get { return _logMessBegin == null ? Guid.Empty : _logMessBegin.Id; }
        }
        public string EndMessage { get; set; }
        public EventType? EndEventType { get; set; }
        public Dictionary<string, object> EndProperties
        {
            get
            {
                if (m_endProps == null)
                    m_endProps = new Dictionary<string, object>();

                return m_endProps;
            }
        }
        #endregion


        #region IDisposable Members

        public void Dispose()
        {
            m_sw.Stop();

            // No begin message means no end message is logged.
            if (_logMessBegin == null)
                return;


            //set the properties
            this.EndProperties["Duration"] = m_sw.Elapsed;
            if (!string.IsNullOrWhiteSpace(this.EndMessage))
                this.EndProperties["EndMessage"] = this.EndMessage;


            _rolLogSingleton.LogMessageEnd(_logMessBegin,
                this.EndMessage,
                this.EndEventType,
                this.m_endProps,
                _logMessBegin.DateTimeStamp.AddTicks(m_sw.Elapsed.Ticks));
        }

        #endregion
    }
}
