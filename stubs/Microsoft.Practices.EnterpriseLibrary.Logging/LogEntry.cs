// Stand-in for Microsoft.Practices.EnterpriseLibrary.Logging.LogEntry (Enterprise Library 6):
// the data of one log message.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;

namespace Microsoft.Practices.EnterpriseLibrary.Logging
{
    /// <summary>
    /// Unlike Enterprise Library's LogEntry, this stub records no machine, process, thread or
    /// activity details, and ToString lists only the fields below.
    /// </summary>
    public class LogEntry
    {
        public LogEntry()
        {
            Message = string.Empty;
            Title = string.Empty;
            Categories = new List<string>();
            Priority = -1;
            Severity = TraceEventType.Information;
            TimeStamp = DateTime.UtcNow;
            ExtendedProperties = new Dictionary<string, object>();
        }

        public LogEntry(object message, string category, int priority, int eventId, TraceEventType severity, string title, IDictionary<string, object> properties)
            : this()
        {
            Message = message == null ? string.Empty : message.ToString();
            if (category != null)
                Categories.Add(category);
            Priority = priority;
            EventId = eventId;
            Severity = severity;
            Title = title;
            if (properties != null)
                ExtendedProperties = properties;
        }

        public string Message { get; set; }
        public ICollection<string> Categories { get; set; }
        public int Priority { get; set; }
        public int EventId { get; set; }
        public TraceEventType Severity { get; set; }
        public string Title { get; set; }
        public DateTime TimeStamp { get; set; }
        public IDictionary<string, object> ExtendedProperties { get; set; }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("Timestamp: ").Append(TimeStamp.ToString("o")).AppendLine();
            sb.Append("Message: ").Append(Message).AppendLine();
            sb.Append("Category: ").Append(string.Join(", ", Categories)).AppendLine();
            sb.Append("Priority: ").Append(Priority).AppendLine();
            sb.Append("EventId: ").Append(EventId).AppendLine();
            sb.Append("Severity: ").Append(Severity).AppendLine();
            sb.Append("Title: ").Append(Title).AppendLine();
            sb.Append("Extended Properties: ");
            foreach (KeyValuePair<string, object> pair in ExtendedProperties)
                sb.AppendLine().Append(pair.Key).Append(" - ").Append(pair.Value);
            return sb.ToString();
        }
    }
}
