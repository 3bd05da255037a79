using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace DataManagement.Common.Messaging
{
    /// <summary>
    /// A message, or the begin of a timed message, with its place in the message tree and the
    /// threads it came from.
    /// </summary>
    public class Message : MessageBase
    {
        public Message(Guid id, Guid? parentId, bool isBeginMessage, string category, string subCategory, string displayMessage, TraceEventType severity, int priority, DateTime? startTime, ThreadInfo threadInfo, ThreadInfo parentThreadInfo, IDictionary<string, PropertyValueObject> props)
            : base(id, category, severity, props)
        {
            ParentId = parentId;
            IsBeginMessage = isBeginMessage;
            SubCategory = subCategory;
            DisplayMessage = displayMessage;
            Priority = priority;
            StartTime = startTime;
            ThreadInfo = threadInfo;
            ParentThreadInfo = parentThreadInfo;
        }

        public Guid? ParentId { get; private set; }
        public bool IsBeginMessage { get; private set; }
        public string SubCategory { get; private set; }
        public string DisplayMessage { get; private set; }
        public int Priority { get; private set; }
        public DateTime? StartTime { get; private set; }
        public ThreadInfo ThreadInfo { get; private set; }
        public ThreadInfo ParentThreadInfo { get; private set; }
    }
}
