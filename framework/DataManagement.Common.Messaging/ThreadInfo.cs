using System;

namespace DataManagement.Common.Messaging
{
    /// <summary>
    /// Identifies a thread that logged a message: its managed id, an instance id that tells apart
    /// threads that reuse an id, and a description.
    /// </summary>
    [Serializable]
    public class ThreadInfo
    {
        public ThreadInfo(int id, Guid instanceId, string description)
        {
            Id = id;
            InstanceId = instanceId;
            Description = description ?? string.Empty;
        }

        public int Id { get; private set; }
        public Guid InstanceId { get; private set; }
        public string Description { get; private set; }

        public override bool Equals(object obj)
        {
            ThreadInfo other = obj as ThreadInfo;
            return other != null && other.Id == Id && other.InstanceId == InstanceId;
        }

        public override int GetHashCode()
        {
            return InstanceId.GetHashCode();
        }
    }
}
