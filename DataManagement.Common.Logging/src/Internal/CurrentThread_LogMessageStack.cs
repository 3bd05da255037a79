using System;
using System.Collections.Generic;

namespace DataManagement.Common.Logging.Internal
{
    /// <summary>
    /// The begin messages with children that are open on the calling thread; the innermost one is
    /// the parent of the messages logged next on this thread.
    /// </summary>
    internal static class CurrentThread_LogMessageStack
    {
        private class Entry
        {
            public Guid Id;
            public string Message;
        }

        [ThreadStatic]
        private static List<Entry> t_stack;

        private static List<Entry> Stack
        {
            get { return t_stack ?? (t_stack = new List<Entry>()); }
        }

        /// <summary>
        /// Pushes the message and returns its parent, the message that was innermost before.
        /// </summary>
        public static Guid? Add(Guid messageId, string message)
        {
            Guid? parent = Parent();
            Stack.Add(new Entry { Id = messageId, Message = message });
            return parent;
        }

        public static Guid? Parent()
        {
            List<Entry> stack = Stack;
            return stack.Count == 0 ? (Guid?)null : stack[stack.Count - 1].Id;
        }

        /// <summary>
        /// Removes the message with this id, wherever it stands on the stack.
        /// </summary>
        public static void Remove(Guid messageId, string message)
        {
            List<Entry> stack = Stack;
            for (int i = stack.Count - 1; i >= 0; i--)
            {
                if (stack[i].Id == messageId)
                {
                    stack.RemoveAt(i);
                    return;
                }
            }
        }
    }
}
