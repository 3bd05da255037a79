using System;

namespace DataManagement.Common.Messaging
{
    /// <summary>
    /// A message, or the begin of a timed message, with its place in the message tree and the
    /// threads it came from.
    /// </summary>
    [Serializable]
    public class Message : MessageBase
    {
        public Message(ProcessInfo process, Guid id)
            : base(process, id)
        {
        }

        public Guid? ParentId { get; set; }
        public bool IsBeginMessage { get; set; }
        public string SubCategory { get; set; }
        public string DisplayMessage { get; set; }
        public int Priority { get; set; }
        public DateTime? StartTime { get; set; }
        public ThreadInfo ThreadInfo { get; set; }
        public ThreadInfo ParentThreadInfo { get; set; }
    }
}
