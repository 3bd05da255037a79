using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using DataManagement.Common.Messaging.Viewer.Currency;
using DataManagement.Common.Messaging.Viewer.Utils;

namespace DataManagement.Common.Messaging.Viewer
{
    using Message = DataManagement.Common.Messaging.Viewer.Currency.Message;

    /// <summary>
    /// The messages of one tab. AddMessage takes every incoming record that the context accepts:
    /// begin records become messages (under their parent message when it is here), closing
    /// records update their begin message, and each message is also listed under its thread.
    /// Changes are made under SyncRoot, through Invoker.
    /// </summary>
    internal class MessagesDataModel : IDisposable
    {
        public delegate void FileLoadEndEventHandler(string fileName);

        /// <summary>
        /// Raised when the load of a msgs file has ended; the manager then ends the load of every
        /// tab showing that file.
        /// </summary>
        public static event FileLoadEndEventHandler StaticFileLoadEnd;

        public event EventHandler FileLoadBegin;
        public event EventHandler FileLoadEnd;

        private static long s_seqIdGlobal;
        private long m_seqId;
        private readonly Dictionary<Guid, Message> m_messagesById = new Dictionary<Guid, Message>();
        private readonly Dictionary<ThreadInfo, ThreadMessage> m_threads = new Dictionary<ThreadInfo, ThreadMessage>();
        private Timer m_fileLoadWatch;
        private bool m_disposed;

        public MessagesDataModel(MessagesDataModelContext context)
        {
            Context = context;
            SyncRoot = new object();
            Messages = new ObservableCollectionEx<Message>();
            ThreadMessages = new ObservableCollectionEx<Message>();
        }

        public MessagesDataModelContext Context { get; private set; }

        public object SyncRoot { get; private set; }

        /// <summary>Top-level messages, oldest first.</summary>
        public ObservableCollectionEx<Message> Messages { get; private set; }

        /// <summary>One entry per thread, holding that thread's messages as ChildThreadMessages.</summary>
        public ObservableCollectionEx<Message> ThreadMessages { get; private set; }

        public string Machine { get { return Context.Machine; } }

        public bool IsMsgsFile { get { return Context.ProcessInfo != null && Context.ProcessInfo.ViewContext.IsFromFile; } }

        /// <summary>The viewer has no save of a msgs file, so this stays false.</summary>
        public bool IsSavingMsgsFile { get; private set; }

        public bool IsLoadingFile { get; private set; }

        /// <summary>Set by the manager once the tab has been shown.</summary>
        public bool ViewCreated { get; set; }

        /// <summary>Top-level messages kept at most; the oldest go first. Below 1: no limit.</summary>
        public int MaxMessages { get; set; }

        /// <summary>
        /// Runs the changes of the collections; the view points it at its dispatcher. Null runs
        /// them at once on the calling thread.
        /// </summary>
        public Action<Action> Invoker { get; set; }

        /// <summary>
        /// Returns false when the record is not for this tab.
        /// </summary>
        public bool AddMessage(MessageBase messBase)
        {
            if (m_disposed || !Context.AcceptMessage(messBase))
                return false;
            Action<Action> invoker = Invoker;
            if (invoker == null)
                Apply(messBase);
            else
                invoker(() => Apply(messBase));
            return true;
        }

        private void Apply(MessageBase messBase)
        {
            lock (SyncRoot)
            {
                Message message = Message.ToMessage(messBase, ++m_seqId, Interlocked.Increment(ref s_seqIdGlobal));
                if (message == null)
                    return;

                Message known;
                if (message.IsEndMessage)
                {
                    if (m_messagesById.TryGetValue(message.MessageId, out known))
                        known.UpdateMessage(message);
                    return;
                }

                m_messagesById[message.MessageId] = message;
                if (message.ParentId.HasValue && m_messagesById.TryGetValue(message.ParentId.Value, out known))
                {
                    known.AddChildMessage(message);
                }
                else
                {
                    Messages.Add(message);
                    while (MaxMessages > 0 && Messages.Count > MaxMessages)
                    {
                        Forget(Messages[0]);
                        Messages.RemoveAt(0);
                    }
                }

                if (message.ThreadInfo != null)
                {
                    ThreadMessage thread;
                    if (!m_threads.TryGetValue(message.ThreadInfo, out thread))
                    {
                        thread = new ThreadMessage(message.ProcessName, message.ThreadInfo, message.ParentThreadInfo, message.StartTime, message.SequentialIdGlobal);
                        m_threads.Add(message.ThreadInfo, thread);
                        ThreadMessages.Add(thread);
                    }
                    thread.ChildThreadMessages.Add(message);
                }
            }
        }

        /// <summary>
        /// The message with this id, or null when the tab does not hold it.
        /// </summary>
        public Message FindMessage(Guid messageId)
        {
            lock (SyncRoot)
            {
                Message message;
                return m_messagesById.TryGetValue(messageId, out message) ? message : null;
            }
        }

        /// <summary>
        /// Starts the load of this tab's file. The load counts as ended once the manager has no
        /// file load running.
        /// </summary>
        public void FireBeginFileLoadEvent()
        {
            IsLoadingFile = true;
            FileLoadBegin?.Invoke(this, EventArgs.Empty);
            string fileName = Context.ProcessInfo.ViewContext.FromFileName;
            m_fileLoadWatch = new Timer(state =>
            {
                if (MessagesDataModelMgr.Instance().IsLoadingMsgsFile)
                    return;
                m_fileLoadWatch.Dispose();
                StaticFileLoadEnd?.Invoke(fileName);
            }, null, 250, 250);
        }

        public void FireEndFileLoadEvent()
        {
            IsLoadingFile = false;
            FileLoadEnd?.Invoke(this, EventArgs.Empty);
        }

        public void Dispose()
        {
            m_disposed = true;
            if (m_fileLoadWatch != null)
                m_fileLoadWatch.Dispose();
        }

        /// <summary>
        /// Drops a message and its children from the id map and from their threads.
        /// </summary>
        private void Forget(Message message)
        {
            m_messagesById.Remove(message.MessageId);
            ThreadMessage thread;
            if (message.ThreadInfo != null && m_threads.TryGetValue(message.ThreadInfo, out thread))
                thread.ChildThreadMessages.Remove(message);
            foreach (Message child in message.ChildMessages.ToList())
                Forget(child);
        }
    }
}
