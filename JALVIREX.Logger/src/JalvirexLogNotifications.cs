/*
 * Forwards rolling-log messages to the static DataManagement.Common.Logging.Logger as an
 * implementation of IRollingLogNotifications. OnMessageLogged chooses the target call by message
 * type. CustomBegin goes to LogMessageBegin, and CustomEnd goes to LogMessageEnd with a context
 * rebuilt from the message's fields. Every other non-trace type goes to LogMessage. Trace messages
 * fall through all branches and are not forwarded. IsLoggingEnabled defers to the external
 * logger's own switch, so this class keeps no state.
 */
namespace JALVIREX.Logger
{
    using System.Runtime.CompilerServices;
    using JALVIREX.Logger.Logging;

    public class JalvirexLogNotifications : IRollingLogNotifications
    {

        /// <summary>
        /// Read on each access, so a change in the external logger's setting takes effect without
        /// rebuilding this object.
        /// </summary>
        public bool IsLoggingEnabled
        {
            get
            {
                return DataManagement.Common.Logging.Logger.IsLoggingEnabled();
            }
        }


        /// <summary>
        /// Reports true unconditionally, and no configuration value affects it.
        /// </summary>
        public bool NotifyInline
        {
            get
            {
                return true;
            }
        }

        public void OnMessageLogged(LogMessage loggedMessage)
        {
            // The library's EventType is converted to TraceEventType by numeric value, so both
            // enums must keep matching underlying values for levels to map correctly.
            System.Diagnostics.TraceEventType logLevel = (System.Diagnostics.TraceEventType)loggedMessage.EventType;
            if (loggedMessage.MessageType == LogMessageType.CustomBegin)
            {
                DataManagement.Common.Logging.Logger.LogMessageBegin(loggedMessage.Id,
                                                                     loggedMessage.Category,
                                                                     loggedMessage.SubCategory,
                                                                     loggedMessage.Message,
                                                                     logLevel,
                                                                     1,
                                                                     loggedMessage.DateTimeStamp,
                                                                     loggedMessage.Properties,
                                                                     true,
                                                                     memberName: loggedMessage.CallerInfo.MemberName,
                                                                     sourceFilePath: loggedMessage.CallerInfo.SourceFilePath,
                                                                     sourceLineNumber: loggedMessage.CallerInfo.SourceLineNumber);
            }
            else if (loggedMessage.MessageType == LogMessageType.CustomEnd)
            {
                // No context is kept between calls: it is rebuilt from this message's Id,
                // category, subcategory, level and timestamp, and the timestamp is also passed on
                // its own.
                DataManagement.Common.Logging.Logger.LogMessageEnd(new DataManagement.Common.Logging.Logger.LogMessageContext(loggedMessage.Id, loggedMessage.Category, loggedMessage.SubCategory, 1, logLevel, loggedMessage.DateTimeStamp),
                                                                    loggedMessage.Message,
                                                                    logLevel,
                                                                    loggedMessage.DateTimeStamp,
                                                                    loggedMessage.Properties);
            }
            else
            {
                // Trace messages are dropped here, so only non-trace messages reach the external
                // logger in this branch.
                if (!loggedMessage.IsTraceMessage)
                {
                    // Caller details are optional on LogMessage, so a null CallerInfo takes the
                    // second branch instead of being dereferenced.
                    if (loggedMessage.CallerInfo != null)
                    {
                        DataManagement.Common.Logging.Logger.LogMessage(loggedMessage.Category,
                                                                        loggedMessage.SubCategory,
                                                                        loggedMessage.Message,
                                                                        logLevel,
                                                                        1,
                                                                        loggedMessage.DateTimeStamp,
                                                                        loggedMessage.Properties,
                                                                        memberName: loggedMessage.CallerInfo.MemberName,
                                                                        sourceFilePath: loggedMessage.CallerInfo.SourceFilePath,
                                                                        sourceLineNumber: loggedMessage.CallerInfo.SourceLineNumber);
                    }
                    else
                    {
                        DataManagement.Common.Logging.Logger.LogMessage(loggedMessage.Category,
                                                                        loggedMessage.SubCategory,
                                                                        loggedMessage.Message,
                                                                        (System.Diagnostics.TraceEventType)loggedMessage.EventType,
                                                                        1,
                                                                        loggedMessage.DateTimeStamp,
                                                                        loggedMessage.Properties,
                                                                        "",
                                                                        "",
                                                                        0);
                    }
                }
            }
        }
    }
}
