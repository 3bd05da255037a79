using System;
using System.Threading;
using DataManagement.Common.Messaging;

namespace DataManagement.Common.Logging.Internal
{
    /// <summary>
    /// Gives each thread that logs a ThreadInfo of its own. The ThreadInfo of a logging thread
    /// flows with the execution context, so work it starts (tasks, pool threads) reports it as
    /// the parent thread.
    /// </summary>
    internal static class CurrentThread_ParentAndCurrentThreadInfo
    {
        private const string UserInterfaceThreadDescription = "User Interface Thread";

        [ThreadStatic]
        private static ThreadInfo t_current;

        private static readonly AsyncLocal<ThreadInfo> s_flowing = new AsyncLocal<ThreadInfo>();

        private static int s_userInterfaceThreadId = -1;

        public static void SetUserInterfaceManagedThreadId(int managedThreadId)
        {
            s_userInterfaceThreadId = managedThreadId;
        }

        public static ParentAndCurrentThreadInfo Get()
        {
            Thread thread = Thread.CurrentThread;
            int id = thread.ManagedThreadId;
            string description = id == s_userInterfaceThreadId ? UserInterfaceThreadDescription
                                                               : (thread.Name ?? string.Empty);
            ThreadInfo current = t_current;
            if (current == null || current.Description != description)
                t_current = current = new ThreadInfo(id, current == null ? Guid.NewGuid() : current.InstanceId, description);

            ThreadInfo flowing = s_flowing.Value;
            ThreadInfo parent = (flowing != null && !flowing.Equals(current)) ? flowing : null;
            s_flowing.Value = current;

            return new ParentAndCurrentThreadInfo(current, parent);
        }
    }
}
