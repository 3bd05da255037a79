using System;
using System.Diagnostics;
using DataManagement.Common.Messaging.Viewer.Utils;

namespace DataManagement.Common.Messaging.Viewer.Currency
{
    /// <summary>
    /// A break message.  A break message has a break message id, a message, and a set of properties.
    /// The break message id has the prerequiste that all break messages are unique and any update
    /// sent will have the same id and all properties to update the break message.
    /// </summary>
    internal class BreakMessage : Message
    {
        /// <summary>
        /// The collection starts empty and stays empty unless something else fills it; this class
        /// never adds entries itself.
        /// </summary>
        public override ObservableCollectionEx<Property> SystemProperties
        {
            get
            {
                // Assume that all properties are here because they are all set on the first update and
                // the only time the system properties are viewed is on the first update.
                if (m_systemProps == null)
                {
                    m_systemProps = new ObservableCollectionEx<Property>();
                }

                return m_systemProps;
            }
        }

        internal BreakMessage(MessageBreak messBreak, long sequentialId, long seqIdGlobal) : base(messBreak.Id, sequentialId, seqIdGlobal)
        {
            // An empty or null break text shows a plain rule of equals signs; otherwise the text
            // is framed, so "Start" displays as "== Start ==".
            DisplayMessage = string.IsNullOrEmpty(messBreak.BreakMessage) ? "============================" : "== " + messBreak.BreakMessage + " ==";
            StartTime = messBreak.StartTime;
            Severity = TraceEventType.Information;
            // The incoming MessageBreak is kept as the underlying message, so its id and this
            // entry's MessageId are the same value.
            m_message = messBreak;
        }

        /// <summary>
        /// Breaks created locally get a fresh id and the current UTC time, unlike breaks received
        /// from a stream.
        /// </summary>
        internal BreakMessage(string message, ProcessInfo procInfo, long sequentialId, long seqIdGlobal) : base(Guid.NewGuid(), sequentialId, seqIdGlobal)
        {
            DisplayMessage = string.IsNullOrEmpty(message) ? "============================" : "== " + message + " ==";
            StartTime = DateTime.UtcNow;
            Severity = TraceEventType.Information;

            // If null pass in default
            if (procInfo == null)
            {
                // A null process info is replaced with a placeholder for the local machine, so the
                // MessageBreak built below always has one.
                procInfo = new ProcessInfo(0, Guid.Empty, string.Empty, string.Empty, System.Environment.MachineName, DateTime.MinValue);
            }

            // This step must follow the base constructor and StartTime assignment, because it
            // reads MessageId and StartTime.
            m_message = new MessageBreak(procInfo, MessageId, StartTime, message);
        }
    }
}
