using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace DataManagement.Common.Messaging
{
    /// <summary>
    /// What every message carries: its id, category, severity and properties.
    /// </summary>
    public abstract class MessageBase
    {
        protected MessageBase(Guid id, string category, TraceEventType severity, IDictionary<string, PropertyValueObject> props)
        {
            Id = id;
            Category = category;
            Severity = severity;
            Props = props ?? new Dictionary<string, PropertyValueObject>();
        }

        public Guid Id { get; private set; }
        public string Category { get; private set; }
        public TraceEventType Severity { get; private set; }
        public IDictionary<string, PropertyValueObject> Props { get; private set; }
    }
}
