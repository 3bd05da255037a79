/*
 * Declares only the enum of built-in message property names; each member's name is the property's
 * name.
 */
namespace DataManagement.Common.Messaging
{
    /// <summary>The names of the properties every message has, as the viewer lists them.</summary>
    public static class MessageSystemProperties
    {
        /// <summary>
        /// Members take the implicit values 0 to 24 in declared order, so inserting one in the
        /// middle shifts every later value, e.g. Severity from 24 to 25.
        /// </summary>
        public enum Names
        {
            MessageId,
            ProcessName,
            ProcessFileName,
            MsgId,
            ParentMsgId,
            SequentialId,
            Thread,
            ThreadDescription,
            ThreadInstanceId,
            ThreadIdFriendly,
            ThreadFriendlyName,
            ParentThread,
            ParentThreadInstanceId,
            ParentThreadDescription,
            ParentThreadIdFriendly,
            ParentThreadFriendlyName,
            Category,
            Message,
            SubCategory,
            Start,
            End,
            EndOrig,
            Duration,
            Priority,
            Severity,
        }
    }
}
