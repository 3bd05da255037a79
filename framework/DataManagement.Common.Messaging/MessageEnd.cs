using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace DataManagement.Common.Messaging
{
    /// <summary>
    /// Closes the begin message with the same id.
    /// </summary>
    public class MessageEnd : MessageBase
    {
        public MessageEnd(Guid id, string category, TraceEventType severity, DateTime? endTime, IDictionary<string, PropertyValueObject> props)
            : base(id, category, severity, props)
        {
            EndTime = endTime;
        }

        public DateTime? EndTime { get; private set; }
    }
}
