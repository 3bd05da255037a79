using System.Collections.Generic;
using System.Linq;

namespace Connectivity.Services.ChangeOrder
{
    /// <summary>
    /// The comments of one change order as a tree (root comments and their replies), with the
    /// comments and mails written since it was read, which the next save sends.
    /// </summary>
    public class MessageBoard
    {
        private readonly List<Message> m_newMessages = new List<Message>();
        private readonly List<MessageEmail> m_messageEmails = new List<MessageEmail>();

        public MessageBoard(IEnumerable<Message> messages)
        {
            List<Message> all = messages.ToList();
            Dictionary<long, Message> byId = all.ToDictionary(m => m.MessageID);
            RootMessages = new List<Message>();
            foreach (Message m in all)
            {
                Message parent;
                if (m.ParentID != 0 && byId.TryGetValue(m.ParentID, out parent))
                    parent.ChildMessages.Add(m);
                else
                    RootMessages.Add(m);
            }
        }

        public List<Message> RootMessages { get; private set; }

        /// <summary>The comments written since the board was read.</summary>
        public List<Message> NewMessages
        {
            get { return m_newMessages; }
        }

        /// <summary>The new comments as the server takes them.</summary>
        public List<Message> NewAddServerState
        {
            get { return new List<Message>(m_newMessages); }
        }

        public IList<MessageEmail> MessageEmails
        {
            get { return m_messageEmails; }
        }

        /// <summary>Comments or markups were added since the board was read or last saved.</summary>
        public bool IsDirty { get; set; }

        public void CreateMessage(Message message)
        {
            message.ParentID = 0;
            RootMessages.Add(message);
            m_newMessages.Add(message);
            IsDirty = true;
        }

        public void ReplyMessage(Message parent, Message reply)
        {
            reply.ParentID = parent.MessageID;
            parent.ChildMessages.Add(reply);
            m_newMessages.Add(reply);
            IsDirty = true;
        }

        public void AddMessageEmail(MessageEmail email)
        {
            if (email != null)
                m_messageEmails.Add(email);
        }

        public void ClearMessageEmails()
        {
            m_messageEmails.Clear();
        }
    }
}
