using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace DataManagement.Common.Messaging
{
    /// <summary>
    /// What every message carries: the process it came from, its id, category, severity,
    /// properties and how the viewer shows it.
    /// </summary>
    [Serializable]
    public abstract class MessageBase
    {
        protected MessageBase(ProcessInfo process, Guid id)
        {
            Process = process;
            Id = id;
            Severity = TraceEventType.Information;
            Props = new Dictionary<string, PropertyValue>();
        }

        public ProcessInfo Process { get; set; }
        public Guid Id { get; private set; }
        public string Category { get; set; }
        public TraceEventType Severity { get; set; }
        public IDictionary<string, PropertyValue> Props { get; private set; }
        /// <summary>The viewer's style of the message, such as "C:&lt;colour&gt;"; null for the default.</summary>
        public string ViewStyle { get; set; }
    }
}
