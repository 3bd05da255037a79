/*
 * Represents one thread in the viewer as a message whose identity is its ThreadInfo rather than
 * its generated MessageId. The constructor records the process name, the thread and parent thread
 * info and the start time. It also gives each instance a fresh Guid and a sequential id of zero.
 * On first read, SystemProperties builds a fixed list of eight entries from MessageId,
 * DisplayMessage, ThreadInfo and ParentThreadInfo, and caches it in the inherited m_systemProps.
 * Equals and GetHashCode let collections find an existing entry for the same thread, while entries
 * without thread info stay distinct.
 */
using System;
using System.Windows.Media.Imaging;
using DataManagement.Common.Messaging.Viewer.Utils;

namespace DataManagement.Common.Messaging.Viewer.Currency
{
    /// <summary>
    /// A thread message.  A thread message has a thread message id, an id, and many properties.
    /// The thread message id has the prerequiste that all thread messages are unique and any update
    /// sent will have the same id and all properties to update the break message.
    /// The message portion for a thread message is the Friendly Name of the thread.
    /// </summary>
    internal class ThreadMessage : Message
    {
        public BitmapSource SeverityIcon
        {
            get
            {
                // Always null, so thread entries show no severity icon.
                return null;
            }
        }

        public override ObservableCollectionEx<Property> SystemProperties
        {
            get
            {
                // Built only once, so later changes to DisplayMessage, ThreadInfo or
                // ParentThreadInfo do not reach the cached list.
                if (m_systemProps == null)
                {
                    // idx++ numbers the entries in the order they are added, 0 through 7, and each
                    // number becomes that Property's OrderIdx.
                    int idx = 0;
                    m_systemProps = new ObservableCollectionEx<Property>();
                    // Each entry takes its system name from the enum value's ToString and its
                    // display name from Message.GetDisplayNameFromSystemName. Every entry is
                    // flagged as a system property.
                    m_systemProps.Add(new Property((MessageSystemProperties.Names.MessageId).ToString(), Message.GetDisplayNameFromSystemName(MessageSystemProperties.Names.MessageId), new PropertyValue(this.MessageId.ToString()), true, idx++));
                    m_systemProps.Add(new Property((MessageSystemProperties.Names.Message).ToString(), Message.GetDisplayNameFromSystemName(MessageSystemProperties.Names.Message), new PropertyValue(DisplayMessage == null ? string.Empty : DisplayMessage.ToString()), true, idx++));
                    // A missing ThreadInfo still adds the three thread entries, with empty values.
                    // The list therefore has the same eight entries and OrderIdx values in either
                    // branch.
                    if (ThreadInfo == null)
                    {
                        m_systemProps.Add(new Property((MessageSystemProperties.Names.ThreadIdFriendly).ToString(), Currency.Message.GetDisplayNameFromSystemName(MessageSystemProperties.Names.ThreadIdFriendly), new PropertyValue(string.Empty), true, idx++));
                        m_systemProps.Add(new Property((MessageSystemProperties.Names.ThreadFriendlyName).ToString(), Currency.Message.GetDisplayNameFromSystemName(MessageSystemProperties.Names.ThreadFriendlyName), new PropertyValue(string.Empty), true, idx++));
                        m_systemProps.Add(new Property((MessageSystemProperties.Names.ThreadInstanceId).ToString(), Currency.Message.GetDisplayNameFromSystemName(MessageSystemProperties.Names.ThreadInstanceId), new PropertyValue(string.Empty), true, idx++));
                    }
                    else
                    {
                        m_systemProps.Add(new Property((MessageSystemProperties.Names.ThreadIdFriendly).ToString(), Currency.Message.GetDisplayNameFromSystemName(MessageSystemProperties.Names.ThreadIdFriendly), new PropertyValue(this.ThreadInfo.Id.ToString()), true, idx++));
                        m_systemProps.Add(new Property((MessageSystemProperties.Names.ThreadFriendlyName).ToString(), Currency.Message.GetDisplayNameFromSystemName(MessageSystemProperties.Names.ThreadFriendlyName), new PropertyValue(this.ThreadInfo.Description), true, idx++));
                        m_systemProps.Add(new Property((MessageSystemProperties.Names.ThreadInstanceId).ToString(), Currency.Message.GetDisplayNameFromSystemName(MessageSystemProperties.Names.ThreadInstanceId), new PropertyValue(this.ThreadInfo.InstanceId.ToString()), true, idx++));
                    }
                    // Same pattern for the parent thread: three entries, all with empty values
                    // when ParentThreadInfo is null.
                    if (ParentThreadInfo == null)
                    {
                        m_systemProps.Add(new Property((MessageSystemProperties.Names.ParentThreadIdFriendly).ToString(), Currency.Message.GetDisplayNameFromSystemName(MessageSystemProperties.Names.ParentThreadIdFriendly), new PropertyValue(string.Empty), true, idx++));
                        m_systemProps.Add(new Property((MessageSystemProperties.Names.ParentThreadFriendlyName).ToString(), Currency.Message.GetDisplayNameFromSystemName(MessageSystemProperties.Names.ParentThreadFriendlyName), new PropertyValue(string.Empty), true, idx++));
                        m_systemProps.Add(new Property((MessageSystemProperties.Names.ParentThreadInstanceId).ToString(), Currency.Message.GetDisplayNameFromSystemName(MessageSystemProperties.Names.ParentThreadInstanceId), new PropertyValue(string.Empty), true, idx++));
                    }
                    else
                    {
                        m_systemProps.Add(new Property((MessageSystemProperties.Names.ParentThreadIdFriendly).ToString(), Currency.Message.GetDisplayNameFromSystemName(MessageSystemProperties.Names.ParentThreadIdFriendly), new PropertyValue(this.ParentThreadInfo.Id.ToString()), true, idx++));
                        m_systemProps.Add(new Property((MessageSystemProperties.Names.ParentThreadFriendlyName).ToString(), Currency.Message.GetDisplayNameFromSystemName(MessageSystemProperties.Names.ParentThreadFriendlyName), new PropertyValue(this.ParentThreadInfo.Description), true, idx++));
                        m_systemProps.Add(new Property((MessageSystemProperties.Names.ParentThreadInstanceId).ToString(), Currency.Message.GetDisplayNameFromSystemName(MessageSystemProperties.Names.ParentThreadInstanceId), new PropertyValue(this.ParentThreadInfo.InstanceId.ToString()), true, idx++));
                    }
                }

                return m_systemProps;
            }
        }

        /// <summary>
        /// Equality uses only ThreadInfo; two distinct entries without thread info are never equal,
        /// though an entry always equals itself.
        /// </summary>
        public override bool Equals(object obj)
        {
            // Checked first because an instance with a null ThreadInfo would otherwise fail the
            // final test and not equal itself.
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // Thread messages are unique by their thread info
            if (!(obj is ThreadMessage))
            {
                return false;
            }

            ThreadMessage msg = (ThreadMessage)obj;
            // Both sides need a ThreadInfo, and ThreadInfo.Equals then decides. Two entries for
            // the same thread can therefore be equal even though their MessageIds differ.
            return this.ThreadInfo != null && msg.ThreadInfo != null && this.ThreadInfo.Equals(msg.ThreadInfo);
        }

        /// <summary>
        /// The hash uses ThreadInfo, as Equals does; an entry without thread info equals only
        /// itself, so it falls back to MessageId.
        /// </summary>
        public override int GetHashCode()
        {
            // Each constructor call makes a new Guid, so the fallback hash varies by instance.
            // That is consistent with Equals, because such instances are only ever equal to
            // themselves.
            return this.ThreadInfo != null ? this.ThreadInfo.GetHashCode() : this.MessageId.GetHashCode();
        }

        /// <summary>
        /// MessageId is a new Guid per instance and the sequential id is fixed at zero; only
        /// seqIdGlobal comes from the caller. startTime may be null.
        /// </summary>
        internal ThreadMessage(string pocessName, ThreadInfo threadInfo, ThreadInfo parentThreadInfo, DateTime? startTime, long seqIdGlobal)
            : base(Guid.NewGuid(), 0, seqIdGlobal)
        {
            ProcessName = pocessName;
            ThreadInfo = threadInfo;
            ParentThreadInfo = parentThreadInfo;
            StartTime = startTime;
        }
    }
}
