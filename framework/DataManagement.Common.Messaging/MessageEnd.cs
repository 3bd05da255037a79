using System;

namespace DataManagement.Common.Messaging
{
    /// <summary>
    /// Closes the begin message with the same id.
    /// </summary>
    [Serializable]
    public class MessageEnd : MessageBase
    {
        public MessageEnd(ProcessInfo process, Guid id)
            : base(process, id)
        {
        }

        public DateTime? EndTime { get; set; }
    }
}
