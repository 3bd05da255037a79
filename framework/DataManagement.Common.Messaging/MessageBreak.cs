using System;

namespace DataManagement.Common.Messaging
{
    /// <summary>
    /// A marker in a process's message stream, such as the point where the viewer paused or a
    /// file load began; it shows as a line of its own.
    /// </summary>
    [Serializable]
    public class MessageBreak : MessageBase
    {
        public MessageBreak(ProcessInfo process, Guid id, DateTime? startTime, string breakMessage)
            : base(process, id)
        {
            StartTime = startTime;
            BreakMessage = breakMessage;
        }

        public DateTime? StartTime { get; private set; }
        public string BreakMessage { get; private set; }
    }
}
