/*
 * Immutable record of one log entry, in the form passed to
 * IRollingLogNotifications.OnMessageLogged; each Is* property compares MessageType with a single
 * LogMessageType value.
 */
namespace JALVIREX.Logger.Logging
{
    using System;
    using System.Collections.Generic;

    public class LogMessage
    {
        public LogMessage(Guid? id,
                          DateTime utcDateTimeStamp,
                          string message,
                          EventType eventType,
                          string category,
                          string subCategory,
                          LogMessageType messageType,
                          System.Diagnostics.EventLog eventLog,
                          CallerInfo callerInfo = null,
                          IDictionary<string, object> properties = null)
        {
            // A null id gets a new random Guid, so every message has an Id even when the caller
            // supplies none.
            this.Id = (id.HasValue) ? id.Value : Guid.NewGuid();
            // Stored exactly as passed; no conversion to UTC happens here despite the parameter
            // name.
            this.DateTimeStamp = utcDateTimeStamp;
            this.Message = message;
            this.EventType = eventType;
            this.Category = category;
            this.SubCategory = subCategory;
            this.EventLog = eventLog;
            this.MessageType = messageType;
            this.CallerInfo = callerInfo;
            // Properties are copied into a new dictionary, so later changes to the caller's
            // dictionary do not alter this message. The values themselves are shared, and null
            // stays null.
            this.Properties = (properties != null) ? new Dictionary<string, object>(properties) : null;
        }

        public Guid Id { get; private set; }
        public DateTime DateTimeStamp { get; private set; }
        public string Message { get; private set; }
        public EventType EventType { get; private set; }
        public string Category { get; private set; }
        public string SubCategory { get; private set; }
        public System.Diagnostics.EventLog EventLog { get; private set; }
        public LogMessageType MessageType { get; private set; }
        /// <summary>
        /// True only for Trace; JalvirexLogNotifications skips forwarding such messages.
        /// </summary>
        public bool IsTraceMessage { get { return this.MessageType == LogMessageType.Trace; } }
        public bool IsStandardMessage { get { return this.MessageType == LogMessageType.Standard; } }
        public bool IsCustomMessage { get { return this.MessageType == LogMessageType.Custom; } }
        public bool IsCustomBeginMessage { get { return this.MessageType == LogMessageType.CustomBegin; } }
        public bool IsCustomEndMessage { get { return this.MessageType == LogMessageType.CustomEnd; } }
        public CallerInfo CallerInfo { get; private set; }
        public IDictionary<string, object> Properties { get; private set; }
    }
}
