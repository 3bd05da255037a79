using DataManagement.Common.Messaging;

namespace DataManagement.Common.Logging.Internal
{
    /// <summary>
    /// The calling thread and the thread that started its work, if known.
    /// </summary>
    internal class ParentAndCurrentThreadInfo
    {
        public ParentAndCurrentThreadInfo(ThreadInfo current, ThreadInfo parent)
        {
            Current = current;
            Parent = parent;
        }

        public ThreadInfo Current { get; private set; }
        public ThreadInfo Parent { get; private set; }
    }
}
